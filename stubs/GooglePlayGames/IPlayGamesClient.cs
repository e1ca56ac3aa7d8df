// Stands in for the Google Play Games plugin's BasicApi.IPlayGamesClient (the platform client the
// plugin's factory in src/GooglePlayGames returns); nothing is called on it.
namespace GooglePlayGames.BasicApi
{
	public interface IPlayGamesClient
	{
	}
}
