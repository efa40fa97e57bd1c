/*
 * Checks launch and menu behaviour: clearing prefs saved by an older version, the splash delay,
 * objects kept across scene loads, team choice for two players, the music toggle, outside links
 * and the exit pop-up. Each test launches afresh, drives the game with named actions and waits,
 * and reads results from GameConstants, the loaded level and the event log.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {

	[Fact]
	public void LaunchClearsAnOldVersionOnceKeepsItsObjectsAndOpensTheMenuAfterSevenSeconds() {
		// A prefs file with a match count and no version entry counts as an older version, so
		// launch resets the count to 0.
		System.IO.File.WriteAllText("PlayerPrefs.txt", "CCL_TotalMatches\tint\t9\n");
		Launch("wait 6.9");
		Assert.Equal(0, GameConstants.TotalMatches);
		Assert.Equal("01_SplashScreen", Application.loadedLevelName);
		// These objects are taken before the menu opens at seven seconds and must be the same
		// instances afterwards.
		GameObject[] kept = { GameObject.Find("TeamData"), GameObject.Find("AudioManager"), GameObject.Find("ExitGame"), GameObject.Find("BGMusic") };
		Play("wait 0.2");
		Assert.Equal("02_IntroScreen", Application.loadedLevelName);
		Assert.Equal(kept, new[] { GameObject.Find("TeamData"), GameObject.Find("AudioManager"), GameObject.Find("ExitGame"), GameObject.Find("BGMusic") });

		// A second launch must not clear prefs again, so values set in between survive.
		GameConstants.PlayerName = "Ann";
		GameConstants.IsGotDetails = true;
		GameConstants.PlayerFlagVal = 2;
		GameConstants.TotalMatches = 3;
		Launch("wait 8");
		Assert.Equal("Ann", GameConstants.PlayerName);
		Assert.True(GameConstants.IsGotDetails);
		Assert.Equal(3, GameConstants.TotalMatches);
	}

	[Fact]
	public void TwoPlayersChooseDifferentTeamsAndTheModePanelGivesTheFirstBack() {
		// Going back to the mode panel after the first pick resets Player1_team to 0 and enables
		// that team's button again.
		Launch("wait 8", "SelectGameMode 2", "SelectTeam 3", "ShowModePanel");
		Assert.Equal(0, GameConstants.Player1_team);
		Assert.True(GameObject.Find("Team_03").GetComponent<tk2dButton>().enabled);

		// Picking the same team again disables it for the second player rather than starting. A
		// different team starts the match with both choices kept.
		Play("SelectGameMode 2", "SelectTeam 3", "SelectTeam 3");
		Seen("Team_03: disabled");
		Play("SelectTeam 5");
		Assert.Equal("03_InGameScreen", Application.loadedLevelName);
		Assert.Equal(3, GameConstants.Player1_team);
		Assert.Equal(5, GameConstants.Player2_team);
	}

	[Fact]
	public void MusicIsTurnedOffOnTheMenuAndStaysOffInTheNextStartsMatch() {
		// Sound switched off on the menu stays off in a new match, where the mute button shows.
		// Turning it on there plays the game music.
		Launch("wait 8", "HandleMusic");
		Assert.False(GameConstants.IsSoundEnabled);
		Seen("BGMusic: pauses");
		Launch("wait 8", "SelectGameMode 1", "SelectTeam 1");
		Assert.False(GameConstants.IsSoundEnabled);
		Seen("Btn_Mute: shown");
		Play("HandleMusic");
		Assert.True(GameConstants.IsSoundEnabled);
		Seen("Game: plays");
	}

	[Fact]
	public void ShareRateWebsiteAndTheOtherGameOpenTheirIntentAndUrls() {
		// Each action is checked by the log entry for the intent or address it opens.
		Launch("wait 8", "PostOnFB", "RateThisGame", "ShowGOC", "ShowWebSite");
		Seen("com.unity3d.player.UnityPlayer.currentActivity: startActivity android.content.Intent android.content.Intent.ACTION_SEND text/plain " +
			"Play Crazy Cricket League at: https://play.google.com/store/apps/details?id=com.rentetia.ccleague and win exciting prizes.");
		Seen("Application: OpenURL market://details?id=com.rentetia.ccleague");
		Seen("Application: OpenURL market://details?id=com.rentetia.gocsachin");
		Seen("Application: OpenURL http://rentetia.example/");
	}

	[Fact]
	public void BackShowsTheExitPopUpOnceAndYesQuitsAfterTheInterstitialOrAtOnce() {
		// A second back press while the pop-up is open does not show it again. Answer 1 closes it,
		// so back shows it once more.
		Launch("wait 8", "back", "back");
		Assert.Equal(1, Count("PopUp_Exit: Show"));
		Play("ExitGame 1", "back");
		Assert.Equal(2, Count("PopUp_Exit: Show"));
		// Answer 0 quits only after the interstitial is closed.
		Play("ExitGame 0", "wait 2");
		Seen("AdMob: interstitial shown");
		Assert.False(Engine.Quit);
		Play("closead");
		Assert.True(Engine.Quit);

		// After a 13-second launch, the quit comes within 1.1 seconds without any ad being closed.
		Launch("wait 13", "back", "ExitGame 0", "wait 1.1");
		Assert.True(Engine.Quit);
	}
}
