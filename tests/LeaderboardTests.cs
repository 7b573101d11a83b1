/*
 * Starts the leaderboard server in-process on a free loopback port and routes the game's HTTP
 * requests to it through a proxy. The first test seeds one score, then drives the game's buttons
 * to check ranks, nicknames, scores, record alpha and nickname changes. The second test checks the
 * status label when the proxy port has no listener.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stats server's stand-in runs on a loopback port; the proxy setting takes the game's requests there.
public class LeaderboardTests : GameTest {
	/// <summary>
	/// The static initializer starts the server once, before either test runs.
	/// </summary>
	static readonly string server = StartServer();

	static string StartServer() {
		string url = "http://127.0.0.1:" + FreePort();
		MethodInfo main = Assembly.Load("Leaderboard").EntryPoint;
		// The thread is a background thread so that the blocking server entry point does not keep
		// the test process alive.
		new Thread(() => main.Invoke(null, new object[] { new[] { "--urls", url, "--Logging:LogLevel:Default=Warning" } })) { IsBackground = true }.Start();
		return url;
	}

	static int FreePort() {
		// Port 0 lets the operating system pick a free port, which is released again for the
		// server to bind.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	[Fact]
	public void TheLeaderboardRanksThePlayersAndKeepsTheNickname() {
		HttpClient.DefaultProxy = new WebProxy(server);
		// Retries every 200 ms, up to 50 times (about 10 seconds), until the server accepts the
		// seeded score.
		for (int tries = 0; tries < 50 && new WWW("http://board.jaltelin.example/stats.php?app=spinner&map=1&os=android&nick=Bob&score=50&uid=bob").error != null; tries++) Thread.Sleep(200);
		Start("BestSpins=20");
		Run("press Canvas Buttons 1", "wait 1");
		Assert.Equal(new[] { "1", "2" }, Labels("Order"));
		Assert.Equal(new[] { "Bob", "Unknown (You)" }, Labels("Nick"));
		Assert.Equal(new[] { "50", "20" }, Labels("Score"));
		Assert.Equal(new[] { 1f, 0.4f }, Engine.All<Image>().Where(image => image.gameObject.name == "Record(Clone)").Select(image => image.color.a));

		Run("press LeaderboardUI Buttons 1", "type NameText Ann", "press LeaderboardUI Buttons 2");
		Assert.Equal("Ann", PlayerPrefs.GetString("Nickname", "Unknown"));
		Assert.Equal(new[] { "Bob", "Ann" }, Labels("Nick"));
		Run("press LeaderboardUI Buttons 1");
		// An empty name on confirm keeps the saved nickname.
		GameObject.Find("NameText").GetComponent<Text>().text = "";
		Run("press LeaderboardUI Buttons 2");
		Assert.Equal("Ann", PlayerPrefs.GetString("Nickname", "Unknown"));
		Assert.Null(GameObject.Find("SetName"));
	}

	[Fact]
	public void WithNoServerTheMenusLeaderboardButtonShowsAConnectionError() {
		// Nothing listens on this fresh port, so every request fails.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + FreePort());
		Start();
		Run("press Canvas Buttons 3", "press MenuUI Buttons 3", "wait 1");
		Assert.Equal("Connection error...", Label("StatusLabel"));
	}
}
