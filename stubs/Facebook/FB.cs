// Stands in for the Facebook SDK for Unity (6.x, class FB) and the Facebook service behind it, kept
// here in memory. Log-in makes a local player (id "me", name "Player") the user. The graph API answers
// from what the game itself sent:
//   POST "/me/<edge>" with formData keeps the form (answer {"id":"<n>"}); "/me/scores" keeps formData["score"];
//   GET  "/me"                        {"id":"me","name":"Player","first_name":"Player"}
//   GET  "/me/scores", "/<app>/scores"  {"data":[{"user":{"id":"me","name":"Player"},"score":<last posted>}]},
//                                     then a row {"user":{"id":<id>,"name":<id>},"score":..} per FriendScores entry
//   GET  "/me/friends"                {"data":[{"id":<id>,"name":<id>,"first_name":<id>}]} the ids invited by AppRequest
//   GET  "/<id>/picture"              an empty Text and a blank Texture (query width/height, else 50)
//   GET  "/me/<edge>"                 {"data":[<each form posted to it>]}
// Any other query, or any query before log-in, answers Error. Callbacks run at once.
using System;
using System.Collections.Generic;
using System.Text.Json;
using Facebook;
using UnityEngine;

public class FB
{
	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; }
	// What the game sent: forms posted per edge of "/me", ids invited, app requests made.
	public static Dictionary<string, List<Dictionary<string, string>>> Posts = new Dictionary<string, List<Dictionary<string, string>>>();
	public static List<string> Invited = new List<string>();
	public static List<string> Requests = new List<string>();
	// Friends who play the game too, with their scores (id -> score): the host or a test fills it.
	public static Dictionary<string, int> FriendScores = new Dictionary<string, int>();

	// For the host and tests: forget the log-in and everything the game sent.
	public static void Reset ()
	{
		IsInitialized = IsLoggedIn = false;
		UserId = null;
		Posts.Clear();
		Invited.Clear();
		Requests.Clear();
		FriendScores.Clear();
	}

	public static void Init (InitDelegate onInitComplete)
	{
		IsInitialized = true;
		onInitComplete();
	}

	public static void Login (string scope, FacebookDelegate callback)
	{
		Debug.Log("FB.Login: " + scope);
		IsLoggedIn = true;
		UserId = "me";
		callback(new FBResult("{\"is_logged_in\":true,\"user_id\":\"me\",\"access_token\":\"local\"}"));
	}

	public static void API (string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
	{
		Debug.Log("FB.API: " + method + " " + query);
		FBResult result = Answer(query, method, formData);
		if (callback != null) callback(result);
	}

	static FBResult Answer (string query, HttpMethod method, Dictionary<string, string> formData)
	{
		if (!IsLoggedIn) return new FBResult("", "Not logged in");
		string[] parts = query.Split('?');
		string[] path = parts[0].Trim('/').Split('/');
		string edge = path.Length > 1 ? path[1] : "";
		if (method == HttpMethod.POST && path[0] == "me" && edge != "") {
			if (!Posts.ContainsKey(edge)) Posts[edge] = new List<Dictionary<string, string>>();
			Posts[edge].Add(new Dictionary<string, string>(formData ?? new Dictionary<string, string>()));
			return new FBResult(JsonSerializer.Serialize(new { id = Posts[edge].Count.ToString() }));
		}
		if (method != HttpMethod.GET) return new FBResult("", "Unsupported request");
		var player = new Dictionary<string, string> { { "id", "me" }, { "name", "Player" } };
		if (parts[0].Trim('/') == "me") return new FBResult(JsonSerializer.Serialize(new { id = "me", name = "Player", first_name = "Player" }));
		if (edge == "scores") {
			var data = new List<object>();
			List<Dictionary<string, string>> posted;
			if (Posts.TryGetValue("scores", out posted) && posted.Count > 0) {
				data.Add(new { user = player, score = int.Parse(posted[posted.Count - 1]["score"]) });
			}
			foreach (KeyValuePair<string, int> friend in FriendScores) {
				data.Add(new { user = new Dictionary<string, string> { { "id", friend.Key }, { "name", friend.Key } }, score = friend.Value });
			}
			return new FBResult(JsonSerializer.Serialize(new { data = data }));
		}
		if (edge == "picture") {
			Dictionary<string, string> args = new Dictionary<string, string>();
			foreach (string pair in (parts.Length > 1 ? parts[1] : "").Split('&')) {
				string[] kv = pair.Split('=');
				if (kv.Length == 2) args[kv[0]] = kv[1];
			}
			FBResult picture = new FBResult("");
			picture.Texture = new Texture2D(args.ContainsKey("width") ? int.Parse(args["width"]) : 50, args.ContainsKey("height") ? int.Parse(args["height"]) : 50);
			return picture;
		}
		if (path[0] != "me") return new FBResult("", "Unknown path " + query);
		if (edge == "friends") {
			return new FBResult(JsonSerializer.Serialize(new { data = Invited.ConvertAll(id => new { id = id, name = id, first_name = id }) }));
		}
		return new FBResult(JsonSerializer.Serialize(new { data = Posts.ContainsKey(edge) ? Posts[edge] : new List<Dictionary<string, string>>() }));
	}

	// The request dialog has no one to pick here: with "to" null it invites nobody.
	public static void AppRequest (string message, OGActionType actionType, string objectId, string[] to, string data, string title, FacebookDelegate callback)
	{
		Debug.Log("FB.AppRequest: " + title + ": " + message);
		Requests.Add(message);
		string[] ids = to ?? new string[0];
		foreach (string id in ids) {
			if (!Invited.Contains(id)) Invited.Add(id);
		}
		if (callback != null) callback(new FBResult(JsonSerializer.Serialize(new { request = Requests.Count.ToString(), to = ids })));
	}
}
