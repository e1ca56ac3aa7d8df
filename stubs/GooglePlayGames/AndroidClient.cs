// Stands in for the Google Play Games plugin's Android.AndroidClient (the client on a device).
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.Android
{
	public class AndroidClient : IPlayGamesClient
	{
	}
}
