/*
 * Plays whole matches through named UI actions and timed waits, then checks scoreboard texts, the
 * match totals in GameConstants and logged events such as ads and sounds. One-player chases come
 * either from the Chase helper or from the mode, team and overs choices. Two-player tests pick two
 * teams and play both innings. Lines, Count and Seen read the recorded event log, which two tests
 * clear midway so that later checks see only new events.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MatchTests : GameTest {

	[Fact]
	public void OnePlayerLeavingEveryBallToFallLosesByTheTargetLessOne() {
		// With no taps, every ball is a wicket, so six balls take six wickets and no runs. The
		// loss margin is the target less one: a target of 30 loses by 29.
		Chase();
		Play("wait 7");
		Assert.Equal(6, Lines().Count(l => l.StartsWith("Txt_Ball_") && l.EndsWith(": \"W\"")));
		Assert.Equal("6", Text("Txt_Wickets"));
		Assert.Equal("Dreamers lost to " + GameConstants.TeamNames[GameConstants.Opponent] + "\nby " + (GameConstants.TargetRuns - 1) + " runs!", Text("Txt_MatchStatus"));
		Assert.Equal(1, GameConstants.TotalMatchesLost);
		Assert.Equal(1, GameConstants.TotalMatches);
		Seen("Txt_BP: shown");
	}

	[Fact]
	public void AChaseWonByTapsScoresBoundariesAndBallsLeftThenCountsUpWithTheBonus() {
		Launch("wait 8", "SelectGameMode 1", "SelectTeam 3", "SetTotalOvers 1");
		// A first-innings score of 0 makes the target 1 run, so the first scoring tap wins.
		GameConstants.FirstInningsScore = 0;
		Play("Continue", "wait 4.2");
		// Taps at most one over and stops once the win is recorded.
		for(int ball = 0; ball < 6 && GameConstants.TotalMatchesWon == 0; ball++) {
			Play("tap Ball(Clone)", "wait 1");
		}
		Assert.Equal(1, GameConstants.TotalMatchesWon);
		Assert.Equal("You Won...!!!", Text("Txt_PlayerStatus"));
		string[] overs = Text("Txt_Overs").Split('.');
		// The overs text reads overs.balls, so 0.3 means 3 balls bowled and 3 left of the one-over
		// chase.
		int ballsLeft = 6 - (int.Parse(overs[0]) * 6 + int.Parse(overs[1]));
		// Six for each six plus four for each four, integer-divided by 3, plus 2 per ball left.
		// One six with 3 balls left gives 2 + 6 = 8.
		int points = (6 * int.Parse(Text("Txt_Sixes")) + 4 * int.Parse(Text("Txt_Fours"))) / 3 + ballsLeft * 2;
		Assert.Equal(points.ToString(), Text("Txt_CurrPoints"));
		Assert.Equal("+1", Text("Txt_BP"));
		// The stored total also holds the +1 bonus, but the total text, counted up three seconds
		// later, stops at the match points.
		Assert.Equal(points + 1, GameConstants.TotalMatchPoints);
		Play("wait 3");
		Assert.Equal(points.ToString(), Text("Txt_TotalPoints"));
		Seen("Txt_BP: shown");
	}

	[Fact]
	public void TwoPlayersFirstInningsSetsTheTargetThatTheSecondChasesWithTeamsSwapped() {
		Launch("wait 8", "SelectGameMode 2", "SelectTeam 3", "SelectTeam 5", "SetTotalOvers 1", "wait 4.3", "tap Ball(Clone)", "wait 6");
		// One tap plays the first innings, and its score sets both the target and the result of
		// the untouched second innings.
		int first = GameConstants.FirstInningsScore;
		Assert.Equal("Dreamers Set a target of\n" + (first + 1) + " runs against Tigers..!!", Text("Txt_MatchStatus"));
		Play("Continue");
		Assert.Equal("Target - " + (first + 1), Text("Txt_TargetRuns"));
		// For the chase the teams swap, so the second player's team 5 becomes MyTeam.
		Assert.Equal(5, GameConstants.MyTeam);
		Play("wait 10");
		// The second innings gets no taps and scores 0, so a first score of 0 ties. Any other
		// score wins for the first side by exactly that many runs.
		Assert.Equal(first == 0 ? "Match Tied..!!!" : "Tigers lost to Dreamers\nby " + first + " runs!", Text("Txt_MatchStatus"));
		Seen("Btn_PlayAgain: Show");
		// Two-player matches leave the match totals unchanged.
		Assert.Equal(0, GameConstants.TotalMatches);
	}

	[Fact]
	public void TenWicketsEndTheFirstInningsMidOverWithNoBallAfter() {
		// In a two-player match of five overs, ten wickets with no runs end the first innings
		// early, and no play-again button appears.
		Launch("wait 8", "SelectGameMode 2", "SelectTeam 3", "SelectTeam 5", "SetTotalOvers 5", "wait 11", "Resume", "wait 8");
		Assert.Equal("10", Text("Txt_Wickets"));
		Assert.Equal("0/10", Text("Txt_Score_P1"));
		Assert.Equal(0, Count("Btn_PlayAgain: Show"));
	}

	[Fact]
	public void PauseStopsTheBallAndTheNextUntilResumeAndResumeAfterAnOverBowlsTheNext() {
		Launch("wait 8", "SelectGameMode 1", "SelectTeam 3", "SetTotalOvers 5", "Continue", "wait 4.3", "Pause");
		// The ball's height is read while paused and must not change over two seconds or on a tap.
		// No further ball may appear.
		float y = GameObject.Find("Ball(Clone)").transform.position.y;
		Play("wait 2", "tap Ball(Clone)");
		Assert.Equal(y, GameObject.Find("Ball(Clone)").transform.position.y);
		Assert.Equal(1, Count("Ball(Clone): appears"));
		Assert.Equal(string.Empty, Text("Txt_Ball_1"));
		// After resuming, the over ends with six wickets. A pause and resume at the over's end
		// must still bring the seventh ball a little later.
		Play("Resume", "wait 6");
		Assert.Equal("W", Text("Txt_Ball_6"));
		Assert.Equal("1.0", Text("Txt_Overs"));
		Play("Pause", "wait 1", "Resume");
		Seen("Btn_Pause: disabled");
		Assert.Equal(string.Empty, Text("Txt_Ball_1"));
		Play("wait 1.1");
		Assert.Equal(7, Count("Ball(Clone): appears"));
	}

	[Fact]
	public void AfterAMatchEachButtonLoadsItsSceneAfreshAndAnInterstitialShowsEveryOtherGameOver() {
		string[] buttons = { "PlayAgain", "ShowLB", "ShowIntroScreen", "ShowContest" };
		string[] scenes = { "03_InGameScreen", "04_LBScreen", "02_IntroScreen", "05_DetailsScreen" };
		Launch("wait 8", "SelectGameMode 2", "SelectTeam 3", "SelectTeam 5");
		// Each of four matches ends with a different button. The interstitial count follows match
		// / 2 + 1, giving 1, 1, 2, 2, so an ad shows on the first and third game overs.
		for(int match = 0; match < 4; match++) {
			Play("SetTotalOvers 1", "wait 10", "Continue", "wait 11.5");
			Assert.Equal(match / 2 + 1, Count("AdMob: interstitial shown"));
			Play(buttons[match]);
			Assert.Equal(scenes[match], Application.loadedLevelName);
			// Whichever button is used, the innings flag must be cleared and the mode must stay at
			// 2.
			Assert.False(GameConstants.IsFirstInningsOver);
			Assert.Equal(2, GameConstants.CurrGameMode);
			// Reloads the match scene so the next pass starts a new match in the same mode.
			Application.LoadLevel("03_InGameScreen");
			Engine.Flush();
		}
	}

	[Fact]
	public void AGameOverWithNoInterstitialReadyLeavesNothingToAnswerTheMenusAd() {
		Chase();
		// The stand-in fills every request; a phone without a network has no interstitial ready.
		typeof(AdMobAndroid).GetField("ready", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		Play("wait 9", "ShowIntroScreen", "wait 8");
		// The menu's own interstitial then shows. Clearing the log lets the next check see that
		// closing this ad pauses no music.
		Seen("AdMob: interstitial shown");
		Screen.GetStringBuilder().Clear();
		Play("closead");
		Assert.DoesNotContain("BGMusic: pauses", Lines());
	}

	[Fact]
	public void SoundEffectsPlayOnlyWhileSoundIsOn() {
		Launch("wait 8", "SelectGameMode 1", "SelectTeam 3", "SetTotalOvers 5", "Continue", "wait 4.2", "tap Ball(Clone)", "wait 6");
		// One tap plays one shot sound, and the sequence up to then gives two pop-up tones.
		Assert.Equal(1, Count("AudioManager: plays PlayShot"));
		Assert.Equal(2, Count("AudioManager: plays PopUpTone"));
		Screen.GetStringBuilder().Clear();
		// HandleMusic turns sound off, so a whole further ball up to the match status panel must
		// log no audio.
		Play("HandleMusic", "Resume", "wait 1.2", "tap Ball(Clone)", "wait 6");
		Seen("Panel_MatchStatus: Show");
		Assert.DoesNotContain(Lines(), l => l.StartsWith("AudioManager"));
	}
}
