// Stand-in for the Unity engine (UnityEngine.SocialPlatforms): the interfaces a social platform implements.
using System;

namespace UnityEngine.SocialPlatforms
{
	/// <summary>
	/// Unity's ISocialPlatform declares more members, such as Authenticate and the score calls.
	/// </summary>
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress (string id, double progress, Action<bool> callback);
		void LoadAchievements (Action<IAchievement[]> callback);
		void ShowAchievementsUI ();
	}

	public interface ILocalUser
	{
		void Authenticate (Action<bool> callback);
		bool authenticated { get; }
		string userName { get; }
		string id { get; }
	}

	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
		bool completed { get; }
	}
}
