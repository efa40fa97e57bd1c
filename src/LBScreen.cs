/*
 * Drives the leaderboard scene's player-details panel. ShowPlayerDetails reads one row of the
 * shared GameConstants.LB_Stats table, writes its cells into the text meshes wired in the
 * inspector, and slides the panel in with an iTween event; HidePlayerDetails slides it out. While
 * GameConstants.IsGotDetails is false, HandlePlayerDetails loads the details scene instead.
 * UpdateLB asks the TeamData object to save, then loads 04_LBScreen after a fixed wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LBScreen : MonoBehaviour {
	public GameObject PlayerCap, PlayerRank, PlayerName, PlayerMat, PlayerWon, PlayerLost, PlayerTied, PlayerNR, PlayerSixes, PlayerFours, PlayerPoints;

	void Start () {
	}

	void Awake() {
		// Without stored details, a placeholder text is made visible.
		if(!GameConstants.IsGotDetails){
			Debug.Log("GameConstants.PlayerEmail = "+GameConstants.PlayerEmail);
			GameObject.Find("Txt_TempText").renderer.enabled = true;
		}	
	}

	void Update () {
	}

	void ShowIntroScreen() {
    	Application.LoadLevel ("02_IntroScreen");
	}

	void HandlePlayerDetails(int tempRank) {
		if(!GameConstants.IsGotDetails){
			Application.LoadLevel ("05_DetailsScreen");
		}
		else{
				// Row 16 is the same row LeaderBoard writes into Txt_MyRank.
				ShowPlayerDetails(16);
		}
	}

	void ShowPlayerDetails (int tempRank) {
		Debug.Log("ShowPlayerDetails");
		Color tempCapColor;
		
		// tempRank is 1-based, so rank 1 reads row 0. Column 0 holds the rank as text: "1", "2" or
		// "3" gives a red, yellow or green cap, and any other value gives white.
		string tempKey = GameConstants.LB_Stats[tempRank-1,0];

		if(tempKey == "1"){
			tempCapColor = Color.red;
		}
		else if(tempKey == "2"){
			tempCapColor = Color.yellow;
		}
		else if(tempKey == "3"){
			tempCapColor = Color.green;
		}
		else{
			tempCapColor = Color.white;
		}


		PlayerCap.GetComponent<tk2dSprite>().color=tempCapColor;
		// Columns 1 to 9 hold name, matches, won, lost, tied, NR, sixes, fours and points. Each
		// tk2d text must be committed before its mesh shows the new string.
		PlayerRank.GetComponent<tk2dTextMesh>().text = GameConstants.LB_Stats[tempRank-1,0];
		PlayerRank.GetComponent<tk2dTextMesh>().Commit();
		PlayerName.GetComponent<tk2dTextMesh>().text = GameConstants.LB_Stats[tempRank-1,1];
		PlayerName.GetComponent<tk2dTextMesh>().Commit();
		PlayerMat.GetComponent<tk2dTextMesh>().text = "Mat\n"+GameConstants.LB_Stats[tempRank-1,2];
		PlayerMat.GetComponent<tk2dTextMesh>().Commit();
		PlayerWon.GetComponent<tk2dTextMesh>().text = "Won\n"+GameConstants.LB_Stats[tempRank-1,3];
		PlayerWon.GetComponent<tk2dTextMesh>().Commit();
		PlayerLost.GetComponent<tk2dTextMesh>().text = "Lost\n"+GameConstants.LB_Stats[tempRank-1,4];
		PlayerLost.GetComponent<tk2dTextMesh>().Commit();
		PlayerTied.GetComponent<tk2dTextMesh>().text = "Tied\n"+GameConstants.LB_Stats[tempRank-1,5];
		PlayerTied.GetComponent<tk2dTextMesh>().Commit();
		PlayerNR.GetComponent<tk2dTextMesh>().text = "NR\n"+GameConstants.LB_Stats[tempRank-1,6];
		PlayerNR.GetComponent<tk2dTextMesh>().Commit();
		PlayerSixes.GetComponent<tk2dTextMesh>().text = "Sixes - "+GameConstants.LB_Stats[tempRank-1,7];
		PlayerSixes.GetComponent<tk2dTextMesh>().Commit();
		PlayerFours.GetComponent<tk2dTextMesh>().text = "Fours - "+GameConstants.LB_Stats[tempRank-1,8];
		PlayerFours.GetComponent<tk2dTextMesh>().Commit();
		PlayerPoints.GetComponent<tk2dTextMesh>().text = "Points - "+GameConstants.LB_Stats[tempRank-1,9];
		PlayerPoints.GetComponent<tk2dTextMesh>().Commit();

		iTweenEvent.GetEvent(GameObject.Find("Panel_PlayerDetails"), "Show").Play();
	}

	void HidePlayerDetails () {
		iTweenEvent.GetEvent(GameObject.Find("Panel_PlayerDetails"), "Hide").Play();
	}

	void UpdateLB () {
		iTweenEvent.GetEvent(GameObject.Find("Txt_Loading"), "Show").Play();
		GameObject.Find("TeamData").SendMessage("SaveData");
		// The reload comes a fixed 5 seconds later, whatever the save is still doing.
		StartCoroutine("LoadLBScreen");
	}

	IEnumerator LoadLBScreen () {
		yield return new WaitForSeconds(5.0f);
		Application.LoadLevel("04_LBScreen");
	}

}
