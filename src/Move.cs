using UnityEngine;

public class Move : MonoBehaviour {

	// SendBalls puts the ball at y = 1.5; at this speed it leaves the bottom of the screen in about 0.8
	// seconds, so that with one ball a second only one is in flight at a time.
	public float Speed = 8f;
	public float BottomY = -5f;
	
	void Update()
	{
		// Moves on scaled time, so the ball stands still while the game is paused.
		transform.position = new Vector3(transform.position.x, transform.position.y - (Speed * Time.deltaTime), transform.position.z);
		
		if(transform.position.y < BottomY)
		{
			// A ball left to fall is a wicket.
			GameObject.Find("Game").SendMessage("SetRuns",-1);
			Destroy(gameObject);
		}
	}
	
	void OnMouseDown()
	{
		// Taps during a pause are ignored, and the ball stays put until play resumes.
		if(!GameConstants.IsGamePaused)
		{
			// Using Length as the exclusive maximum makes every entry reachable, including 0.
			GameObject.Find("Game").SendMessage("SetRuns",GameConstants.RunsArray[Random.Range(0,GameConstants.RunsArray.Length)]);
			Destroy(gameObject);
		}
	}
}
