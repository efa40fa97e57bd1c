// Stand-in for the game's leaderboard web server, which cannot be had here. It keeps the players in memory
// and answers SaveData.php, LeaderBoard.php and the facts URL as GetTeamData reads them. It listens on
// 127.0.0.1 only, on the port given as its argument (8090 when none), and also answers as an HTTP proxy,
// so that the game started with http_proxy=http://127.0.0.1:PORT reaches it under its own URLs.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

public class LeaderBoardServer {

	class Player {
		public string Name, Email, MatchDetails;
		public int Points;
	}

	const string EmptyRow = "|||||||||";
	List<Player> players = new List<Player>();
	TcpListener listener;

	public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	public static void Main(string[] args) {
		LeaderBoardServer server = new LeaderBoardServer();
		server.Start(args.Length > 0 ? int.Parse(args[0]) : 8090);
		Console.WriteLine("Leaderboard server on 127.0.0.1:" + server.Port);
		Thread.Sleep(Timeout.Infinite);
	}

	public void Start(int port) {
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		new Thread(() => {
			try {
				while(true) {
					TcpClient client = listener.AcceptTcpClient();
					ThreadPool.QueueUserWorkItem(_ => Serve(client));
				}
			}
			catch(SocketException) {
				// Stopped.
			}
		}) { IsBackground = true }.Start();
	}

	public void Stop() {
		listener.Stop();
	}

	// One request a connection, in origin form (/Games/CCL/...) or proxy form (http://host/Games/CCL/...).
	void Serve(TcpClient client) {
		using(client) {
			NetworkStream stream = client.GetStream();
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = reader.ReadLine().Split(' ');
			int length = 0;
			for(string header = reader.ReadLine(); !string.IsNullOrEmpty(header); header = reader.ReadLine()) {
				if(header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) {
					length = int.Parse(header.Substring(15).Trim());
				}
			}
			char[] body = new char[length];
			reader.ReadBlock(body, 0, length);
			string answer;
			lock(players) {
				answer = Answer(request[1].Split('?')[0], HttpUtility.ParseQueryString(new string(body)));
			}
			byte[] content = Encoding.UTF8.GetBytes(answer ?? "Not Found");
			string head = "HTTP/1.1 " + (answer == null ? "404 Not Found" : "200 OK") + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " +
				content.Length + "\r\nConnection: close\r\n\r\n";
			stream.Write(Encoding.ASCII.GetBytes(head));
			stream.Write(content);
		}
	}

	string Answer(string path, NameValueCollection form) {
		if(path.EndsWith("/SaveData.php")) {
			return SaveData(form);
		}
		if(path.EndsWith("/LeaderBoard.php")) {
			return LeaderBoard(form["email"]);
		}
		if(path.EndsWith("/CCLFatcs.php")) {
			return string.Concat(File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "tips.txt")).Where(tip => tip.Trim() != string.Empty).Select(tip => tip + "#"));
		}
		return null;
	}

	// 1 refuses a new registration (flagval 0) whose email is held under another name; 2 stores the player.
	string SaveData(NameValueCollection form) {
		Player player = players.Find(p => p.Email == form["email"]);
		if(player != null && form["flagval"] == "0" && player.Name != form["name"]) {
			return "1";
		}
		if(player == null) {
			player = new Player { Email = form["email"] };
			players.Add(player);
		}
		player.Name = form["name"];
		player.MatchDetails = form["matchdetails"];
		player.Points = int.Parse(form["score"]);
		return "2";
	}

	// The 15 best by points, padded with empty rows, then the asking player's own row; each ends with #.
	string LeaderBoard(string email) {
		List<Player> ranked = players.OrderByDescending(p => p.Points).ToList();
		StringBuilder rows = new StringBuilder();
		for(int i = 0; i < 15; i++) {
			rows.Append(i < ranked.Count ? Row(ranked, ranked[i]) : EmptyRow).Append('#');
		}
		Player me = ranked.Find(p => p.Email == email);
		return rows.Append(me == null ? EmptyRow : Row(ranked, me)).Append('#').ToString();
	}

	// rank|name|matches|won|lost|tied|nr|sixes|fours|points; a player yet to play a match counts noughts.
	static string Row(List<Player> ranked, Player player) {
		string details = (player.MatchDetails ?? string.Empty).Split('|').Length == 7 ? player.MatchDetails : "0|0|0|0|0|0|0";
		return (ranked.IndexOf(player) + 1) + "|" + player.Name + "|" + details + "|" + player.Points;
	}
}
