/*
 * Runs one cricket innings per scene load. Start resets state and either waits for an over count
 * or reuses the stored one in a second innings. SetTotalOvers fixes the target, and SetTeams sets
 * up the teams before a countdown starts the SendBalls chain. Each scored ball passes through
 * SetRuns and HandleOvers, which update the scoreboard and call CheckWinLose or CheckWinLoseMode2
 * to end the innings or pause between overs. Innings state, targets, team indices and career
 * totals live in static GameConstants fields, which survive the scene reload, so the second
 * innings reads what the first wrote.
 */
using UnityEngine;
using System.Collections;

public class Game : MonoBehaviour {

	/// <summary>
	/// Text mesh that shows GameConstants.TotalRuns; SetRuns rewrites it after every ball.
	/// </summary>
	public GameObject Score;
	
	/// <summary>
	/// Set when a 50-run celebration starts and cleared once the total moves more than 6 past a
	/// multiple of 50, so each 50-run band celebrates at most once.
	/// </summary>
	private bool IsCelebrationStarted;
	
	/// <summary>
	/// BallCounter runs 1..6 within an over and is reset to 0 after the sixth ball, when
	/// OverCounter goes up; a BallCounter of 0 means an over has just finished.
	/// </summary>
	private int BallCounter;
	private int OverCounter;
	
	/// <summary>
	/// NmbrOfBalls counts SendBalls calls in the current over; any value above 6 ends the spawn
	/// chain, which is why game-over code sets it to 7.
	/// </summary>
	private int NmbrOfBalls;
	private int NmbrOfWickets;
	
	/// <summary>
	/// Boundary counts for this innings, used for match points and added to the career totals.
	/// </summary>
	private int sixCounter;
	private int fourCounter;
	
	private string TxtResult = string.Empty;
	private string TxtTarget = string.Empty;
	private string Txt_PlayerStatus = string.Empty;
	
	/// <summary>
	/// Animated value shown by SetScore; it climbs from 0 each frame until it reaches the match
	/// points.
	/// </summary>
	private float scoreCounter;
	private int CurrMatchPoints;
	private int CurrBonusPoints;
	/// <summary>
	/// Becomes true once the count-up in SetScore finishes, which stops Update from calling it
	/// again.
	/// </summary>
	private bool DoneShowingScore;
	
	
	// Use this for initialization
	void Start () {
		// A previous scene may have left the time scale at 0 through Pause, so it is restored
		// before anything waits on time.
		Time.timeScale = 1f;
		GameConstants.ResetVariables();
		
		// Loads an interstitial early so HandleAds can show one at the end of the innings.
		if(!AdMobAndroid.isInterstitalReady())
		{  
            AdMobAndroid.requestInterstital(GameConstants.CCL_Interstitial);
			
        }  
		
		// A first innings waits for the player to choose an over count on this panel. A second
		// innings reuses the TotalOvers stored by the first and starts at once.
		if(!GameConstants.IsFirstInningsOver)
		{
			iTweenEvent.GetEvent(GameObject.Find("Panel_ShowOversAndHint"),"Show").Play();
		}
		else
		{
			SetTotalOvers(GameConstants.TotalOvers);
		}
		SetMusic();
	}
	
	void Update()
	{
		// Drives the points count-up only after SetMatchScore has set IsGameOver, and only when
		// GameMode is 1.
		if(GameConstants.IsGameOver && !DoneShowingScore && GameConstants.GameMode == 1)
		{
			SetScore();
		}
	}
	
	/// <summary>
	/// Stores the over count and picks the target. In mode 1 first innings it is random:
	/// Random.Range with ints excludes the upper bound, so 1 over gives 18..24. DivFactor scales
	/// boundary points in SetCurrMatchPoints. Other over counts leave TargetRuns and DivFactor
	/// unchanged.
	/// </summary>
	private void SetTotalOvers(int overs)
	{
		GameConstants.TotalOvers = overs;
		
		if(GameConstants.CurrGameMode == 1 && !GameConstants.IsFirstInningsOver)
		{
			if(overs == 1)
			{
				GameConstants.TargetRuns = Random.Range(18,25);
				GameConstants.DivFactor = 3;
			}
			else if(overs == 5)
			{
				GameConstants.TargetRuns = Random.Range(80,110);
				GameConstants.DivFactor = 9;
			}
			else if(overs == 10)
			{
				GameConstants.TargetRuns = Random.Range(180,230);
				GameConstants.DivFactor = 12;
			}
			else if(overs == 20)
			{
				GameConstants.TargetRuns = Random.Range(340,450);
				GameConstants.DivFactor = 16;
			}
			
			TxtTarget = "Target - "+ GameConstants.TargetRuns;
		}
		else if(GameConstants.IsFirstInningsOver)
		{
			// The chase needs one more than the first-innings score; for example, 120 in the first
			// innings gives a target of 121.
			GameConstants.TargetRuns = GameConstants.FirstInningsScore+ 1;
			TxtTarget = "Target - "+ GameConstants.TargetRuns;			
		}
		else
		{
			// The first innings of mode 2 has no target; CheckWinLoseMode2 ends it on overs or
			// wickets instead.
			GameConstants.TargetRuns = 0;
			TxtTarget = "First Innings";
		}
		
		// SetTeams needs TxtTarget and TargetRuns to be set first, so it must run last.
		SetTeams();
	}
	
