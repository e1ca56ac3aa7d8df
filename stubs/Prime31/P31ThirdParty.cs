// Stands in for Prime31's namespace P31.ThirdParty, which the game imports (MainMenuScript) without using a type.
namespace P31.ThirdParty
{
	internal class ThirdPartyNamespace
	{
	}
}
