/*
 * Declares a MonoBehaviour whose only member is a static Instance field.
 */
using UnityEngine;

public class GoogleMobileAdsManager : MonoBehaviour {

    public static GoogleMobileAdsManager Instance;
}