	/// <summary>
	/// Shows the target, the team sprites and the player labels, picks the opponent in mode 1, and
	/// then either starts play or ends the simulated first innings at once.
	/// </summary>
	private void SetTeams()
	{
		GameObject.Find("Txt_TargetRuns").GetComponent<tk2dTextMesh>().text = TxtTarget;
		GameObject.Find("Txt_TargetRuns").GetComponent<tk2dTextMesh>().Commit();
			
		GameObject.Find("Team_1").GetComponent<tk2dSprite>().SetSprite("Team_0"+ GameConstants.Opponent);
		GameObject.Find("Team_2").GetComponent<tk2dSprite>().SetSprite("Team_0"+ GameConstants.MyTeam);
		
		if(GameConstants.CurrGameMode == 1)
		{
			GameObject.Find("Txt_P1").GetComponent<tk2dTextMesh>().text = "Bot";
			GameObject.Find("Txt_P1").GetComponent<tk2dTextMesh>().Commit();
			
			string playerName = string.Empty;
			
			if(GameConstants.IsGotDetails)
			{
				playerName = GameConstants.PlayerName;
			}
			else
			{
				playerName = "Player";
			}
			GameObject.Find("Txt_P2").GetComponent<tk2dTextMesh>().text = playerName;
			GameObject.Find("Txt_P2").GetComponent<tk2dTextMesh>().Commit();				
		}
		
		if(GameConstants.CurrGameMode == 1 && !GameConstants.IsFirstInningsOver)
		{
			// Random.Range(1,9) yields 1..8. On a clash with MyTeam, 1 or 8 becomes 4 and any
			// other value becomes one higher, so the opponent stays in 1..8 and always differs
			// from MyTeam.
			GameConstants.Opponent = Random.Range(1,9);
			if(GameConstants.Opponent == GameConstants.MyTeam)
			{
				if(GameConstants.Opponent == 8 || GameConstants.Opponent == 1)
				{
					GameConstants.Opponent = 4;
				}
				else
				{
					GameConstants.Opponent += 1;
				}					
			}
			
			GameObject.Find("Team_1").GetComponent<tk2dSprite>().SetSprite("Team_0"+ GameConstants.Opponent);
			GameObject.Find("Team_2").GetComponent<tk2dSprite>().SetSprite("Team_0"+ GameConstants.MyTeam);
		}
		else if(GameConstants.CurrGameMode == 2)
		{
			if(GameConstants.IsFirstInningsOver)
			{
				GameConstants.MyTeam = GameConstants.Player2_team;
				GameConstants.Opponent = GameConstants.Player1_team;
				// Switching to mode 1 makes HandleOvers judge the second innings with CheckWinLose
				// against the first player's score. SceneChangeReset later restores CurrGameMode
				// from GameMode.
				GameConstants.CurrGameMode = 1;
			}
			else
			{
				GameConstants.MyTeam = GameConstants.Player1_team;
				GameConstants.Opponent = GameConstants.Player2_team;
			}
			
			GameObject.Find("Team_1").GetComponent<tk2dSprite>().SetSprite("Team_0"+ GameConstants.Player1_team);
			GameObject.Find("Team_2").GetComponent<tk2dSprite>().SetSprite("Team_0"+ GameConstants.Player2_team);
		}
		
		// In mode 1 the opponent's innings is not played. TotalRuns is set to the target, and
		// ShowTwoPlayerStatus records it as the first-innings score and marks the first innings
		// over, so the reloaded scene runs the chase.
		if(GameConstants.CurrGameMode == 1 && !GameConstants.IsFirstInningsOver)
		{
			GameConstants.TotalMatches++;
			GameConstants.TotalRuns = GameConstants.TargetRuns;
			string playerMessage = GameConstants.TeamNames[GameConstants.MyTeam] +" need "+ (GameConstants.TotalRuns + 1) +" runs\nto win the match...!!!";
			
			ShowTwoPlayerStatus(true, playerMessage);
		}
		else
		{
			// Every other case starts live play: the countdown panel is shown and StartCountdown
			// begins.
			iTweenEvent.GetEvent(GameObject.Find("Ball_SC"),"Show").Play();
			iTweenEvent.GetEvent(GameObject.Find("Panel_Teams"),"Show").Play();
			
			StartCoroutine(StartCountdown());
		}
		// The over-selection panel is hidden on every path, including the second innings where it
		// was never shown.
		iTweenEvent.GetEvent(GameObject.Find("Panel_ShowOversAndHint"),"Hide").Play();
	}
	
