/*
 * Static game-wide values. The PlayerPrefs and Resources values are read once, when the class is
 * first accessed, so later PlayerPrefs writes show up only if these fields are reassigned.
 */
using UnityEngine;
 
public static class TemporaryGameVars 
{
	
	public static int playerScore								=	0;
	public static int highestPlayerScore						=	PlayerPrefs.GetInt("highestPlayerScore");
	public static float soundVolume								=	0.2f;
	public static GameObject screenFaderPrefab					= 	Resources.Load("Prefab/FaderCanvas(DontDestroyOnLoad)") as GameObject;	
	public static int highestScoreAchieved						=	PlayerPrefs.GetInt("highestScore");	
	public static int mutedVolume								=	PlayerPrefs.GetInt("mutedAudio");	
		
}
