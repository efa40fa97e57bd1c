using UnityEngine;

public class ExitGame : MonoBehaviour {

	void Update () {
		// The back key shows the exit pop-up of the screen that has one; IntroScreen.ExitGame answers it.
		if(Input.GetKeyDown(KeyCode.Escape) && !GameConstants.IsExitPopUpShown){
			GameObject popUp = GameObject.Find("PopUp_Exit");
			if(popUp != null){
				GameConstants.IsExitPopUpShown = true;
				iTweenEvent.GetEvent(popUp, "Show").Play();
			}
		}
	}
}