	/// <summary>
	/// Shows 3, 2, 1 and GO one second apart. The waits use scaled time, so a time scale of 0 would
	/// hold the countdown.
	/// </summary>
	IEnumerator StartCountdown()
	{
		GameObject.Find("Txt_BallSC").GetComponent<tk2dTextMesh>().text = "3";
		GameObject.Find("Txt_BallSC").GetComponent<tk2dTextMesh>().Commit();
		
		yield return new WaitForSeconds(1);
		
		GameObject.Find("Txt_BallSC").GetComponent<tk2dTextMesh>().text = "2";
		GameObject.Find("Txt_BallSC").GetComponent<tk2dTextMesh>().Commit();
		
		yield return new WaitForSeconds(1);
		
		GameObject.Find("Txt_BallSC").GetComponent<tk2dTextMesh>().text = "1";
		GameObject.Find("Txt_BallSC").GetComponent<tk2dTextMesh>().Commit();
		
		yield return new WaitForSeconds(1);
		
		GameObject.Find("Txt_BallSC").GetComponent<tk2dTextMesh>().text = "GO";
		GameObject.Find("Txt_BallSC").GetComponent<tk2dTextMesh>().Commit();

		iTweenEvent.GetEvent(GameObject.Find("Ball_SC"),"Hide").Play();
		GameObject.Find("Btn_Pause").GetComponent<tk2dButton>().enabled = true;
		
		// Only after GO is pause enabled and the first over's ball chain started.
		GameConstants.IsGameStarted = true;
		
		StartCoroutine(SendBalls(1));
	}
	
	/// <summary>
	/// Each call waits Delay seconds and then spawns one ball while the count is at most 6,
	/// scheduling the next call itself. The seventh call spawns nothing and disables pause until
	/// Resume starts the next over.
	/// </summary>
	IEnumerator SendBalls(int Delay)
	{
		yield return new WaitForSeconds(Delay);
		
		NmbrOfBalls++; 
		
		if(NmbrOfBalls <= 6)
		{
			// The ball prefab is loaded from Resources by name and placed at a random x between -2
			// and 2 above the field.
			Instantiate(Resources.Load("Ball"),
						new Vector3(Random.Range(-2f,2f),1.5f,-1),
						Quaternion.identity);
						
			StartCoroutine(SendBalls(1));
		}
		else
		{
			GameObject.Find("Btn_Pause").GetComponent<tk2dButton>().enabled = false;
		}
	}
	
	/// <summary>
	/// A currRuns of -1 is a wicket: it plays no shot sound, and HandleOvers counts it without
	/// adding runs.
	/// </summary>
	private void SetRuns(int currRuns)
	{
		if(GameConstants.IsSoundEnabled &&  currRuns != -1)
		{
			GameObject.Find("AudioManager").SendMessage("PlayClip","PlayShot");
		}
		
		HandleOvers(currRuns);		
		
		Score.GetComponent<tk2dTextMesh>().text = GameConstants.TotalRuns.ToString();
		Score.GetComponent<tk2dTextMesh>().Commit();
		
		// Celebrates when the total lands 0..6 past a multiple of 50. For example, 48 plus a six
		// gives 54, and 54 % 50 = 4 starts it. A jump from 49 to 57 skips that window, so there is
		// no celebration.
		if(GameConstants.TotalRuns >= 50 && (GameConstants.TotalRuns % 50) >= 0 && (GameConstants.TotalRuns % 50) <= 6 && !IsCelebrationStarted)
		{
			//Do Celebration.
			IsCelebrationStarted = true;
			StartCelebration();
		}
		
		if((GameConstants.TotalRuns % 50) > 6 && IsCelebrationStarted)
		{
			IsCelebrationStarted = false;
		}
	}
	
	/// <summary>
	/// Turns on the six flag emitters and one sky emitter at a random spot; StopCelebration turns
	/// them off again.
	/// </summary>
	private void StartCelebration()
	{
		for(int i = 1; i < 7; i++)
		{
			GameObject.Find("Sparks_Flag_"+i).particleEmitter.emit = true;
		}
		if(GameConstants.IsSoundEnabled)
		{
			GameObject.Find("Sparks_Flag_1").audio.Play();
		}
		
		GameObject tempSparks = GameObject.Find("Sparks_Sky_1");
		tempSparks.transform.localPosition = new Vector3(Random.Range(-2.5f,2.5f),Random.Range(3.5f,5.5f),-1);
		tempSparks.particleEmitter.emit = true;
		
		StartCoroutine(StopCelebration(tempSparks));
		
	}	

