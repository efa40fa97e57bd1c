/*
 * Holds the game's shared state as static fields and properties, so every scene script reads and
 * writes the same values without needing an instance. Match progress, team choices, leaderboard
 * rows and tips live only in memory and start over when the app restarts. Player details, match
 * counters and the sound setting go through the properties below into PlayerPrefs. Every setter
 * calls PlayerPrefs.Save at once, so each change is written to disk immediately.
 */
using System;
using UnityEngine;

public class GameConstants : MonoBehaviour {

	#region Variables
	//Admob variables
	public static string CCL_Banner = "YOUR_ADMOB_BANNER_ID", CCL_Interstitial = "YOUR_ADMOB_INTERSTITIAL_ID";
	//------------------

	public static bool IsInternetAvailable = false,IsAdLoaded = false;
	/// <summary>
	/// GameMode 1 sends the first team pick straight into the match as MyTeam; any other value
	/// makes IntroScreen collect two picks into Player1_team and Player2_team.
	/// </summary>
	public static int GameMode = 1,CurrGameMode = 1;
	public static int AdCounter;
	/// <summary>
	/// Player1_team at 0 means the first player has not picked yet; IntroScreen.SelectTeam and
	/// ShowModePanel both rely on that zero.
	/// </summary>
	public static int MyTeam = 1, Player1_team = 0, Player2_team = 0, Opponent = 1, FirstInningsScore = 0,DivFactor = 1;
	public static string MyRank;
	public static bool  IsFirstInningsOver = false,IsFirstTimeLoaded = false;
	public static string FirstInningsText  = System.String.Empty;
	public static Texture2D[]   PlayerImageFB = new Texture2D[16];
	/// <summary>
	/// Entry 0 is empty so team numbers index the array directly from 1; team 3 reads as
	/// "Dreamers".
	/// </summary>
	public static string[] TeamNames  = {System.String.Empty, "Warriors", "Dragons", "Dreamers", "Kings", "Tigers", "Risers", "Royals", "Tornados"};
	/// <summary>
	/// LoadFacts replaces this whole array with the split server text, so after a successful load
	/// its length follows the response rather than 11.
	/// </summary>
	public static string[] Tip = new string[11];
	/// <summary>
	/// GetTeamData.FetchLB assigns its own array here by reference, so later writes into that array
	/// also show through LB_Stats.
	/// </summary>
	public static string[,] LB_Stats = new string[16,10];
	public static int[] RunsArray = {6,4,3,2,1,0};

	public static int TotalRuns = 0, TargetRuns = 0, TotalOvers = 5;
	public static bool IsGameStarted = false;
	public static bool IsGamePaused = false;
	public static bool IsGameOver = false,IsGameLost = false;
	public static bool IsExitPopUpShown = false;
	#endregion
	#region Private Variables
	private const string KEY_IS_GOT_DETAILS = "CCL_IsGotDetails";
	private const string KEY_IS_SOUND_ENABLED = "CCL_IsSoundEnabled";
	private const string KEY_PLAYER_NAME = "CCL_PlayerName";
	private const string KEY_PLAYER_EMAIL = "CCL_PlayerEmail";
	private const string KEY_TOTAL_MATCHES = "CCL_TotalMatches";
	private const string KEY_TOTAL_MATCHES_WON = "CCL_TotalMatchesWon";
	private const string KEY_TOTAL_MATCHES_LOST = "CCL_TotalMatchesLost";
	private const string KEY_TOTAL_MATCHES_TIED = "CCL_TotalMatchesTied";
	private const string KEY_TOTAL_MATCHES_NR = "CCL_TotalMatchesNR";
	private const string KEY_TOTAL_MATCH_DETAILS = "CCL_MatchDetails";
	private const string KEY_TOTAL_MATCH_POINTS = "CCL_TotalMatchPoints";
	private const string KEY_PLAYER_FLAG_VALUE = "CCL_PlayerFlagVal";
	private const string KEY_TOTAL_SIXES = "CCL_TotalSixes";
	private const string KEY_TOTAL_FOURS = "CCL_TotalFours";
	#endregion

	#region Reset Function
	/// <summary>
	/// Clears only the per-match flags and the run total; targets, innings state and team choices
	/// keep their values.
	/// </summary>
	public static void ResetVariables() {
		IsGameStarted = false;
		IsGameOver = false;
		IsGamePaused = false;
		TotalRuns = 0;
	}
	public static Texture2D OrangeCap,PurpleCap,MaxSixes,BestEco;

