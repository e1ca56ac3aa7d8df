// Stands in for the Google Play Games plugin's PlayGamesPlatform (sign-in and achievements service),
// the Social platform once activated: a local player signs in at once; achievements reported are kept
// (completed at 100 percent or more) and come back from LoadAchievements; the achievements UI is a log line.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static bool DebugLogEnabled;

		PlayGamesLocalUser user = new PlayGamesLocalUser();
		List<PlayGamesAchievement> achievements = new List<PlayGamesAchievement>();

		// Makes the platform the active Social one; once active it stays the same (Engine.Reset clears it).
		public static PlayGamesPlatform Activate ()
		{
			if (!(Social.Active is PlayGamesPlatform)) {
				Social.Active = new PlayGamesPlatform();
			}
			return (PlayGamesPlatform)Social.Active;
		}

		public ILocalUser localUser
		{
			get { return user; }
		}

		public void ReportProgress (string id, double progress, Action<bool> callback)
		{
			PlayGamesAchievement achievement = achievements.Find(a => a.id == id);
			if (achievement == null) {
				achievement = new PlayGamesAchievement();
				achievement.id = id;
				achievements.Add(achievement);
			}
			achievement.percentCompleted = progress;
			if (DebugLogEnabled) Debug.Log("PlayGamesPlatform.ReportProgress " + id + " " + progress);
			callback(true);
		}

		public void LoadAchievements (Action<IAchievement[]> callback)
		{
			callback(achievements.ToArray());
		}

		public void ShowAchievementsUI ()
		{
			Debug.Log("PlayGamesPlatform.ShowAchievementsUI: " + achievements.Count + " achievements");
		}
	}
}