	IEnumerator StopCelebration(GameObject tempSparks)
	{
		// Moves the sky sparks four times at 1.5-second intervals, so the celebration lasts about
		// six seconds before every emitter stops.
		for(int i = 0; i < 4; i++)
		{
			yield return new WaitForSeconds(1.5f);
			tempSparks.transform.localPosition = new Vector3(Random.Range(-2.5f,2.5f),Random.Range(3.5f,5.5f),-1);
		}
		
		for(int i = 1; i < 7; i ++)
		{
			GameObject.Find("Sparks_Flag_"+i).particleEmitter.emit = false;
		}
		if(GameConstants.IsSoundEnabled)
		{
			GameObject.Find("Sparks_Flag_1").audio.Stop();
		}
		tempSparks.particleEmitter.emit = false;		
	}
	
	/// <summary>
	/// Records one ball: it updates the boundary and wicket counts, the runs, the ball slot and the
	/// over count, and then checks for the end of the innings.
	/// </summary>
	private void HandleOvers(int currRuns)
	{
		string Val = string.Empty;
		
		// BallCounter is incremented before Txt_Ball_ is indexed, so slots 1..6 are filled in
		// order.
		BallCounter++;
		if(currRuns == 6)
		{
			sixCounter ++;
		}
		else if(currRuns == 4)
		{
			fourCounter ++;
		}
		if(currRuns == -1)
		{
			Val = "W";
			NmbrOfWickets++;
			GameObject.Find("Txt_Wickets").GetComponent<tk2dTextMesh>().text = NmbrOfWickets.ToString();
			GameObject.Find("Txt_Wickets").GetComponent<tk2dTextMesh>().Commit();
		}
		else
		{
			Val = currRuns.ToString();
			GameConstants.TotalRuns += currRuns;
		}
		
		GameObject.Find("Txt_Ball_"+BallCounter).GetComponent<tk2dTextMesh>().text = Val;
		GameObject.Find("Txt_Ball_"+BallCounter).GetComponent<tk2dTextMesh>().Commit();
		
		// After the sixth ball the over is complete. The win checks that follow see BallCounter 0,
		// and the display reads, for example, "3.0" rather than "2.6".
		if(BallCounter == 6)
		{
			OverCounter ++;
			BallCounter = 0;
		}
		
		if(GameConstants.CurrGameMode == 1)
		{
			CheckWinLose();
		}
		else if(GameConstants.CurrGameMode == 2)
		{
			CheckWinLoseMode2();
		}
		
		GameObject.Find("Txt_Overs").GetComponent<tk2dTextMesh>().text = OverCounter+"."+BallCounter;
		GameObject.Find("Txt_Overs").GetComponent<tk2dTextMesh>().Commit();
	}
	
	/// <summary>
	/// The chase result. Reaching the target wins at once. Ten wickets or all overs used ends the
	/// innings as a loss or tie. Otherwise the end of each over shows the runs still needed.
	/// </summary>
	private void CheckWinLose()
	{
		if(GameConstants.TotalRuns >= GameConstants.TargetRuns)
		{
			SetGameOverButtons();
			
			// The margin counts the wickets in hand out of ten.
			TxtResult = GameConstants.TeamNames[GameConstants.MyTeam] +" beat "+ GameConstants.TeamNames[GameConstants.Opponent]+ "\nby "+ (10-NmbrOfWickets) +" Wickets!";
			
			if(GameConstants.IsFirstInningsOver)
			{
				if(GameConstants.GameMode == 1)
				{
					GameConstants.TotalMatchesWon ++;
					Txt_PlayerStatus = "You Won...!!!";
					SetCurrMatchPoints();
				}
				
				ShowTwoPlayerStatus(true, TxtResult);
			}
		}
		else if(NmbrOfWickets >= 10 || ((OverCounter == GameConstants.TotalOvers) && GameConstants.TotalRuns < GameConstants.TargetRuns))
		{
			SetGameOverButtons();
			
			// Since the target is the first score plus one, ending one run short means the scores
			// are level. For example, a target of 121 and a chase of 120 is a tie.
			if(GameConstants.TotalRuns == GameConstants.TargetRuns-1)
			{
				TxtResult = "Match Tied..!!!";
				
				if(GameConstants.GameMode == 1)
				{
					GameConstants.TotalMatchesTied ++;
					Txt_PlayerStatus = "Match Tied...!!!";
					SetCurrMatchPoints();
				}
			}
			else
			{
				// The margin is target - total - 1, which is the gap to the first score: 121 - 110
				// - 1 = 10 runs.
				TxtResult = GameConstants.TeamNames[GameConstants.MyTeam] +" lost to "+ GameConstants.TeamNames[GameConstants.Opponent]+ "\nby "+ (GameConstants.TargetRuns - GameConstants.TotalRuns - 1) +" runs!";
				
				if(GameConstants.GameMode == 1)
				{
					GameConstants.TotalMatchesLost ++;
					Txt_PlayerStatus = "You Lost...!!!";				
				}
			}
			
			if(GameConstants.IsFirstInningsOver)
			{
				ShowTwoPlayerStatus(true, TxtResult);
			}
		}
		else if(BallCounter == 0)
		{
			// Runs before overs. For example, a target of 121 with 90 scored after 3 of 5 overs
			// reads "need 31 runs to Win from 2 Ovrs".
			TxtResult = GameConstants.TeamNames[GameConstants.MyTeam] +" need "+ (GameConstants.TargetRuns - GameConstants.TotalRuns) +" runs to Win\nfrom "+ (GameConstants.TotalOvers - OverCounter) +" Ovrs!";
			ShowGameStatusPanel(false,TxtResult);
		}
	}
	
