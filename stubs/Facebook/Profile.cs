// Stands in for the Facebook wrapper's Profile (namespace Facebook): a friend of the player.
namespace Facebook
{
	public class Profile
	{
		public string Id;
		public string FirstName;
		public string ImageUrl;
	}
}
