// Stands in for the callback delegates of the game's Facebook wrapper (namespace Facebook): success
// without and with a value (the failure callback is Callback<string> with the reason).
namespace Facebook
{
	public delegate void Callback ();

	public delegate void Callback<T> (T value);
}
