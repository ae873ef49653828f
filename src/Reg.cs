/*
 * Static store for score, coins and round flags that outlives scenes. LoadGame and SaveGame copy
 * hiscore and coins to and from PlayerPrefs, with 0 as the default. ResetRound clears only the
 * values for one round. ResetGame zeroes the saved keys but leaves the static fields as they are.
 */
using UnityEngine;

//Description: This class saves scores and other info between scenes
public class Reg {
	
	public static int _hiscore;
	public static int _score;
	public static int _coins;

	public static bool _brokeHiscore;

	public static int _resumeTimes;
	public static bool _usedVideoResume;

	//Colours
	public static Color _NEW_COLOR = Color.black;
	public static Color _ACTIVE_COLOR = new Color(200f/255f, 100f/255f, 0f);
	public static Color _INACTIVE_COLOR = Color.grey;

	public static void LoadGame ()
	{
		//Load all data
		_hiscore = PlayerPrefs.GetInt ("hiscore", 0);
		_coins = PlayerPrefs.GetInt ("coins", 0);
	}

	public static void SaveGame ()
	{
		PlayerPrefs.SetInt ("hiscore", _hiscore);
		PlayerPrefs.SetInt ("coins", _coins);
	}

	public static void ResetRound ()
	{
		_score = 0;
		_brokeHiscore = false;
		// Resetting this brings the continue price back to its base of 10 coins.
		_resumeTimes = 0;
		// Allows one video continue again.
		_usedVideoResume = false;
	}

	public static void ResetGame ()
	{
		PlayerPrefs.SetInt ("hiscore", 0);
		PlayerPrefs.SetInt ("coins", 0);
	}

}