	#endregion

	#region Getter and Setter Functions
	

	/// <summary>
	/// A missing key reads as 0, so this stays false until it is first set to true.
	/// </summary>
	public static bool IsGotDetails 
	{
		get{ return (PlayerPrefs.GetInt (KEY_IS_GOT_DETAILS) == 1); }
		set{ 
			PlayerPrefs.SetInt(KEY_IS_GOT_DETAILS, (value)?1:0);
			PlayerPrefs.Save();
		}
	}
	public static bool IsSoundEnabled 
	{
		// Stored inverted: 0 means sound on, so a fresh install with no saved key starts with
		// sound enabled, and turning sound off writes 1.
		get{ return (PlayerPrefs.GetInt (KEY_IS_SOUND_ENABLED) == 0); }
		set{ 
			PlayerPrefs.SetInt(KEY_IS_SOUND_ENABLED, (value)?0:1);	
			PlayerPrefs.Save();
		}
	}
	public static string PlayerName
	{
		get{ return PlayerPrefs.GetString (KEY_PLAYER_NAME); }
		set{ 
			PlayerPrefs.SetString(KEY_PLAYER_NAME, value);
			PlayerPrefs.Save();
		}
	}
	public static string PlayerEmail
	{
		get{ return PlayerPrefs.GetString (KEY_PLAYER_EMAIL); }
		set{ 
			PlayerPrefs.SetString(KEY_PLAYER_EMAIL, value);
			PlayerPrefs.Save();
		}
	}
	public static int TotalMatches
	{
		get{ return PlayerPrefs.GetInt (KEY_TOTAL_MATCHES); }
		set{
			PlayerPrefs.SetInt (KEY_TOTAL_MATCHES, value);
			PlayerPrefs.Save();
		}
	}
	public static int TotalMatchesWon
	{
		get{ return PlayerPrefs.GetInt (KEY_TOTAL_MATCHES_WON); }
		set{
			PlayerPrefs.SetInt (KEY_TOTAL_MATCHES_WON, value);
			PlayerPrefs.Save();
		}
	}
	public static int TotalMatchesLost
	{
		get{ return PlayerPrefs.GetInt (KEY_TOTAL_MATCHES_LOST); }
		set{
			PlayerPrefs.SetInt (KEY_TOTAL_MATCHES_LOST, value);
			PlayerPrefs.Save();
		}
	}
	public static int TotalMatchesTied
	{
		get{ return PlayerPrefs.GetInt (KEY_TOTAL_MATCHES_TIED); }
		set{
			PlayerPrefs.SetInt (KEY_TOTAL_MATCHES_TIED, value);
			PlayerPrefs.Save();
		}
	}
	public static int TotalMatchesNR
	{
		get{ return PlayerPrefs.GetInt (KEY_TOTAL_MATCHES_NR); }
		set{
			PlayerPrefs.SetInt (KEY_TOTAL_MATCHES_NR, value);
			PlayerPrefs.Save();
		}
	}	
	public static string MatchDetails
	{
		get{ return PlayerPrefs.GetString(KEY_TOTAL_MATCH_DETAILS); }
		set{ 
			PlayerPrefs.SetString(KEY_TOTAL_MATCH_DETAILS, value);
			PlayerPrefs.Save();
		}
	}
	public static int TotalMatchPoints
	{
		get{ return PlayerPrefs.GetInt (KEY_TOTAL_MATCH_POINTS); }
		set{
			PlayerPrefs.SetInt (KEY_TOTAL_MATCH_POINTS, value);
			PlayerPrefs.Save();
		}
	}
	public static int PlayerFlagVal
	{
		get{ return PlayerPrefs.GetInt (KEY_PLAYER_FLAG_VALUE); }
		set{
			PlayerPrefs.SetInt (KEY_PLAYER_FLAG_VALUE, value);
			PlayerPrefs.Save();
		}
	}

	public static int TotalSixes
	{
		get{ return PlayerPrefs.GetInt (KEY_TOTAL_SIXES); }
		set{ 
			PlayerPrefs.SetInt (KEY_TOTAL_SIXES, value);
			PlayerPrefs.Save();
		}
	}

	public static int TotalFours
	{
		get{ return PlayerPrefs.GetInt (KEY_TOTAL_FOURS); }
		set{ 
			PlayerPrefs.SetInt (KEY_TOTAL_FOURS, value);
			PlayerPrefs.Save();
		}
	}	
	#endregion
}
