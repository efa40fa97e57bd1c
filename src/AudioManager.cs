using UnityEngine;

public class AudioManager : MonoBehaviour {

	// Plays the sound effect of that name from Resources, e.g. "PlayShot" or "PopUpTone".
	void PlayClip(string clipName)
	{
		if(GameConstants.IsSoundEnabled)
		{
			audio.PlayOneShot((AudioClip)Resources.Load(clipName));
		}
	}
}
