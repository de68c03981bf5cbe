/*
 * Shows one level object at a time. LoadALevel takes a 1-based number, so level 1 is allLevels[0],
 * and level 0 or a number above the array length throws.
 */
using UnityEngine;


public class LevelManager : MonoBehaviour {

	public static LevelManager _instance;

	public int currentLevel;
	public GameObject[] allLevels;
	void Awake () {
		_instance = this;
	}
	
	void Start () {
		
	}
	public void LoadALevel(int levelNo)
	{
		currentLevel = levelNo;
		for (int x = 0; x < allLevels.Length; x++)
		{
			allLevels[x].SetActive(false);
		}
		allLevels[levelNo-1].SetActive(true);
	}
}