	/// <summary>
	/// Mode 2 first innings: it ends on overs or wickets and sets the target as the score plus one.
	/// Otherwise it announces the remaining overs after each over.
	/// </summary>
	private void CheckWinLoseMode2()
	{
		if(OverCounter == GameConstants.TotalOvers || NmbrOfWickets >= 10)
		{
			// Ends the SendBalls chain, as SetGameOverButtons does, so that no ball follows a tenth
			// wicket taken mid-over.
			NmbrOfBalls = 7;
			TxtResult = GameConstants.TeamNames[GameConstants.MyTeam] +" Set a target of\n"+ (GameConstants.TotalRuns + 1) +" runs against "+ GameConstants.TeamNames[GameConstants.Opponent] +"..!!";
			
			ShowTwoPlayerStatus(true, TxtResult);
		}
		else if(BallCounter == 0)
		{
			// BallCounter is always 0 in this branch, so the text reduces to TotalOvers -
			// OverCounter and ".0". For example, 5 overs with 2 done gives "Only 3.0 Ovrs to go!".
			TxtResult = "Only "+ (GameConstants.TotalOvers-1 - (BallCounter == 0? OverCounter - 1 : OverCounter)) + "."+ (6-(BallCounter == 0? 6 : BallCounter)) +" Ovrs to go!";
			ShowGameStatusPanel(false,TxtResult);
		}
	}

	/// <summary>
	/// Ends the match. It stops further balls, hides pause and resume, fires fireworks only when
	/// the target was reached, and schedules the ad and rating check.
	/// </summary>
	private void SetGameOverButtons()
	{
		// Any value above 6 makes the next SendBalls call spawn nothing and stop the chain.
		NmbrOfBalls = 7;
		
		GameObject.Find("Btn_Pause").renderer.enabled = false;
		GameObject.Find("Btn_Pause").GetComponent<tk2dButton>().enabled = false;
		
		GameObject.Find("Btn_Resume").renderer.enabled = false;
		GameObject.Find("Btn_Resume").GetComponent<tk2dButton>().enabled = false;
		
		//Do Celebration
		if(GameConstants.TotalRuns >= GameConstants.TargetRuns)
		{
			GameObject.Find("Fireworks").particleEmitter.emit = true;
			if(GameConstants.IsSoundEnabled)
			{
				GameObject.Find("Fireworks").audio.Play();
			}
			
			for(int i = 1; i < 7; i++)
			{
				GameObject.Find("Sparks_Flag_"+i).particleEmitter.emit = true;
			}
		}
		
		StartCoroutine(HandleAds());
		
	}
	
	/// <summary>
	/// This between-overs or pause panel disables pause. Resume hides it and either unfreezes time
	/// or starts the next over.
	/// </summary>
	private void ShowGameStatusPanel(bool status, string statusText)
	{
		GameObject.Find("AudioManager").SendMessage("PlayClip","PopUpTone");
		
		GameObject.Find("Btn_Pause").GetComponent<tk2dButton>().enabled = false;
			
		GameObject.Find("Txt_Status").GetComponent<tk2dTextMesh>().text = statusText;
		GameObject.Find("Txt_Status").GetComponent<tk2dTextMesh>().Commit();

		iTweenEvent.GetEvent(GameObject.Find("Panel_Over"),"Show").Play();
		iTweenEvent.GetEvent(GameObject.Find("Panel_GOBtns"),"Show").Play();
	}
	
