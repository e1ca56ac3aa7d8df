/*
 * The game's Facebook wrapper over the SDK's FB class, made on first use and kept for the whole
 * run. Every request answers through a success callback or a failure callback with the reason.
 * The score leaderboard last loaded is saved as its JSON text (PreferenceManager.setLeaderBoardInfo),
 * so getFriendsDatafromPrefernces can show it again at the next start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook;

public class FacebookManager {

	private static FacebookManager instance;

	public static FacebookManager Instance {
		get {
			// Made on the first read of Instance; every later read returns the same object.
			if (instance == null) {
				instance = new FacebookManager();
			}
			return instance;
		}
	}

	public bool LoggedIn {
		// Read straight from the SDK on each call, with no cached copy.
		get { return FB.IsLoggedIn; }
	}

	public void Login(string permissions, Callback onSuccess, Callback<string> onFailure)
	{
		// Before the SDK is ready, Init is called with a callback that retries Login with the same
		// arguments once initialization finishes.
		if (!FB.IsInitialized) {
			FB.Init(() => Login(permissions, onSuccess, onFailure));
			return;
		}
		FB.Login(permissions, result => {
			// Success is judged by the SDK's login state after the call, not by whether
			// result.Error is set.
			if (FB.IsLoggedIn) {
				onSuccess();
			} else {
				onFailure(result.Error);
			}
		});
	}

	public void RequestFriends(Callback<List<Profile>> onSuccess, Callback<string> onFailure)
	{
		// Each friend becomes a Profile with id and first name; picture is asked for so its URL
		// can be read below.
		FB.API("/me/friends?fields=id,first_name,picture", HttpMethod.GET, result => {
			if (result.Error != null) {
				onFailure(result.Error);
				return;
			}
			List<Profile> friends = new List<Profile>();
			foreach (IDictionary friend in getData(result.Text)) {
				Profile profile = new Profile();
				profile.Id = (string)friend["id"];
				profile.FirstName = (string)friend["first_name"];
				// The picture is optional; when present its URL sits two levels down, as
				// picture.data.url.
				if (friend.Contains("picture")) {
					profile.ImageUrl = (string)((IDictionary)((IDictionary)friend["picture"])["data"])["url"];
				}
				friends.Add(profile);
			}
			onSuccess(friends);
		});
	}

	public void RequestScores(Callback<List<LeaderboardEntry>> onSuccess, Callback<string> onFailure)
	{
		FB.API("/app/scores?fields=score,user", HttpMethod.GET, result => {
			if (result.Error != null) {
				onFailure(result.Error);
				return;
			}
			// The raw JSON is saved before parsing, so getFriendsDatafromPrefernces later parses
			// exactly the text this request returned.
			PreferenceManager.setLeaderBoardInfo(result.Text);
			onSuccess(getLeaderboard(result.Text));
		});
	}

	public List<LeaderboardEntry> getFriendsDatafromPrefernces()
	{
		// If nothing has been saved yet the stored text is empty and getLeaderboard returns an
		// empty list.
		return getLeaderboard(PreferenceManager.getLeaderboardInfo());
	}

	public void PostScore(int score, Callback onSuccess, Callback<string> onFailure)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		form["score"] = score.ToString();
		post("/me/scores", form, onSuccess, onFailure);
	}

	public void PostLevel(int level, Callback onSuccess, Callback<string> onFailure)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		form["level"] = level.ToString();
		// the level is kept under the player's levels
		post("/me/levels", form, onSuccess, onFailure);
	}

	public void RequestPicture(string userId, int width, int height, bool square, Callback<Texture2D> onSuccess, Callback<string> onFailure)
	{
		// E.g. userId "123", 100 by 100, square true gives
		// "/123/picture?width=100&height=100&type=square".
		string query = "/" + userId + "/picture?width=" + width + "&height=" + height;
		if (square) {
			query += "&type=square";
		}
		FB.API(query, HttpMethod.GET, result => {
			if (result.Error != null) {
				onFailure(result.Error);
			} else {
				onSuccess(result.Texture);
			}
		});
	}

	public void SendInvitations(string message, string title)
	{
		// No recipients or filters are passed, and no callback reaches the caller: the result is
		// only written to the log.
		FB.AppRequest(message, null, null, null, string.Empty, title, result => {
			Debug.Log("SendInvitations " + (result.Error ?? result.Text));
		});
	}

	private void post(string query, Dictionary<string, string> form, Callback onSuccess, Callback<string> onFailure)
	{
		// The form goes as the last argument of FB.API; the success callback carries no data, only
		// the fact that the post went through.
		FB.API(query, HttpMethod.POST, result => {
			if (result.Error != null) {
				onFailure(result.Error);
			} else {
				onSuccess();
			}
		}, form);
	}

	// the "data" list of a graph answer: {"data":[{...},...]}
	private static List<object> getData(string json)
	{
		return (List<object>)((IDictionary)MiniJSON_InAPP.jsonDecode(json))["data"];
	}

	// rows of a scores answer: {"data":[{"user":{"id":..,"name":..},"score":..},...]}
	private static List<LeaderboardEntry> getLeaderboard(string json)
	{
		List<LeaderboardEntry> entries = new List<LeaderboardEntry>();
		// An empty text is returned as an empty list before parsing, since JsonDocument.Parse does
		// not accept empty input.
		if (json.Equals(string.Empty)) {
			return entries;
		}
		foreach (IDictionary row in getData(json)) {
			IDictionary user = (IDictionary)row["user"];
			LeaderboardEntry entry = new LeaderboardEntry();
			entry.Id = (string)user["id"];
			entry.Name = (string)user["name"];
			// MiniJSON_InAPP decodes every number as a double, so the boxed value is unboxed as
			// double and then cast; 1500 comes back as 1500.0 and becomes 1500.
			entry.Score = (int)(double)row["score"];
			entries.Add(entry);
		}
		return entries;
	}
}
