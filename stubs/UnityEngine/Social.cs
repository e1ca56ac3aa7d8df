// Stand-in for the Unity engine (UnityEngine): Social, which forwards to the active platform
// (PlayGamesPlatform.Activate sets it). Without one, calls are logged and answer false or empty.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform active;
		public static ISocialPlatform Active {
			get { return active ?? (active = new NoPlatform ()); }
			set { active = value; }
		}
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress (string achievementID, double progress, Action<bool> callback) { Active.ReportProgress (achievementID, progress, callback); }
		public static void LoadAchievements (Action<IAchievement[]> callback) { Active.LoadAchievements (callback); }
		public static void ShowAchievementsUI () { Active.ShowAchievementsUI (); }

		class NoPlatform : ISocialPlatform, ILocalUser
		{
			public ILocalUser localUser { get { return this; } }
			public void ReportProgress (string id, double progress, Action<bool> callback) { Debug.Log ("Social: ReportProgress " + id + " " + progress + " (no platform)"); if (callback != null) callback (false); }
			public void LoadAchievements (Action<IAchievement[]> callback) { Debug.Log ("Social: LoadAchievements (no platform)"); if (callback != null) callback (new IAchievement[0]); }
			public void ShowAchievementsUI () { Debug.Log ("Social: ShowAchievementsUI (no platform)"); }
			/// <summary>
			/// Authentication always fails here; Unity's default local platform, used when none has
			/// been activated, reports success instead.
			/// </summary>
			public void Authenticate (Action<bool> callback) { Debug.Log ("Social: Authenticate (no platform)"); if (callback != null) callback (false); }
			public bool authenticated { get { return false; } }
			public string userName { get { return ""; } }
			public string id { get { return ""; } }
		}
	}
}
