// Stands in for the Google Play Games plugin's local user: the player on this machine, signed in on asking.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }

		public string userName
		{
			get { return "Player"; }
		}

		public string id
		{
			get { return "player"; }
		}

		public void Authenticate (Action<bool> callback)
		{
			authenticated = true;
			callback(true);
		}
	}
}
