using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class UnityAnalyticsManager : MonoBehaviour
{
    public static UnityAnalyticsManager _instance;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Sends a custom event, such as "Game Over" with "No oxygen".
    /// </summary>
    public void TrackAnEvent(string eventName, string eventType)
    {
        Analytics.CustomEvent(eventName, new Dictionary<string, object> { { "type", eventType } });
    }
}
