// Stands in for the Facebook wrapper's LeaderboardEntry (namespace Facebook): one row of the score board.
using UnityEngine;

namespace Facebook
{
	public class LeaderboardEntry
	{
		public string Id;
		public string Name;
		public int Score;
		public Texture2D Picture;
	}
}
