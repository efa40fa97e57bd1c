/*
 * Exercises the leaderboard flow: one helper posts another player's record to the score server,
 * another marks the local player as registered, and each test then launches the game, drives it
 * with named actions and waits, and checks the GameConstants statics and the shown texts. Most
 * tests call StartServer before saving or launching. The third test first launches without it, to
 * check that details the server cannot confirm are cleared.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LeaderBoardTests : GameTest {

	// Another phone's player, saved on the server stand-in.
	void SaveOtherPlayer(string name, string email, int points) {
		WWWForm form = new WWWForm();
		form.AddField("flagval", 0);
		form.AddField("name", name);
		form.AddField("email", email);
		form.AddField("matchdetails", "4|2|2|0|0|3|5");
		form.AddField("score", points);
		new WWW("http://teldazo.example/Games/CCL/SaveData.php", form);
	}

	/// <summary>
	/// Sets the prefs version and the player statics so that a launch finds a player already
	/// registered. The contest test shows flagVal 2 is what a confirmed registration yields, while
	/// 0 leads the third test to a reset.
	/// </summary>
	void Registered(string name, string email, int flagVal) {
		PlayerPrefs.SetInt("CCL_Version", 2);
		GameConstants.PlayerName = name;
		GameConstants.PlayerEmail = email;
		GameConstants.PlayerFlagVal = flagVal;
		GameConstants.IsGotDetails = true;
	}

	[Fact]
	public void UnregisteredLaunchFetchesTheBoardAndTipsAndMyDetailsAskForRegistration() {
		StartServer();
		SaveOtherPlayer("Bob", "bob@example.com", 55);
		Launch("wait 8");
		// Row 0 is the top entry, with the name in column 1 and the points in column 9, both held
		// as strings.
		Assert.Equal("Bob", GameConstants.LB_Stats[0, 1]);
		Assert.Equal("55", GameConstants.LB_Stats[0, 9]);
		// Eleven tips come with the board, and one of them is shown on the splash text.
		Assert.Equal(11, GameConstants.Tip.Length);
		Assert.NotEmpty(Text("Txt_Tip"));
		Assert.Contains(Text("Txt_Tip"), GameConstants.Tip);
		// For an unregistered player, opening the player's own slot leads to the details screen
		// instead of a panel.
		Play("ShowLB", "HandlePlayerDetails 16");
		Seen("Txt_TempText: shown");
		Assert.Equal("05_DetailsScreen", Application.loadedLevelName);
	}

	[Fact]
	public void RegisteredTotalsAreUploadedRankedShownAndUpdated() {
		StartServer();
		SaveOtherPlayer("Bob", "bob@example.com", 55);
		Registered("Ann", "ann@example.com", 2);
		GameConstants.MatchDetails = "5|3|2|0|0|4|6";
		GameConstants.TotalMatchPoints = 40;
		Launch("wait 8", "ShowLB");
		// The player's own row sits at index 15. It holds the rank, the name, the seven match
		// numbers and the total: rank 2, because 40 trails the 55 already saved.
		Assert.Equal(new[] { "2", "Ann", "5", "3", "2", "0", "0", "4", "6", "40" }, new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 }.Select(i => GameConstants.LB_Stats[15, i]));
		Assert.Equal("Bob", Text("LB_Name_1"));
		Assert.Equal("40", Text("LB_Points_2"));
		Assert.Equal("2", Text("Txt_MyRank"));
		// Slot 16 is the player's own row. Its Mat line shows the first match number, 5.
		Play("HandlePlayerDetails 16");
		Assert.Equal("Mat\n5", Text("PD_Mat"));
		Seen("Panel_PlayerDetails: Show");

		// Raising the total to 70 passes 55, but the board changes only after about five seconds.
		// At 4.9 s the loading text shows and the old order stands; by 5.1 s the player leads.
		GameConstants.TotalMatchPoints = 70;
		Play("UpdateLB", "wait 4.9");
		Seen("Txt_Loading: Show");
		Assert.Equal("Bob", Text("LB_Name_1"));
		Play("wait 0.2");
		Assert.Equal("Ann", Text("LB_Name_1"));
		Assert.Equal("70", Text("LB_Points_1"));
	}

	[Fact]
	public void DetailsAreResetWhenTheServerCannotConfirmThemOrRefusesThem() {
		// With no server started, the details cannot be confirmed, so launch clears them and opens
		// the details screen.
		Registered("Ann", "ann@example.com", 0);
		Launch("wait 1");
		Assert.False(GameConstants.IsGotDetails);
		Assert.Equal("05_DetailsScreen", Application.loadedLevelName);

		StartServer();
		SaveOtherPlayer("Bob", "bob@example.com", 55);
		// An email already saved by another player makes the flag come back as 1, which clears the
		// email and the registration.
		Registered("Ann", "bob@example.com", 0);
		Launch("wait 1");
		Assert.Equal(1, GameConstants.PlayerFlagVal);
		Assert.False(GameConstants.IsGotDetails);
		Assert.Equal(string.Empty, GameConstants.PlayerEmail);
		Assert.Equal("05_DetailsScreen", Application.loadedLevelName);
	}

	[Fact]
	public void ContestRegistrationRefusesAnEmptyFieldAndSavesAFullEntry() {
		StartServer();
		// Only the name is typed, so submitting shows the prompt and registers nothing.
		Launch("wait 8", "ShowDetailsScreen", "type Txt_Name Carol Jones", "SubmitDetails");
		Assert.Equal("Please enter your name and email", Text("Txt_Message"));
		Assert.False(GameConstants.IsGotDetails);
		Play("type Txt_Email carol@example.com", "SubmitDetails", "wait 1");
		Seen("Txt_Loading: Show");
		Seen("Panel_SchName: Show");
		Assert.Equal(2, GameConstants.PlayerFlagVal);
		// The new entry then shows in slot 16 of the board and in the details panel.
		Play("ShowIntroScreen", "ShowLB", "HandlePlayerDetails 16");
		Assert.Equal("Carol Jones", Text("LB_Name_16"));
		Assert.Equal("Carol Jones", Text("PD_Name"));
	}
}