	/// <summary>
	/// Shows the innings result panel. SetSinglePlayerDetails runs first while IsFirstInningsOver
	/// still has its old value, so it does nothing at the end of a first innings.
	/// </summary>
	private void ShowTwoPlayerStatus(bool status, string statusText)
	{ 
		SetSinglePlayerDetails();
		
		iTweenEvent.GetEvent(GameObject.Find("Panel_Teams"),"Show2").Play();
		iTweenEvent.GetEvent(GameObject.Find("Panel_GOBtns"),"Show").Play();
		
		GameObject.Find("AudioManager").SendMessage("PlayClip","PopUpTone");
		
		GameObject.Find("Btn_Pause").GetComponent<tk2dButton>().enabled = false;
			
		GameObject.Find("Txt_MatchStatus").GetComponent<tk2dTextMesh>().text = statusText;
		GameObject.Find("Txt_MatchStatus").GetComponent<tk2dTextMesh>().Commit();
		iTweenEvent.GetEvent(GameObject.Find("Panel_MatchStatus"),"Show").Play();

		// At the end of a first innings, this stores the score as text such as "120/3", marks the
		// innings over and offers Continue. The next scene load then takes the second-innings path
		// in Start.
		if(!GameConstants.IsFirstInningsOver)
		{
			GameConstants.FirstInningsScore = GameConstants.TotalRuns;
			GameConstants.FirstInningsText = GameConstants.FirstInningsScore + "/"+ NmbrOfWickets;
			GameConstants.IsFirstInningsOver = true;
			iTweenEvent.GetEvent(GameObject.Find("Btn_Cont"),"Show").Play();
		}
		else
		{
			iTweenEvent.GetEvent(GameObject.Find("Btn_PlayAgain"),"Show").Play();
			
			GameObject.Find("Txt_Score_P2").GetComponent<tk2dTextMesh>().text = GameConstants.TotalRuns + "/"+ NmbrOfWickets;
			GameObject.Find("Txt_Score_P2").GetComponent<tk2dTextMesh>().Commit();
		}
		// The first-innings line is shown on both paths; in a second innings it comes from the
		// stored text.
		GameObject.Find("Txt_Score_P1").GetComponent<tk2dTextMesh>().text = GameConstants.FirstInningsText;
		GameObject.Find("Txt_Score_P1").GetComponent<tk2dTextMesh>().Commit();

	}
	
	private void SetSinglePlayerDetails()
	{
		if(GameConstants.GameMode == 1 && GameConstants.IsFirstInningsOver)
		{
			SetMatchScore();
		}
	}
	
	/// <summary>
	/// Points are boundary runs divided by DivFactor plus 2 per unused ball. For example, with 5
	/// overs, DivFactor 9, 4 sixes and 6 fours, and 3.2 overs used: 48/9 = 5 by integer division,
	/// plus 10 balls × 2 = 20, giving 25.
	/// </summary>
	private void SetCurrMatchPoints()
	{
		Debug.Log("Balls Remaining = "+ ((GameConstants.TotalOvers * 6)  - (OverCounter * 6  + BallCounter)));
		CurrMatchPoints = (((sixCounter * 6) + (fourCounter * 4))/GameConstants.DivFactor) + ((GameConstants.TotalOvers * 6) - ((OverCounter *6) + BallCounter))*2;
		Debug.Log("CurrMatchPoints = "+ CurrMatchPoints);
	}
	
	/// <summary>
	/// Single-player summary. It fills in the stats, adds this match's points and bonus to the
	/// career totals, builds MatchDetails, and sets IsGameOver so Update starts the count-up.
	/// </summary>
	private void SetMatchScore()
	{
		if(!GameConstants.IsGotDetails)
		{
			GameObject.Find("Btn_Submit").transform.localPosition = new Vector3(0.375f,-0.42f,-0.1f);
		}
		
		GameObject.Find("Txt_PlayerStatus").GetComponent<tk2dTextMesh>().text = Txt_PlayerStatus;
		GameObject.Find("Txt_PlayerStatus").GetComponent<tk2dTextMesh>().Commit();
			
		GameObject.Find("Txt_Sixes").GetComponent<tk2dTextMesh>().text = sixCounter.ToString();
		GameObject.Find("Txt_Sixes").GetComponent<tk2dTextMesh>().Commit();
		
		GameObject.Find("Txt_Fours").GetComponent<tk2dTextMesh>().text = fourCounter.ToString();
		GameObject.Find("Txt_Fours").GetComponent<tk2dTextMesh>().Commit();
		
		GameObject.Find("Txt_CurrPoints").GetComponent<tk2dTextMesh>().text = CurrMatchPoints.ToString();
		GameObject.Find("Txt_CurrPoints").GetComponent<tk2dTextMesh>().Commit();
		
		if(Txt_PlayerStatus == "You Won...!!!")
		{
			// A win earns a bonus equal to the over count, for example 10 for a 10-over match.
			CurrBonusPoints = GameConstants.TotalOvers;
		}
		else if(Txt_PlayerStatus == "Match Tied...!!!")
		{
			// A tie earns half the win bonus. TotalOvers/2 is 0 only for a 1-over match, so a tie
			// earns 1 bonus there.
			CurrBonusPoints = GameConstants.TotalOvers/2 == 0? 1 : GameConstants.TotalOvers/2;
		}
		else
		{
			CurrBonusPoints = 0;
		}
		
		GameObject.Find("Txt_BP").GetComponent<tk2dTextMesh>().text = "+"+ CurrBonusPoints.ToString();
		GameObject.Find("Txt_BP").GetComponent<tk2dTextMesh>().Commit();

		// Matches counted in TotalMatches but not won, lost or tied count as no result.
		GameConstants.TotalMatchesNR = GameConstants.TotalMatches -(GameConstants.TotalMatchesWon + GameConstants.TotalMatchesLost + GameConstants.TotalMatchesTied);
		
		GameConstants.TotalMatchPoints += (CurrMatchPoints + CurrBonusPoints);
		GameConstants.TotalSixes += sixCounter;
		GameConstants.TotalFours += fourCounter;

		// Seven fields joined by "|" in a fixed order: matches, won, lost, tied, no result, sixes,
		// fours.
		GameConstants.MatchDetails = GameConstants.TotalMatches +"|"+ GameConstants.TotalMatchesWon +"|"+ GameConstants.TotalMatchesLost +"|"+ GameConstants.TotalMatchesTied +"|"+
								GameConstants.TotalMatchesNR +"|"+ GameConstants.TotalSixes +"|"+ GameConstants.TotalFours;
		Debug.Log("Match Points  = "+ GameConstants.TotalMatchPoints);
		
		GameConstants.IsGameOver = true;
		iTweenEvent.GetEvent(GameObject.Find("Panel_MatchDetails"),"Show").Play();
		
		if(GameConstants.IsGotDetails)
		{
			// Saving is asked of TeamData only when the player's details have been collected.
			GameObject.Find("TeamData").SendMessage("SaveData");
		}
	}
	
