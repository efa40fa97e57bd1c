using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game through the start's own scene table and types the player's actions. The
// engine's state is static, so a launch sets it as a new process would have it.
public abstract class GameTest : IDisposable {
	protected StringWriter Screen = new StringWriter();
	StringWriter log = new StringWriter();
	LeaderBoardServer server;

	protected GameTest() {
		File.Delete("PlayerPrefs.txt");
		// Nothing listens on the discard port: the game's server is unreachable unless a test starts one.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9");
		Console.SetOut(Screen);
		Console.SetError(log);
		Fresh();
	}

	protected void StartServer() {
		server = new LeaderBoardServer();
		server.Start(0);
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + server.Port);
	}

	// A new start of the program; the PlayerPrefs file stays.
	protected void Launch(params string[] actions) {
		Fresh();
		Program.Boot();
		Play(actions);
	}

	// The static state as in a new process.
	unsafe void Fresh() {
		foreach(Type type in typeof(Engine).Assembly.GetTypes().Concat(typeof(Game).Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters)) {
			foreach(FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly)) {
				field.SetValue(null, null);
			}
			if(type.TypeInitializer != null) {
				((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())();
			}
		}
	}

	protected void Play(params string[] actions) {
		foreach(string action in actions) {
			Program.Act(action);
		}
	}

	// The one-player chase of a 1-over match, up to its countdown's end.
	protected void Chase() {
		Launch("wait 8", "SelectGameMode 1", "SelectTeam 3", "SetTotalOvers 1", "Continue", "wait 3");
	}

	protected void Seen(string line) {
		Assert.Contains(line, Lines());
	}

	protected string[] Lines() {
		return Screen.ToString().Split('\n');
	}

	protected int Count(string line) {
		return Lines().Count(l => l == line);
	}

	protected string Text(string name) {
		return GameObject.Find(name).GetComponent<tk2dTextMesh>().text;
	}

	public void Dispose() {
		if(server != null) {
			server.Stop();
		}
		Assert.DoesNotContain("Exception", log.ToString());
		Assert.DoesNotContain("has no receiver", log.ToString());
	}
}
