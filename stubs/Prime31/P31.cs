// Stands in for Prime31's namespace P31, which the game imports (MainMenuScript) without using a type.
namespace P31
{
	internal class P31Namespace
	{
	}
}
