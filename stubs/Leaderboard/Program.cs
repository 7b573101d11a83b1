// Stand-in for the game's stats server, not the server: GET /stats.php keeps, in memory, each uid's
// best score and latest nick per app and map, and answers with every player, highest score first.
// There is no country lookup, so cn is empty.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

Dictionary<string, Dictionary<string, (int score, string nick)>> boards = new Dictionary<string, Dictionary<string, (int score, string nick)>>();
WebApplication server = WebApplication.Create(args);

server.MapGet("/stats.php", (string app, string map, string nick, int score, string uid) => {
	lock (boards) {
		string key = app + "/" + map;
		if (!boards.ContainsKey(key)) boards[key] = new Dictionary<string, (int score, string nick)>();
		Dictionary<string, (int score, string nick)> players = boards[key];
		players[uid] = (players.ContainsKey(uid) ? System.Math.Max(players[uid].score, score) : score, nick);
		XElement records = new XElement("records", players.OrderByDescending(player => player.Value.score).Select((player, i) =>
			new XElement("record", new XAttribute("or", i + 1), new XAttribute("cn", ""), new XAttribute("sc", player.Value.score),
				new XAttribute("ni", player.Value.nick), new XAttribute("my", (player.Key == uid).ToString()))));
		return Results.Content(records.ToString(), "text/xml");
	}
});

server.Run();
