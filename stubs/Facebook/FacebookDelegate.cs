// Stands in for the Facebook SDK's delegates and HTTP method of namespace Facebook.
namespace Facebook
{
	public delegate void FacebookDelegate (FBResult result);

	public delegate void InitDelegate ();

	public enum HttpMethod { GET, POST, DELETE }
}
