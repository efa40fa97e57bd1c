/*
 * Runs at launch before the menu: it wipes saved data when the version key is missing, starts the
 * server sync, keeps shared objects alive across scenes, prepares ads and moves to the intro scene
 * after seven seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplashScreen : MonoBehaviour {

	void Start () {
		// GetInt returns 0 for a missing key, so a first run clears all PlayerPrefs and then
		// records 2; the delete must come before the SetInt or the new value would be erased too.
		if(PlayerPrefs.GetInt("CCL_Version") == 0){
			Debug.Log("Version Changed");
			ClearData();
			PlayerPrefs.SetInt("CCL_Version" , 2);
		}

		// SendMessage calls a method by name even when it is private, such as
		// GetTeamData.SaveData.
		GameObject.Find("TeamData").SendMessage("SaveData");
		if(!GameConstants.IsFirstTimeLoaded){
			GameConstants.IsFirstTimeLoaded = true;
			// Guarded by IsFirstTimeLoaded so that these objects are marked only on the first
			// visit to this scene.
			DontDestroyOnLoad(GameObject.Find("TeamData"));
			DontDestroyOnLoad(GameObject.Find("AudioManager"));
			DontDestroyOnLoad(GameObject.Find("ExitGame"));
			DontDestroyOnLoad(GameObject.Find("BGMusic"));
		}

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

	    StartCoroutine(ShowIntroScreen());

		// The banner is created hidden; IntroScreen shows it later.
		AdMobAndroid.createBanner(GameConstants.CCL_Banner, AdMobAndroidAd.SmartBanner,AdMobAdPlacement.kPositionBottom);
	    AdMobAndroid.hideBanner(true);
		AdMobAndroidManager.receivedAdEvent += HandleAdReceivedEvent;

		AdMobAndroid.requestInterstital(GameConstants.CCL_Interstitial);
	}

	void Update () {
	}

	void CheckForInternet () {
	}

	void HandleAdReceivedEvent () {
		GameConstants.IsAdLoaded = true;
	}
		
	IEnumerator ShowIntroScreen () {
	    yield return new WaitForSeconds(7.0f);
	    // Unsubscribing before the scene change leaves no handler bound to this object once it is
	    // destroyed.
	    AdMobAndroidManager.receivedAdEvent -= HandleAdReceivedEvent;
	    Application.LoadLevel("02_IntroScreen");

	}

	void ClearData () {
	    PlayerPrefs.DeleteAll();
	}
}
