/*
 * Reads the name and email typed into the two text fields. If either is empty, it shows a prompt
 * in Txt_Message. Otherwise it stores them in GameConstants, plays the loading tween and asks the
 * TeamData object to save. ShowIntroScreen loads the intro scene.
 */
using System;
using UnityEngine;

public class DetailsScreen : MonoBehaviour {

	void SubmitDetails () {
		string tempName = GameObject.Find("Txt_Name").GetComponent<tk2dTextMesh>().text;
		string tempEmail = GameObject.Find("Txt_Email").GetComponent<tk2dTextMesh>().text;

		if(tempName == String.Empty || tempEmail == String.Empty){
			GameObject.Find("Txt_Message").GetComponent<tk2dTextMesh>().text = "Please enter your name and email";
			GameObject.Find("Txt_Message").GetComponent<tk2dTextMesh>().Commit();
		}
		else{
			// A new registration: GetTeamData sends flagval 0, and the server refuses an email held under
			// another name.
			GameConstants.PlayerName = tempName;
			GameConstants.PlayerEmail = tempEmail;
			GameConstants.PlayerFlagVal = 0;
			GameConstants.IsGotDetails = true;
			iTweenEvent.GetEvent(GameObject.Find("Txt_Loading"), "Show").Play();
			GameObject.Find("TeamData").SendMessage("SaveData");
		}
	}

	void ShowIntroScreen () {
		Application.LoadLevel("02_IntroScreen");
	}
}
