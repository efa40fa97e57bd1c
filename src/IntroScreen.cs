/*
 * Drives the menu scene: it shows a random tip, applies the saved sound setting, shows the banner
 * and an interstitial, and handles button messages for mode and team selection, sharing, store
 * links and exit. Team choice runs in order: ShowModePanel, then SelectGameMode, then one or two
 * SelectTeam calls, which write the picks into GameConstants and load the match scene. A chosen
 * team is dimmed and its button disabled, so in two-player mode the second player cannot pick the
 * same team.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IntroScreen : MonoBehaviour {

	void Start () {
		// WaitForSeconds follows the time scale, so at a scale of 0 the ad coroutine would never
		// resume.
		Time.timeScale = 1;

		SetTips();
		SetMusic();
		StartCoroutine(ShowInterstitialAd());
		if(!GameConstants.IsGotDetails){
			iTweenEvent.GetEvent(GameObject.Find("Btn_Contest"), "StartScale").Play();
		}
	}

	/// <summary>
	/// Shows the banner, waits five seconds, then shows an interstitial if one is ready; otherwise
	/// it requests one and checks once more two seconds later. The dismiss handler is attached only
	/// when an ad is actually shown.
	/// </summary>
	IEnumerator ShowInterstitialAd (){
        AdMobAndroid.hideBanner(false);
        yield return new WaitForSeconds(5.0f);
        
        if(AdMobAndroid.isInterstitalReady()){
        	AdMobAndroid.displayInterstital();
        	AdMobAndroidManager.interstitialDismissingScreenEvent += HandleinterstitialDismissingScreenEvent;
        }
        else{
        	AdMobAndroid.requestInterstital(GameConstants.CCL_Interstitial);
        	yield return new WaitForSeconds(2f);
        	if(AdMobAndroid.isInterstitalReady()){
        		AdMobAndroid.displayInterstital();
        		AdMobAndroidManager.interstitialDismissingScreenEvent += HandleinterstitialDismissingScreenEvent;
        	}
        }

	}

	void HandleinterstitialDismissingScreenEvent (){
		// Detaches itself so that one dismissal triggers only one new request, then asks for the
		// next interstitial.
		AdMobAndroidManager.interstitialDismissingScreenEvent -= HandleinterstitialDismissingScreenEvent;
		AdMobAndroid.requestInterstital(GameConstants.CCL_Interstitial);
	}
	void Update () {
	}

	void SetTips () {
	    Debug.Log("Length = "+GameConstants.Tip.Length+"  FIrst = ");

		if(GameConstants.IsInternetAvailable){
		    // The int overload excludes its upper bound, so with a Length of 5 this yields 0 to 3
		    // and the final entry is never chosen.
		    int tempNumber = UnityEngine.Random.Range(0,GameConstants.Tip.Length-1);
		    Debug.Log("Temp number = "+tempNumber);
		    GameObject.Find("Txt_Tip").GetComponent<tk2dTextMesh>().text = GameConstants.Tip[tempNumber];
		    GameObject.Find("Txt_Tip").GetComponent<tk2dTextMesh>().Commit();
		}
	    
	}

	void ShowLB () {
    	Application.LoadLevel ("04_LBScreen");
	}

	void ShowModePanel() {
		// Returning to the mode panel undoes a pending first pick: the team becomes opaque and
		// clickable again, and the zero makes SelectTeam treat the next pick as Player 1's.
		if(GameConstants.Player1_team != 0){
			SetTeamAlpha(GameConstants.Player1_team,1,true);
			GameConstants.Player1_team = 0;
		}

	    iTweenEvent.GetEvent(GameObject.Find("Panel_Teams"), "Hide").Play();
		iTweenEvent.GetEvent(GameObject.Find("Panel_Tip"), "Hide").Play();
	    iTweenEvent.GetEvent(GameObject.Find("Panel_SelectMode"), "Show").Play();
	}

	void SelectGameMode(int mode) {
	    iTweenEvent.GetEvent(GameObject.Find("Panel_SelectMode"), "Hide").Play();
	    iTweenEvent.GetEvent(GameObject.Find("Panel_Teams"), "Show").Play();
		GameConstants.GameMode = mode;
		GameConstants.CurrGameMode = mode;
		if(GameConstants.GameMode == 2){
			SetTeamStatusText("Player 1 select Team");
		}
		else{
			SetTeamStatusText("Select your team");
		}
	}

	void SelectTeam (int teamNumber) {
		Debug.Log("Game Mode = "+GameConstants.GameMode+" Team No  = "+teamNumber);
		SetTeamAlpha(teamNumber,0.5f,false);
		if(GameConstants.GameMode == 1){
			GameConstants.MyTeam = teamNumber;
			Application.LoadLevel("03_InGameScreen");
		}
		else{
			if(GameConstants.Player1_team == 0){
				GameConstants.Player1_team = teamNumber;
				SetTeamStatusText("Player 2 select Team");
			}
			else{
				GameConstants.Player2_team = teamNumber;
				Application.LoadLevel("03_InGameScreen");
			}
		}
	}

	void SetTeamAlpha (int teamNumber, float alphaVal, bool btnState) {
		// Object names are built as "Team_0" plus the number, so team 3 is "Team_03", while 10
		// would look for "Team_010".
		Color tempSprColor = GameObject.Find("Team_0"+teamNumber).GetComponent<tk2dSprite>().color;
		tempSprColor.a = alphaVal;
		GameObject.Find("Team_0"+teamNumber).GetComponent<tk2dSprite>().color = tempSprColor;
		GameObject.Find("Team_0"+teamNumber).GetComponent<tk2dButton>().enabled = btnState;
	}

	void SetTeamStatusText (string txtStatus) {
		GameObject.Find("Team_Txt").GetComponent<tk2dTextMesh>().text = txtStatus;
		GameObject.Find("Team_Txt").GetComponent<tk2dTextMesh>().Commit();
	}	
	void PostOnFB(){
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<AndroidJavaObject>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<AndroidJavaObject>("EXTRA_TEXT"), "Play Crazy Cricket League at: https://play.google.com/store/apps/details?id=com.rentetia.ccleague and win exciting prizes.");
		
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", intentObject);
	}

	void RateThisGame () {
		Application.OpenURL("market://details?id=com.rentetia.ccleague");
	}
	
	void ShowGOC () {
		Application.OpenURL("market://details?id=com.rentetia.gocsachin");
	}

	void SetMusic () {
		// Btn_Mute's renderer is visible only while sound is off, so it serves as the muted
		// indicator.
		if(GameConstants.IsSoundEnabled){
			GameObject.Find("Btn_Mute").renderer.enabled = false;
			GameObject.Find("BGMusic").audio.Play();
		}
		else{
			GameObject.Find("Btn_Mute").renderer.enabled = true;
			GameObject.Find("BGMusic").audio.Pause();
		}
	}

	/// <summary>
	/// The branch reads the setting before the toggle at the end, so the sound-on branch mutes and
	/// the sound-off branch plays.
	/// </summary>
	void HandleMusic () {
		if(GameConstants.IsSoundEnabled){
			GameObject.Find("Btn_Mute").renderer.enabled = true;
			GameObject.Find("BGMusic").audio.Pause();
		}
		else{
			GameObject.Find("Btn_Mute").renderer.enabled = false;
			GameObject.Find("BGMusic").audio.Play();
		}
    	GameConstants.IsSoundEnabled = !GameConstants.IsSoundEnabled;
	}

	void ShowWebSite () {
		Application.OpenURL("http://rentetia.example/");
	}

	/// <summary>
	/// A 0 confirms the exit; any other value closes the popup and clears IsExitPopUpShown.
	/// </summary>
	void ExitGame(int val) {
		if(val == 0){
			StartCoroutine(ShowAdOnExit());
		}
		else{
			GameConstants.IsExitPopUpShown = false;
			iTweenEvent.GetEvent(GameObject.Find("PopUp_Exit"), "Hide").Play();
		}
	}

	/// <summary>
	/// Quits at once when no interstitial is ready; otherwise quitting waits for the ad's dismiss
	/// event.
	/// </summary>
	IEnumerator ShowAdOnExit() {
		yield return new WaitForSeconds(1);
		if(AdMobAndroid.isInterstitalReady()){
			AdMobAndroid.displayInterstital();
			AdMobAndroidManager.interstitialDismissingScreenEvent += HandleIntCloseEvent;
		}
		else{
			Application.Quit();
		}
	}

	void HandleIntCloseEvent () {
		Application.Quit();
	}

	void ReloadGame () {
		Application.LoadLevel("01_SplashScreen");
	}

	void ShowDetailsScreen () {
		Application.LoadLevel("05_DetailsScreen");
	}

}