	/// <summary>
	/// Counts the shown total up to the points without this match's bonus, at half that value per
	/// second, so about two seconds. It then reveals the bonus text. A value of 0 finishes on the
	/// first frame.
	/// </summary>
	private void SetScore()
	{
		int matchPoints = (GameConstants.TotalMatchPoints - CurrBonusPoints);
		
		if(scoreCounter < matchPoints)
		{
			scoreCounter += (matchPoints * Time.deltaTime)/2;
		}
		else if(scoreCounter >= matchPoints)
		{
			DoneShowingScore = true;
			scoreCounter = matchPoints;
			GameObject.Find("Txt_BP").renderer.enabled = true;
			iTweenEvent.GetEvent(GameObject.Find("Txt_BP"),"Show").Play();
		}
	
		GameObject.Find("Txt_TotalPoints").GetComponent<tk2dTextMesh>().text = Mathf.FloorToInt(scoreCounter).ToString();
		GameObject.Find("Txt_TotalPoints").GetComponent<tk2dTextMesh>().Commit();
	}
	
	/// <summary>
	/// Swaps the bonus label for the final total, which includes the bonus.
	/// </summary>
	private void HideBP()
	{
		GameObject.Find("Txt_BP").renderer.enabled = false;
		GameObject.Find("Txt_TotalPoints").GetComponent<tk2dTextMesh>().text = GameConstants.TotalMatchPoints.ToString();
		GameObject.Find("Txt_TotalPoints").GetComponent<tk2dTextMesh>().Commit();
		Debug.Log("Match Points New  = "+ GameConstants.TotalMatchPoints);
	}
	
	/// <summary>
	/// Runs 1.5 seconds after game over. Random.Range(1,6) gives 1..5, so the rate popup appears
	/// one time in five.
	/// </summary>
	IEnumerator HandleAds()
	{
		yield return new WaitForSeconds(1.5f);

		if(Random.Range(1,6) == 2)
		{
			iTweenEvent.GetEvent(GameObject.Find("PopUp_Rate"),"Show").Play();
		}

		// Once the counter reaches 3, it is set to 1 and then incremented to 2. The next call
		// moves it to 3 and the one after shows an ad, so ads come every second game over.
		if(GameConstants.AdCounter % 3 == 0)
		{
			GameConstants.AdCounter = 1;
			if(AdMobAndroid.isInterstitalReady())
			{
				AdMobAndroid.displayInterstital();
				// The handler unsubscribes itself, so each shown ad leaves no lasting
				// subscription.
				AdMobAndroidManager.interstitialDismissingScreenEvent += HandleinterstitialDismissingScreenEvent;
			}
		}
		GameConstants.AdCounter++;
	}
	
	/// <summary>
	/// After an ad closes, this requests the next interstitial and restores the music state.
	/// </summary>
	void HandleinterstitialDismissingScreenEvent ()
	{
		AdMobAndroidManager.interstitialDismissingScreenEvent -= HandleinterstitialDismissingScreenEvent;
		AdMobAndroid.requestInterstital(GameConstants.CCL_Interstitial);
		SetMusic();
	}
	
	private void Pause()
	{
		// A time scale of 0 freezes every WaitForSeconds here, which holds both the ball chain and
		// the celebrations.
		Time.timeScale = 0;
		GameConstants.IsGamePaused = true;
		
		if(GameConstants.CurrGameMode == 2)
		{
			TxtResult = "Only "+ (GameConstants.TotalOvers-1 - (BallCounter == 0? OverCounter - 1 : OverCounter)) + "."+ (6-(BallCounter == 0? 6 : BallCounter)) +" Overs to go!!";
		}
		else
		{
			// Here BallCounter 0 gives TotalOvers - OverCounter and ".0"; mid-over it gives the
			// remainder. For example, 5 overs at 2.4 leaves "2.2".
			TxtResult = GameConstants.TeamNames[GameConstants.MyTeam] +" need "+ (GameConstants.TargetRuns - GameConstants.TotalRuns) +" runs to Win\nfrom "+ (GameConstants.TotalOvers-1 - (BallCounter == 0? OverCounter - 1 : OverCounter)) + "."+ (6-(BallCounter == 0? 6 : BallCounter)) +" Ovrs!";
		}
		
		ShowGameStatusPanel(true,TxtResult);
	}
	
