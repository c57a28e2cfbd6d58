// Stand-in for the game's web server: the two routes that timebank calls, answered in process.
using System.Collections.Generic;
using System.Text.Json;

public class GameServer
{
	/// <summary>
	/// The server's current game version; empty unless set.
	/// </summary>
	public string version = "";

	/// <summary>
	/// The last score posted with each server token.
	/// </summary>
	public readonly Dictionary<string, string> scores = new Dictionary<string, string>();

	readonly List<string> users = new List<string>();

	internal (long code, Dictionary<string, string> headers, string body) Handle(string path, Dictionary<string, string> headers, Dictionary<string, string> form)
	{
		headers.TryGetValue("authorization", out string authorization);
		switch (path)
		{
			case "/api/v2/users/auth/facebook":
				if (!users.Contains(authorization))
				{
					users.Add(authorization);
				}
				string id = "user" + users.IndexOf(authorization);
				string body = JsonSerializer.Serialize(new { _id = id, nickname = Facebook.Unity.FB.firstName, token = "server-" + id });
				return (200, new Dictionary<string, string>(), body);
			case "/api/v2/plays":
				scores[authorization] = form["score"];
				var answer = new Dictionary<string, string> { ["version"] = version };
				return (form["version"] == version ? 200 : 304, answer, "");
			default:
				return (404, new Dictionary<string, string>(), "");
		}
	}
}
