// The start: it plays the host's part of the Unity player and no more. It holds the scene table (which
// script sits on which named object in each scene, with the inspector's values, and the "Ball" prefab),
// loads 01_SplashScreen and turns the player's actions, one a line on standard input, into what Unity
// would do, until input ends: wait S, tap NAME, type NAME TEXT, back, closead, METHOD [ARG].
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {

	/// <summary>
	/// Component lists for Make: None gives a bare named object that scripts find or tween by name,
	/// Text adds a tk2dTextMesh and Sprite adds a tk2dSprite.
	/// </summary>
	static Type[] None = { }, Text = { typeof(tk2dTextMesh) }, Sprite = { typeof(tk2dSprite) };

	public static void Main() {
		Boot();
		string line;
		// The loop also stops once Application.Quit has set Engine.Quit.
		while(!Engine.Quit && (line = Console.ReadLine()) != null) {
			Act(line);
		}
	}

	public static void Boot() {
		Engine.Scenes["01_SplashScreen"] = SplashScene;
		Engine.Scenes["02_IntroScreen"] = IntroScene;
		Engine.Scenes["03_InGameScreen"] = InGameScene;
		Engine.Scenes["04_LBScreen"] = LBScene;
		Engine.Scenes["05_DetailsScreen"] = DetailsScene;
		// The ball prefab is an asset: AddAsset takes it out of the live objects, so Find cannot
		// reach it and its Move never wakes or updates; only a copy made by Instantiate does.
		Engine.AddAsset(new GameObject("Ball", typeof(Move)));
		Engine.AddAsset(new AudioClip { name = "PlayShot" });
		Engine.AddAsset(new AudioClip { name = "PopUpTone" });
		// LoadLevel only records the level; Flush builds the scene and runs Awake, then Start, on
		// its new components.
		Application.LoadLevel("01_SplashScreen");
		Engine.Flush();
	}

	public static void Act(string line) {
		// At most three words, so the text given to type keeps its spaces: "type Txt_Name Ann Lee"
		// gives type, Txt_Name and "Ann Lee".
		string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		string what = words.Length > 1 ? words[1] : null;
		switch(words.Length == 0 ? string.Empty : words[0]) {
			case "": break;
			case "wait": Engine.Wait(float.Parse(what, CultureInfo.InvariantCulture)); break;
			case "back": Engine.Press(KeyCode.Escape); break;
			case "closead": AdMobAndroidManager.CloseInterstitial(); break;
			case "tap":
				if(GameObject.Find(what) == null) {
					Console.WriteLine(what + ": nothing there to tap");
				}
				else {
					GameObject.Find(what).SendMessage("OnMouseDown");
				}
				break;
			case "type":
				tk2dTextMesh field = GameObject.Find(what).GetComponent<tk2dTextMesh>();
				// Type with no text empties the field; Commit prints it only if it changed.
				field.text = words.Length > 2 ? words[2] : string.Empty;
				field.Commit();
				break;
			default: Press(words[0], what); break;
		}
		// Every action ends with a Flush, so a level it asked for, or components it added, are
		// loaded and started before the next line is read.
		Engine.Flush();
	}

	// The button that sends METHOD, with a number or a word, is pressed; a disabled button does nothing.
	static void Press(string method, string word) {
		int number;
		// For example, "SelectGameMode 1" passes the int 1, a word passes the string, and no word
		// passes null.
		object arg = int.TryParse(word, out number) ? number : (object)word;
		// Team buttons are named Team_0N, so "SelectTeam 3" looks at Team_03; any other method
		// looks at Btn_ followed by its name.
		GameObject button = GameObject.Find(method == "SelectTeam" ? "Team_0" + word : "Btn_" + method);
		// Only a found button whose tk2dButton is disabled blocks the press; with no such button
		// the method is still sent.
		if(button != null && button.GetComponent<tk2dButton>() != null && !button.GetComponent<tk2dButton>().enabled) {
			Console.WriteLine(button.name + ": disabled");
			return;
		}
		// The receiver is the first live script, in order of creation, whose own type in the
		// game's assembly declares the method, private ones included.
		MonoBehaviour receiver = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(c => c.GetType().Assembly == typeof(Game).Assembly &&
			c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) != null);
		if(receiver == null) {
			Console.WriteLine("No button here sends " + method);
		}
		else {
			// SendMessage then reaches every script on that object that has the method, not only
			// the receiver.
			receiver.gameObject.SendMessage(method, arg);
		}
	}

	/// <summary>
	/// Each name gets a new object with new components of those types; they wait in the engine's
	/// waking list until the next Flush.
	/// </summary>
	static void Make(Type[] components, params string[] names) {
		foreach(string name in names) {
			new GameObject(name, components);
		}
	}

	static void SplashScene() {
		Make(new[] { typeof(SplashScreen) }, "SplashScreen");
		Make(new[] { typeof(GetTeamData) }, "TeamData");
		Make(new[] { typeof(AudioManager), typeof(AudioSource) }, "AudioManager");
		Make(new[] { typeof(ExitGame) }, "ExitGame");
		Make(new[] { typeof(AudioSource) }, "BGMusic");
	}

	static void IntroScene() {
		Make(new[] { typeof(IntroScreen) }, "IntroScreen");
		Make(None, "Btn_Contest", "Panel_Teams", "Panel_Tip", "Panel_SelectMode", "PopUp_Exit");
		Make(Text, "Txt_Tip", "Team_Txt");
		Make(new[] { typeof(tk2dSprite), typeof(tk2dButton) }, Enumerable.Range(1, 8).Select(i => "Team_0" + i).ToArray());
		Make(new[] { typeof(Renderer) }, "Btn_Mute");
	}

	static void InGameScene() {
		Make(None, "Panel_ShowOversAndHint", "Ball_SC", "Panel_Teams", "Panel_Over", "Panel_GOBtns", "Panel_MatchStatus",
			"Btn_Cont", "Btn_PlayAgain", "Btn_Submit", "Panel_MatchDetails", "PopUp_Rate");
		Make(Text, "Txt_TargetRuns", "Txt_P1", "Txt_P2", "Txt_BallSC", "Txt_Wickets", "Txt_Overs", "Txt_Status", "Txt_MatchStatus",
			"Txt_Score_P1", "Txt_Score_P2", "Txt_PlayerStatus", "Txt_Sixes", "Txt_Fours", "Txt_CurrPoints", "Txt_TotalPoints");
		Make(Text, Enumerable.Range(1, 6).Select(i => "Txt_Ball_" + i).ToArray());
		Make(new[] { typeof(tk2dTextMesh), typeof(Renderer) }, "Txt_BP");
		Make(Sprite, "Team_1", "Team_2");
		Make(new[] { typeof(tk2dButton), typeof(Renderer) }, "Btn_Pause", "Btn_Resume");
		// The pause button starts disabled, so Pause is refused until a script enables it.
		GameObject.Find("Btn_Pause").GetComponent<tk2dButton>().enabled = false;
		Make(new[] { typeof(Renderer) }, "Btn_Mute");
		Make(new[] { typeof(ParticleEmitter), typeof(AudioSource) }, "Sparks_Flag_1", "Fireworks");
		Make(new[] { typeof(ParticleEmitter) }, "Sparks_Flag_2", "Sparks_Flag_3", "Sparks_Flag_4", "Sparks_Flag_5", "Sparks_Flag_6", "Sparks_Sky_1");
		Game game = new GameObject("Game", typeof(AudioSource)).AddComponent<Game>();
		// Fields set here, like the inspector's values, are in place before Awake and Start, which
		// wait for Flush.
		game.Score = new GameObject("Txt_Score", Text);
	}

	static void LBScene() {
		LBScreen screen = new GameObject("LBScreen").AddComponent<LBScreen>();
		screen.PlayerCap = new GameObject("PD_Cap", Sprite);
		screen.PlayerRank = new GameObject("PD_Rank", Text);
		screen.PlayerName = new GameObject("PD_Name", Text);
		screen.PlayerMat = new GameObject("PD_Mat", Text);
		screen.PlayerWon = new GameObject("PD_Won", Text);
		screen.PlayerLost = new GameObject("PD_Lost", Text);
		screen.PlayerTied = new GameObject("PD_Tied", Text);
		screen.PlayerNR = new GameObject("PD_NR", Text);
		screen.PlayerSixes = new GameObject("PD_Sixes", Text);
		screen.PlayerFours = new GameObject("PD_Fours", Text);
		screen.PlayerPoints = new GameObject("PD_Points", Text);
		Make(new[] { typeof(Renderer) }, "Txt_TempText");
		Make(None, "Panel_PlayerDetails", "Txt_Loading");
		Make(Text, "Txt_MyRank");
		// Sixteen leaderboard rows, LB_Row_1 to LB_Row_16, each given its rank and its own name
		// and points texts.
		for(int rank = 1; rank <= 16; rank++) {
			LeaderBoard row = new GameObject("LB_Row_" + rank).AddComponent<LeaderBoard>();
			row.Rank = rank;
			row.Name = new GameObject("LB_Name_" + rank, Text);
			row.Points = new GameObject("LB_Points_" + rank, Text);
		}
	}

	static void DetailsScene() {
		Make(new[] { typeof(DetailsScreen) }, "DetailsScreen");
		Make(Text, "Txt_Name", "Txt_Email", "Txt_Message");
		Make(None, "Txt_Loading", "Panel_SchName");
	}
}