	private void Resume()
	{
		iTweenEvent.GetEvent(GameObject.Find("Panel_Over"),"Hide").Play();
		iTweenEvent.GetEvent(GameObject.Find("Panel_GOBtns"),"Hide").Play();
		
		// The same panel serves pause and the between-overs stop. A pause only unfreezes time,
		// while an over break clears the six ball slots and restarts SendBalls if the chain has
		// ended.
		if(GameConstants.IsGamePaused)
		{
			Time.timeScale = 1;
			GameConstants.IsGamePaused = false;
		}
		else
		{
			if(NmbrOfBalls > 6)
			{
				for(int i= 1; i <7; i++)
				{
					GameObject.Find("Txt_Ball_"+i).GetComponent<tk2dTextMesh>().text = string.Empty;
					GameObject.Find("Txt_Ball_"+i).GetComponent<tk2dTextMesh>().Commit();
				}
				NmbrOfBalls = 0;
				StartCoroutine(SendBalls(1));
			}			
		}	
		GameObject.Find("Btn_Pause").GetComponent<tk2dButton>().enabled = true;
	}
	
	/// <summary>
	/// Clears the innings state held in statics. It also restores CurrGameMode, which SetTeams
	/// changes from 2 to 1 in a mode 2 second innings.
	/// </summary>
	private void SceneChangeReset()
	{
		Time.timeScale = 1;
		GameConstants.IsFirstInningsOver = false;
		GameConstants.FirstInningsScore = 0;
		GameConstants.CurrGameMode = GameConstants.GameMode;		
	}
	
	/// <summary>
	/// Reloads the scene without resetting, so the stored first-innings state drives the next
	/// innings.
	/// </summary>
	private void Continue()
	{
		Application.LoadLevel("03_InGameScreen");
	}
	
	private void PlayAgain()
	{
		SceneChangeReset();
		Application.LoadLevel("03_InGameScreen");
	}
	
	private void ShowContest()
	{
		if(GameConstants.IsSoundEnabled)
		{
			GameObject.Find("BGMusic").audio.Play();
		}
		SceneChangeReset();
		Application.LoadLevel("05_DetailsScreen");
	}
	
	private void Restart()
	{
		PlayAgain();
	}
	
	private void ShowIntroScreen()
	{
		SceneChangeReset();
		Application.LoadLevel("02_IntroScreen");
	}

	private void ShowLB()
	{
		if(GameConstants.IsSoundEnabled)
		{
			GameObject.Find("BGMusic").audio.Play();
		}
		SceneChangeReset();
		Application.LoadLevel("04_LBScreen");		
	}
	
	/// <summary>
	/// Builds an Android ACTION_SEND intent with a plain-text message and starts it from Unity's
	/// current activity through JNI.
	/// </summary>
	private void PostOnFB()
	{
		
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<AndroidJavaObject>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
			 
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<AndroidJavaObject>("EXTRA_TEXT"),
		"Play Crazy Cricket League at: https://play.google.com/store/apps/details?id=com.example.ccleague and win exciting prizes.");
 
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", intentObject);
	}
	
	/// <summary>
	/// A value of 1 dismisses the rating popup; any other value opens the store page.
	/// </summary>
	private void RateThisGame(int val)
	{
		if(val == 1)
		{
			iTweenEvent.GetEvent(GameObject.Find("PopUp_Rate"),"Hide").Play();
		}
		else
		{
			Application.OpenURL("market://details?id=com.example.ccleague");
		}
	}
	
	/// <summary>
	/// Pauses the menu music and matches this object's audio source and the mute icon to
	/// IsSoundEnabled; the icon is visible only when sound is off.
	/// </summary>
	void SetMusic()
	{
		GameObject.Find("BGMusic").audio.Pause();
		if(GameConstants.IsSoundEnabled)
		{
			GameObject.Find("Btn_Mute").renderer.enabled = false;
			audio.Play();
		}
		else
		{
			GameObject.Find("Btn_Mute").renderer.enabled = true;
			audio.Pause();
		}
	}
	
	private void HandleMusic()
	{
		if(GameConstants.IsSoundEnabled)
		{
			GameObject.Find("Btn_Mute").renderer.enabled = true;
			audio.Pause();
		}
		else
		{
			GameObject.Find("Btn_Mute").renderer.enabled = false;
			audio.Play();
		}
		
		// The flag is flipped last, so each branch above reads the state from before the toggle.
		GameConstants.IsSoundEnabled = !GameConstants.IsSoundEnabled;
	}
}
