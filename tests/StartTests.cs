using UnityEngine;
using Xunit;

// Start: the splash waits one second, then loads the main menu; the persistent objects survive.
public class StartTests : GameTest
{
	[Fact]
	public void SplashLoadsMainMenuAfterOneSecondKeepingPersistentObjects ()
	{
		GameScenes.RegisterAll ();
		Engine.LoadScene ("Splash");
		Engine.Run (0.9f);
		Assert.Equal ("Splash", Engine.LoadedScene);
		Engine.Run (0.2f);
		Assert.Equal ("MainMenu", Engine.LoadedScene);
		Assert.Null (GameObject.Find ("Splash"));
		foreach (string name in new[] { "GameState", "FuelManager", "FuelServiceManager", "BGMusic", "InAppHandler" })
			Assert.NotNull (GameObject.Find (name));
		Assert.True (GameObject.Find ("BGMusic").audio.isPlaying);
		Assert.NotNull (GameObject.Find ("MainMenu").GetComponent<MainMenuScript> ());
		AssertNoExceptions ();
	}
}
