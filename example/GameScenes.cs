// The host's part of the start: builds in code the GameObjects that the "Splash" and "MainMenu"
// scenes' scripts look up by name or tag, with the inspector fields those scripts use, as the scene
// files would (no art), and registers both scenes with the engine stand-in.
using UnityEngine;

public static class GameScenes
{
	/// <summary>
	/// Each builder is handed to Engine.RegisterScene under the scene's name; the main menu's name
	/// comes from Constant.SceneNames.MainMenu, the same constant the scripts pass to
	/// Application.LoadLevel, so a rename there keeps both sides in step.
	/// </summary>
	public static void RegisterAll ()
	{
		Engine.RegisterScene ("Splash", BuildSplash);
		Engine.RegisterScene (Constant.SceneNames.MainMenu, BuildMainMenu);
	}

	/// <summary>Splash: the splash script and the objects that persist for the whole game.</summary>
	public static void BuildSplash ()
	{
		new GameObject ("Splash").AddComponent<SplashScript> ();
		// Tagged gives the object the same string as name and tag, so a script can find it either
		// way.
		Tagged ("GameState").AddComponent<GameState> ();
		new GameObject ("FuelManager").AddComponent<FuelManager> ();
		Tagged ("FuelServiceManager").AddComponent<FuelPushServiceHandler> ();
		Tagged ("UpsightManager").AddComponent<UpsightAdmanager> ();
		// The AudioSource goes on before BGAudio; Constant.handleSound finds this object by the
		// name "BGMusic" and reads bgAudio.audio.isPlaying.
		GameObject music = new GameObject ("BGMusic");
		music.AddComponent<AudioSource> ();
		music.AddComponent<BGAudio> ();
		new GameObject ("InAppHandler").AddComponent<InAppHandler> ();
	}

	/// <summary>Main menu: menu script and its panels, leaderboard and friends lists, achievements, top bar.</summary>
	public static void BuildMainMenu ()
	{
		GameObject menu = new GameObject ("MainMenu");
		MainMenuScript script = menu.AddComponent<MainMenuScript> ();
		menu.AddComponent<RewardHandler> ().congratulationPanel = Inactive ("CongratulationPanel");
		new GameObject ("AchievementController").AddComponent<AchievementController> ();
		// Panels are made inactive so they start hidden; GameObject.Find does not return them, and
		// Program.Print skips them and everything under them.
		script.TutorialPanel = Inactive ("TutorialPanel");
		script.RateUsPanel = Inactive ("RateUsPanel");
		// RateUs sits on an inactive panel, so Unity does not run its Awake or Start until the
		// panel is activated.
		script.RateUsPanel.AddComponent<RateUs> ();
		script.btnLeaderboard = new GameObject ("btnLeaderboard");
		script.btnLeaderboard.AddComponent<BoxCollider> ();

		// The scroll area and noItemsMessage are made as children of the inactive board, so they
		// show or hide with it.
		GameObject board = Inactive ("LeaderBoard");
		script.leadboardHandlerScript = board.AddComponent<LeaderBoardHandler> ();
		script.leadboardHandlerScript.autoScrollableArea = ScrollArea (board);
		script.leadboardHandlerScript.noItemsMessage = Child ("noItemsMessage", board);
		// The row is a template handed to the handler as prefabForLeaderBoard; its labels are
		// TextMesh children named as the handler's fields.
		GameObject row = Engine.Prefab ("LeaderBoardRow");
		row.AddComponent<tk2dUILayout> ();
		LeaderBoardUIHandler rowScript = row.AddComponent<LeaderBoardUIHandler> ();
		// rowScript.name is assigned a TextMesh here, so it is the script's own label field, not
		// the string name every Unity object has.
		rowScript.name = Label ("name", row);
		rowScript.scores = Label ("scores", row);
		rowScript.levelNum = Label ("levelNum", row);
		rowScript.FriendPic = Child ("FriendPic", row);
		rowScript.FriendPic.AddComponent<Renderer> ();
		script.leadboardHandlerScript.prefabForLeaderBoard = rowScript;

		GameObject friends = Inactive ("FriendsList");
		script.fbHandlerScript = friends.AddComponent<FriendsInvitationHandler> ();
		script.fbHandlerScript.autoScrollableArea = ScrollArea (friends);
		script.fbHandlerScript.noItemsMessage = Child ("noItemsMessage", friends);
		GameObject friendRow = Engine.Prefab ("FriendRow");
		friendRow.AddComponent<tk2dUILayout> ();
		InviteAbleFriend friendScript = friendRow.AddComponent<InviteAbleFriend> ();
		friendScript.name = Label ("name", friendRow);
		friendScript.FriendPic = Child ("FriendPic", friendRow);
		friendScript.FriendPic.AddComponent<SpriteRenderer> ();
		script.fbHandlerScript.prefabForFriends = friendScript;

		GameObject topBar = new GameObject ("TopBar");
		TopBarScript bar = topBar.AddComponent<TopBarScript> ();
		bar.fuelBar = Child ("fuelBar", topBar);
		// fuelInnerBar is parented to fuelBar, not to topBar, so it sits two levels down under
		// TopBar.
		bar.fuelInnerBar = Child ("fuelInnerBar", bar.fuelBar);
		bar.cashValue = Label ("cashValue", topBar);
		bar.goldValue = Label ("goldValue", topBar);
		bar.energrTimer = Label ("energrTimer", topBar);
	}

	static GameObject Tagged (string name)
	{
		GameObject go = new GameObject (name);
		go.tag = name;
		return go;
	}

	/// <summary>
	/// SetActive(false) comes right after creation, before any script is added, so nothing on it
	/// runs until it is activated.
	/// </summary>
	static GameObject Inactive (string name)
	{
		GameObject go = new GameObject (name);
		go.SetActive (false);
		return go;
	}

	static GameObject Child (string name, GameObject parent)
	{
		GameObject go = new GameObject (name);
		// The link is made through transform.parent, which is what Program.Print walks when it
		// lists children.
		go.transform.parent = parent.transform;
		return go;
	}

	static TextMesh Label (string name, GameObject parent)
	{
		// Returns the TextMesh, not the object, because the scripts' fields hold the label
		// component.
		return Child (name, parent).AddComponent<TextMesh> ();
	}

	static tk2dUIScrollableArea ScrollArea (GameObject parent)
	{
		tk2dUIScrollableArea area = Child ("ScrollableArea", parent).AddComponent<tk2dUIScrollableArea> ();
		// Content is parented to the area's own object, so the tree is parent, then
		// ScrollableArea, then Content holding the layout container.
		area.ContentLayoutContainer = Child ("Content", area.gameObject).AddComponent<tk2dUILayoutContainer> ();
		return area;
	}
}
