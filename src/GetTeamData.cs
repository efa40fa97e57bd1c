/*
 * Exchanges data with the game server through WWW coroutines: it checks reachability, posts the
 * saved player details, and loads leaderboard rows and tip texts into GameConstants. SaveData is
 * the entry point; it posts details when they exist and otherwise calls LoadData. LoadData polls
 * for a connection every five seconds, and once one is found it goes back through SaveData before
 * any request is made. A post whose reply is 2 also leads to LoadData, so the chain ends in
 * FetchLB and LoadFacts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GetTeamData : MonoBehaviour {

	private string	URL_CCLFacts = "http://teldazo.example/Games/CCL/CCLFatcs.php",
					URL_LB = "http://teldazo.example/Games/CCL/LeaderBoard.php",
					URL_SaveData = "http://teldazo.example/Games/CCL/SaveData.php";

	string[,] LB_Row = new string[16,10];
	int imgCounter = 0;
	

	void Start () {
		
	}
	
	void Update () {
	}

	void Awake() {
	}

	void SaveData(){

		if(GameConstants.IsGotDetails){
			StartCoroutine(SaveDataToServer());
		}
		else{
			LoadData();
		}
	}

	void LoadData(){
		if(!GameConstants.IsInternetAvailable){
			StartCoroutine(CheckForInternet(0));
		}
		else{
			StartCoroutine(FetchLB());
			StartCoroutine(LoadFacts());
		}		
	}

	/// <summary>
	/// The reply text becomes the new PlayerFlagVal: 2 loads data and, on the details screen, swaps
	/// the loading text for the next panel, while 1 clears the player details. On a network error
	/// the stored flag is kept, and a stored 0 also clears the details.
	/// </summary>
	IEnumerator SaveDataToServer() {
		WWWForm formSD = new WWWForm ();
        formSD.AddField("flagval", GameConstants.PlayerFlagVal);
        formSD.AddField("name", GameConstants.PlayerName);
        formSD.AddField("email", GameConstants.PlayerEmail);
        formSD.AddField("matchdetails", GameConstants.MatchDetails);
        formSD.AddField("score", GameConstants.TotalMatchPoints);
        WWW URL_SD = new WWW(URL_SaveData, formSD);
        yield return URL_SD;
        if(URL_SD.error == null){
	        GameConstants.PlayerFlagVal = int.Parse(URL_SD.text);
        	if(GameConstants.PlayerFlagVal == 2){
        		LoadData();
        		if(Application.loadedLevelName == "05_DetailsScreen"){
		    		iTweenEvent.GetEvent(GameObject.Find("Txt_Loading"), "Hide").Play();
		    		iTweenEvent.GetEvent(GameObject.Find("Panel_SchName"), "Show").Play();
        		}
        	}
        	else if(GameConstants.PlayerFlagVal == 1){
        		ResetPlayerDetails();
        	}
    	}
        else if(GameConstants.PlayerFlagVal == 0){
			ResetPlayerDetails();
        }
	}

	/// <summary>
	/// Clearing IsGotDetails before the scene change means the next SaveData call takes the
	/// LoadData branch instead of posting again.
	/// </summary>
	void ResetPlayerDetails(){
		GameConstants.PlayerName = System.String.Empty;
        GameConstants.PlayerEmail = System.String.Empty;
        GameConstants.IsGotDetails = false;
		Application.LoadLevel("05_DetailsScreen");
	}

	IEnumerator FetchLB() {
		WWWForm formLB = new WWWForm ();
        formLB.AddField("email", GameConstants.PlayerEmail);
        WWW GETLB = new WWW(URL_LB, formLB);
        yield return GETLB;
        if(GETLB.error == null){
			// Rows are split on '#' and fields on '|', and the piece after the final '#' is
			// skipped. For "a|b#c|d#" the split gives three pieces and fills rows 0 and 1. At most
			// 16 rows and 10 fields are kept.
			string[] LB_Fields = GETLB.text.Split("#"[0]);
	        for(int i = 0; i<LB_Fields.Length-1 && i < LB_Row.GetLength(0); i++){
	            string[] temp = LB_Fields[i].Split("|"[0]);
	            for (int j=0;j < temp.Length && j < LB_Row.GetLength(1);j++)
	            {
	            	 LB_Row[i,j] = temp[j];
	              }
	        }
	        GameConstants.LB_Stats = LB_Row;
		}
	}

	IEnumerator LoadFacts () {
		WWW CIPL_Facts = new WWW(URL_CCLFacts);
		yield return CIPL_Facts;

        if(CIPL_Facts.error != null){
        	GameConstants.Tip[0] = System.String.Empty;
	    }
	    else{
	        GameConstants.Tip = CIPL_Facts.text.Split("#"[0]);
	    }

	}

	IEnumerator CheckForInternet(int tempDelay) {
		Debug.Log("Inside Internet");
		yield return new WaitForSeconds(tempDelay);
		if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork){
			GameConstants.IsInternetAvailable = true;
		}
		else if(Application.internetReachability == NetworkReachability.NotReachable){
			GameConstants.IsInternetAvailable = false;
		}
		if(GameConstants.IsInternetAvailable){
			SaveData();
		}
		else{
			StartCoroutine(CheckForInternet(5));
		}
	}

}
