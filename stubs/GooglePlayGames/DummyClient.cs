// Stands in for the Google Play Games plugin's BasicApi.DummyClient (the client used in the editor).
namespace GooglePlayGames.BasicApi
{
	public class DummyClient : IPlayGamesClient
	{
	}
}
