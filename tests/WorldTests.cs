/*
 * Tests gameplay objects (enemies, civilians, a boss, the lift, missiles and breakables),
 * tutorials, the social leaderboard and invites, achievements, the object pool, touch handlers and
 * utility maths. Each test assembles only the objects the scripts look up and then steps the
 * engine. WorldTest provides Level, a level root with a disabled HUD whose fields are filled by
 * reflection through Set. It also provides factories for enemies and bullets, Hit, which delivers
 * a collision message directly, and MainMenu, which starts the game from the splash. The level,
 * panel and zombie count fields are filled only by Level, so a test must call it before reading
 * them.
 */
using System;
using System.Reflection;
using Facebook;
using UnityEngine;
using Xunit;

// The shooter level's objects, tutorials, social, achievements and the helpers they rest on.
public abstract class WorldTest : GameTest
{
	/// <summary>
	/// Instance fields, assigned by Level and read by the level tests' assertions.
	/// </summary>
	protected GameplayScript level;
	protected GameObject failPanel, completePanel;
	protected TextMesh zombies;

	// A shooter level's root and the HUD parts its objects reach (panels, zombie count, the buttons
	// they switch off). HUDScript's own start-up (guns, music, ads) is the HUD tests' part: it stays off,
	// with what its Start would find put in place.
	protected void Level ()
	{
		// The HUD is found by the HUD tag, and the fields set through Set are the ones the level's
		// objects reach through it.
		HUDScript hud = Obj ("HUD", "HUD").AddComponent<HUDScript> ();
		hud.enabled = false;
		hud.buttonsCollider = hud.gameObject.AddComponent<BoxCollider> ();
		Obj ("btnFire").AddComponent<BoxCollider> ();
		GameObject gun = Obj ("SelectedGun");
		gun.AddComponent<BoxCollider> ();
		// Set is used because these HUD fields need not be public.
		Set (hud, "SelectedGun", gun);
		Set (hud, "cnJoystickCam", Obj ("CNJoystickMovement"));
		Set (hud, "cnJoystickAim", Obj ("CNJoystickMovementAim"));
		Set (hud, "txtZombieCount", zombies = Text ("txtZombieCount"));
		Set (hud, "LevelFailPanel", failPanel = Obj ("LevelFailPanel"));
		Set (hud, "LevelCompletePanel", completePanel = Obj ("LevelCompletePanel"));
		failPanel.SetActive (false);
		completePanel.SetActive (false);
		// Assigning hud straight away gives the level its HUD without a lookup.
		level = Obj ("GameRoot", "GameRoot").AddComponent<GameplayScript> ();
		level.hud = hud;
	}

	// An enemy with its (held) ragdoll of one limb.
	protected static Enemy Zombie (string name)
	{
		// Tagged enemy with 2D physics so that collisions and the count of living enemies include
		// it.
		GameObject go = Obj (name, "enemy");
		go.AddComponent<BoxCollider2D> ();
		go.AddComponent<Rigidbody2D> ();
		Enemy enemy = go.AddComponent<Enemy> ();
		enemy.ragDol = Obj ("ragDol", null, go);
		enemy.ragDol.SetActive (false);
		// The single limb stays kinematic while the ragdoll is held; tests check that it turns
		// non-kinematic once released.
		Obj ("limb", "enemy", enemy.ragDol).AddComponent<Rigidbody2D> ().isKinematic = true;
		return enemy;
	}

	protected static void Hit (GameObject target, GameObject by)
	{
		// Calls the collision handler directly instead of waiting for physics; the Collision2D
		// carries the striking object and a fixed vector.
		target.SendMessage ("OnCollisionEnter2D", new Collision2D (by, new Vector2 (1, 2)));
	}

	protected static GameObject Bullet ()
	{
		return Obj ("bullet", "Bullet");
	}

	protected static void Set (object o, string field, object value)
	{
		// Finds the field by name, public or not; a misspelt name gives a null field and the
		// SetValue call fails.
		o.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue (o, value);
	}

	// Splash, then the main menu, as the game starts.
	protected static MainMenuScript MainMenu ()
	{
		GameScenes.RegisterAll ();
		Engine.LoadScene ("Splash");
		// The splash switches to the main menu after one second, so 1.1 s is past that point.
		Engine.Run (1.1f);
		return GameObject.Find ("MainMenu").GetComponent<MainMenuScript> ();
	}
}

public class WorldObjectsTests : WorldTest
{
	[Fact]
	public void BulletOnCivilianFailsLevelButDeadEnemysLimbDoesNot ()
	{
		Level ();
		Civilian man = Obj ("civilian", "Hero").AddComponent<Civilian> ();
		CivilianBodyPart body = Obj ("body", null, man.gameObject).AddComponent<CivilianBodyPart> ();
		CivilianHead head = Obj ("head", null, man.gameObject).AddComponent<CivilianHead> ();
		body.civilian = head.civilian = man;
		head.gameObject.AddComponent<DistanceJoint2D> ();
		Enemy zombie = Zombie ("zombie");
		// A second living zombie keeps the level from completing, so the count of 1 after the
		// first kill stays visible.
		Zombie ("other");
		GameObject limb = zombie.ragDol.transform.GetChild (0).gameObject;
		limb.AddComponent<RagDollBodyPart> ().enemyObj = zombie;
		Engine.Step ();
		Hit (zombie.gameObject, Bullet ());
		// The dead zombie's limb strikes the civilian's body without killing him; only the bullet
		// to the head does.
		Hit (body.gameObject, limb);
		Assert.False (zombie.isAlive);
		Assert.Equal ("1", zombies.text);
		Assert.True (man.isAlive);
		Hit (head.gameObject, Bullet ());
		// The fail panel and the disabled head joint appear after a delay that 1.1 s covers.
		Engine.Run (1.1f);
		Assert.False (man.isAlive);
		Assert.False (head.GetComponent<DistanceJoint2D> ().enabled);
		Assert.True (failPanel.activeSelf);
		AssertNoExceptions ();
	}

	[Fact]
	public void BubbleShotLiftsEnemyInBalloonUntilABulletPopsIt ()
	{
		Level ();
		Enemy zombie = Zombie ("zombie");
		Zombie ("other");
		Rigidbody2D limb = zombie.ragDol.GetComponentsInChildren<Rigidbody2D> (true)[0];
		GameObject holder = Obj ("bubble");
		GameObject balloon = Obj ("baloonShot", null, holder);
		balloon.AddComponent<BoxCollider2D> ().enabled = false;
		balloon.AddComponent<Rigidbody2D> ();
		balloon.AddComponent<Ballon> ().force = 10;
		balloon.SetActive (false);
		GameObject shot = Obj ("shot", "BaloonShot");
		shot.AddComponent<BoxCollider2D> ();
		shot.AddComponent<Rigidbody2D> ();
		shot.AddComponent<SpriteRenderer> ();
		shot.AddComponent<BubbleShotBullet> ().baloonShot = balloon;
		Engine.Step ();
		// The shot hits the zombie; after 1.2 s the zombie is parented to the balloon, which rises
		// with the ragdoll held kinematic.
		Hit (shot, zombie.gameObject);
		Engine.Run (1.2f);
		Assert.Same (balloon.transform, zombie.transform.parent);
		Assert.False (zombie.isAlive);
		Assert.True (zombie.ragDol.activeSelf && limb.isKinematic);
		Assert.True (balloon.rigidbody2D.velocity.y > 0);
		Assert.Equal ("1", zombies.text);
		// Popping the balloon releases the zombie and its limb, destroys the holder, and leaves
		// the enemy count unchanged at 1.
		Hit (balloon, Bullet ());
		Engine.Step ();
		Assert.Null (zombie.transform.parent);
		Assert.False (limb.isKinematic);
		Assert.True (holder == null);
		Assert.Equal ("1", zombies.text);
		AssertNoExceptions ();
	}

	[Fact]
	public void BossThatWalksOutAliveFailsLevelButOneShotOnItsLastLegDoesNot ()
	{
		Level ();
		Zombie ("other");
		// A local factory for a boss with an enemy child and a dummy child; the walk-out
		// controller switches between the two.
		BossWalkingOutAnimController Boss (string name)
		{
			Enemy enemy = Zombie (name);
			BossWalkingOutAnimController legs = enemy.gameObject.AddComponent<BossWalkingOutAnimController> ();
			legs.enemy = Obj ("enemy", null, enemy.gameObject);
			legs.dummy = Obj ("dummy", null, enemy.gameObject);
			return legs;
		}
		// a boss shot on its last leg (5 s to 9 s) fails nothing
		GameObject shot = Boss ("shot").gameObject;
		// At 6 s the first boss is inside the 5 s to 9 s window, so this shot does not fail the
		// level.
		Engine.Run (6f);
		Hit (shot, Bullet ());
		// one that walks out alive fails the level
		BossWalkingOutAnimController walk = Boss ("boss");
		Enemy boss = walk.GetComponent<Enemy> ();
		// At 4 s the second boss shows its dummy; by 9.2 s it has reached (920, -95), and one more
		// second without being shot fails the level.
		Engine.Run (4f);
		Assert.True (walk.dummy.activeSelf && !walk.enemy.activeSelf);
		Engine.Run (5.2f);
		Assert.True (Vector3.Distance (new Vector3 (920, -95, 0), boss.transform.localPosition) < 0.01f);
		Assert.False (failPanel.activeSelf);
		Engine.Run (1f);
		Assert.True (failPanel.activeSelf);
		AssertNoExceptions ();
	}

	[Fact]
	public void LiftCompletesLiftLevelOnceNoEnemyIsLeft ()
	{
		Level ();
		level.hud.isLiftBasedLevel = true;
		Enemy zombie = Zombie ("zombie");
		GameObject hero = Obj ("hero", "Hero");
		hero.AddComponent<Rigidbody2D> ();
		hero.AddComponent<BoxCollider2D> ();
		// The aim controller is disabled so that it cannot move the hero while the lift carries
		// it.
		hero.AddComponent<JoystickAimInputController> ().enabled = false;
		GameObject lift = Obj ("lift");
		lift.AddComponent<BoxCollider2D> ();
		lift.AddComponent<tk2dSpriteAnimator> ();
		LiftTestScript ride = lift.AddComponent<LiftTestScript> ();
		ride.isLiftBasedLevel = true;
		ride.endPos = Obj ("top").transform;
		ride.endPos.localPosition = new Vector3 (0, 300, 0);
		ride.startPos = Obj ("bottom").transform;
		Engine.Step ();
		// stepped on while a zombie lives: the lift stays solid under the hero and waits
		Hit (lift, hero);
		Assert.True (lift.GetComponent<BoxCollider2D> ().enabled && hero.GetComponent<BoxCollider2D> ().enabled);
		// The only enemy is killed, which brings the count to 0, but the lift does not move until
		// it is stepped on again.
		Hit (zombie.gameObject, Bullet ());
		Engine.Run (1.2f);
		Assert.Equal ("0", zombies.text);
		Assert.False (completePanel.activeSelf);
		// The second step-on completes the level within 0.8 s, parents the hero to the lift,
		// switches off the fire button and records one kill.
		Hit (lift, hero);
		Engine.Run (0.8f);
		Assert.True (completePanel.activeSelf);
		Assert.False (level.hud.isLiftBasedLevel);
		Assert.True (Constant.PlayerOnLift);
		Assert.False (GameObject.Find ("btnFire").collider.enabled);
		Assert.Same (hero.transform, lift.transform.parent);
		Assert.Equal (1, PreferenceManager.totalKilledEnemies ());
		AssertNoExceptions ();
	}

	[Fact]
	public void HunterMissileTurnsToEnemyChasesItAndStopsWhenNoneIsLeft ()
	{
		GameObject target = Obj ("target", "enemy");
		// The target sits directly above the missile, so turning towards it gives 90 degrees
		// around z.
		target.transform.position = new Vector3 (0, 300, 0);
		GameObject missile = Obj ("missile"), signal = Obj ("signal");
		Set (missile.AddComponent<HunterMissileMovementScript> (), "SignalAnimator", signal.AddComponent<tk2dSpriteAnimator> ());
		Engine.Run (2f);
		Assert.Equal (90, missile.transform.eulerAngles.z, 1);
		Assert.InRange (missile.transform.position.y, 50, 300);
		Assert.False (signal.activeSelf);
		target.SetActive (false);
		// Two steps after the target is deactivated, with no enemy left, the missile turns itself
		// off.
		Engine.Step (2);
		Assert.False (missile.activeSelf);
		AssertNoExceptions ();
	}

	// A dummy airstrike missile blasts once it is within 4.6% of its distance at launch (the blast
	// hides the missile, then itself), and so again when the pool launches it once more.
	[Fact]
	public void DummyAirstrikeMissileBlastsNearItsTargetOnEveryLaunch ()
	{
		GameObject target = Obj ("target");
		Obj ("body", null, target);
		GameObject missile = Obj ("missile");
		missile.AddComponent<AudioSource> ();
		missile.AddComponent<Rigidbody2D> ();
		AirstrikeMissileScript strike = missile.AddComponent<AirstrikeMissileScript> ();
		strike.BlastAnim = Obj ("blast", null, missile).AddComponent<tk2dSpriteAnimator> ();
		strike.BlastAnim.Library.Add (new tk2dSpriteAnimationClip {
			frames = new[] { new tk2dSpriteAnimationFrame { eventInfo = "DisbleRenderOfParent" }, new tk2dSpriteAnimationFrame { eventInfo = "AnimationEnded" } }
		});
		strike.BlastAnim.gameObject.SetActive (false);
		// Each launch starts 500 units below a target at the origin; 4.6% of 500 is 23, so moving
		// to 20 units away sets off the blast.
		for (int launch = 0; launch < 2; launch++) {
			missile.SetActive (true);
			missile.transform.position = new Vector3 (0, -500, 0);
			strike.launchMissile (target, true);
			Engine.Step ();
			Assert.False (strike.BlastAnim.gameObject.activeSelf);
			missile.transform.position = new Vector3 (0, -20, 0);
			Engine.Step ();
			Assert.True (strike.BlastAnim.gameObject.activeSelf);
			// The clip's first event hides the missile and its last ends the blast, so 0.2 s
			// leaves both inactive and ready for the second launch.
			Engine.Run (0.2f);
			Assert.False (missile.activeSelf || strike.BlastAnim.gameObject.activeSelf);
		}
		AssertNoExceptions ();
	}

	[Fact]
	public void BulletBreaksMirrorAndBox ()
	{
		GameObject glass = Obj ("mirror", "GlassWall");
		glass.AddComponent<AudioSource> ();
		MirrorScript mirror = glass.AddComponent<MirrorScript> ();
		mirror.Glass = Obj ("Glass", null, glass);
		mirror.particles = Obj ("particles");
		mirror.particles.AddComponent<ParticleEmitter> ();
		mirror.particles.SetActive (false);
		GameObject box = Obj ("box", "GlassWall");
		box.AddComponent<AudioSource> ();
		box.AddComponent<BoxCollider> ();
		tk2dSpriteAnimator blast = Obj ("blast", null, box).AddComponent<tk2dSpriteAnimator> ();
		var clip = new tk2dSpriteAnimationClip { name = "blast", frames = new tk2dSpriteAnimationFrame[5] };
		for (int i = 0; i < 5; i++)
			clip.frames[i] = new tk2dSpriteAnimationFrame { eventInfo = i == 2 ? "DisbleRenderOfParent" : i == 4 ? "AnimationEnded" : "" };
		blast.Library.Add (clip);
		blast.gameObject.SetActive (false);
		box.AddComponent<WoodenBoxScript> ().BlastAnim = blast;
		Bullet prefab = Engine.Prefab ("bullet").AddComponent<Bullet> ();
		prefab.gameObject.tag = "Bullet";
		// Pooled so that the bullet is recycled and deactivated when it hits the box, instead of
		// being destroyed.
		prefab.CreatePool ();
		Bullet bullet = prefab.Spawn (Vector3.zero);
		Hit (glass, bullet.gameObject);
		Hit (bullet.gameObject, box);
		Assert.False (bullet.gameObject.activeSelf);
		// The box switches its collider off at once, then hides itself, and the blast is detached
		// from it before it ends.
		Assert.False (box.collider.enabled);
		Engine.Run (0.5f);
		Assert.False (mirror.Glass.activeSelf);
		Assert.True (mirror.particles.activeSelf && mirror.particles.particleEmitter.emitted > 0);
		Assert.False (box.activeSelf);
		Assert.Null (blast.transform.parent);
		Assert.False (blast.gameObject.activeSelf);
		// The mirror's particles stay on for some time after breaking and are off again by 2.5 s.
		Engine.Run (2f);
		Assert.False (mirror.particles.activeSelf);
		AssertNoExceptions ();
	}
}

public class WorldTutorialTests : WorldTest
{
	[Fact]
	public void TriggerShowsTutorialStepWithTypedText ()
	{
		TutorialHandler tutorial = Obj ("tutorial", "TutorialHandler").AddComponent<TutorialHandler> ();
		tutorial.level = 3;
		GameObject step1 = Obj ("step1", null, tutorial.gameObject);
		GameObject step2 = Obj ("step2", null, tutorial.gameObject);
		step2.SetActive (false);
		TextMesh hint = Text ("hint", step2);
		hint.text = "Shoot!";
		// The text types itself out over 1.2 s: one step shows "S", 0.3 s more shows "Sh", and the
		// full word is shown by 1.3 s.
		hint.gameObject.AddComponent<TutorialText> ().time = 1.2f;
		Obj ("trigger").AddComponent<TutorialTrigger> ().tutorialStep = 2;
		Engine.Step ();
		GameObject.Find ("trigger").SendMessage ("OnBecameVisible");
		Assert.True (step2.activeSelf && !step1.activeSelf);
		Engine.Step ();
		Assert.Equal ("S", hint.text);
		Engine.Run (0.3f);
		Assert.Equal ("Sh", hint.text);
		Engine.Run (1f);
		Assert.Equal ("Shoot!", hint.text);
		AssertNoExceptions ();
	}

	[Fact]
	public void LevelTutorialsPickTheirStepAndPlayedOnesStayHidden ()
	{
		Constant.CURRENT_LEVEL = 3;
		TutorialHandler tutorial = Obj ("tutorial", "TutorialHandler").AddComponent<TutorialHandler> ();
		tutorial.level = 3;
		GameObject step2 = Obj ("step2", null, tutorial.gameObject);
		GameObject step4 = Obj ("step4", null, tutorial.gameObject);
		GameObject late = Obj ("late");
		late.AddComponent<LevelsTutorialHandler> ();
		Engine.Step ();
		// The same trigger picks step 4 when no enemy is alive and step 2 when enemies remain,
		// while level 3 is current.
		Constant.AliveEnemyCount = 0;
		late.SendMessage ("OnBecameVisible");
		Assert.True (step4.activeSelf && !step2.activeSelf);
		Constant.AliveEnemyCount = 2;
		late.SendMessage ("OnBecameVisible");
		Assert.True (step2.activeSelf && !step4.activeSelf);

		// level 4's one step shows, then hides after its time
		Constant.CURRENT_LEVEL = 4;
		TutorialStep step1 = Obj ("step1", null, tutorial.gameObject).AddComponent<TutorialStep> ();
		step1.gameObject.SetActive (false);
		late.SendMessage ("OnBecameVisible");
		Assert.True (step1.gameObject.activeSelf);
		// The step hides itself again after its time, which 3.1 s passes.
		Engine.Run (3.1f);
		Assert.False (step1.gameObject.activeSelf);

		// a tutorial already played shows nothing
		PreferenceManager.setTutorialPlayed (5);
		TutorialHandler played = Obj ("played").AddComponent<TutorialHandler> ();
		played.level = 5;
		GameObject step = Obj ("step1", null, played.gameObject);
		Engine.Step ();
		Assert.False (step.activeSelf);
		played.moveNext (1);
		Assert.False (step.activeSelf);
		AssertNoExceptions ();
	}

	[Fact]
	public void CarStoreTutorialDoneIsSavedAndLeadsToNextStep ()
	{
		GameObject panel = Obj ("TutorialPanel");
		CarTutorialHandler tutorial = panel.AddComponent<CarTutorialHandler> ();
		tutorial.currentLevel = 7;
		// done is hidden at once, text appears after the 0.5 s wait, and 1 s later the panel
		// closes with the next step shown.
		tutorial.waitForSeconds = 0.5f;
		GameObject step1 = Obj ("step1", null, panel);
		tutorial.done = Obj ("done", null, step1);
		tutorial.text = Obj ("welldone");
		tutorial.nextStep = Obj ("next");
		tutorial.text.SetActive (false);
		tutorial.nextStep.SetActive (false);
		Engine.Step ();
		panel.SendMessage ("onDonePressed");
		Assert.True (PreferenceManager.getHasTutorialPlayed (7));
		Assert.False (tutorial.done.activeSelf);
		Engine.Run (0.6f);
		Assert.True (tutorial.text.activeSelf && !step1.activeSelf);
		Engine.Run (1f);
		Assert.True (tutorial.nextStep.activeSelf && !tutorial.text.activeSelf && !panel.activeSelf);

		// next visit: the played tutorial hides itself
		GameObject again = Obj ("TutorialPanel");
		again.AddComponent<CarTutorialHandler> ().currentLevel = 7;
		Engine.Step ();
		Assert.False (again.activeSelf);
		AssertNoExceptions ();
	}
}

public class WorldSocialTests : WorldTest
{
	[Fact]
	public void LeaderboardLogsInPostsScoreAndIsShownAgainAtNextStart ()
	{
		MainMenuScript menu = MainMenu ();
		// The score is set before pressing, so the login posts 1200, and the row added for the
		// player shows the same value.
		PreferenceManager.setPlayerScore (1200);
		menu.SendMessage ("onLeaderBoardPressed");
		Engine.Run (0.5f);
		Assert.True (FB.IsLoggedIn);
		Assert.Equal ("1200", FB.Posts["scores"][0]["score"]);
		LeaderBoardUIHandler row = menu.leadboardHandlerScript.GetComponentInChildren<LeaderBoardUIHandler> ();
		Assert.Equal ("Player", row.name.text);
		Assert.Equal ("1200", row.scores.text);
		Assert.True (menu.btnLeaderboard.collider.enabled);

		// next start, not logged in: the saved board is shown
		FB.Reset ();
		Engine.LoadScene (Constant.SceneNames.MainMenu);
		Engine.Run (0.5f);
		menu = GameObject.Find ("MainMenu").GetComponent<MainMenuScript> ();
		Assert.True (menu.leadboardHandlerScript.gameObject.activeSelf);
		row = menu.leadboardHandlerScript.GetComponentInChildren<LeaderBoardUIHandler> ();
		Assert.Equal ("1200", row.scores.text);
		AssertNoExceptions ();
	}

	[Fact]
	public void InvitedFriendOnLeaderboardRewardsCoinsOnce ()
	{
		MainMenuScript menu = MainMenu ();
		GameObject row = Engine.Prefab ("FriendRow");
		row.AddComponent<tk2dUILayout> ();
		InviteAbleFriend rowScript = row.AddComponent<InviteAbleFriend> ();
		rowScript.name = Text ("name", row);
		rowScript.FriendPic = Obj ("FriendPic", null, row);
		rowScript.FriendPic.AddComponent<SpriteRenderer> ();
		menu.fbHandlerScript.prefabForFriends = rowScript;
		GameObject congratulation = Obj ("CongratulationPanel");
		congratulation.SetActive (false);
		menu.GetComponent<RewardHandler> ().congratulationPanel = congratulation;
		FB.Invited.Add ("f1"); // a friend on the service (the stand-in lists the invited as friends)
		menu.SendMessage ("onFbFriendsButtonPressed");
		Engine.Run (0.5f);
		InviteAbleFriend friend = menu.fbHandlerScript.GetComponentInChildren<InviteAbleFriend> ();
		Assert.Equal ("f1", friend.name.text);
		// Cleared so that only the invite sent from the friend row is recorded next.
		FB.Invited.Clear ();
		friend.SendMessage ("InvitePressed");
		Assert.Single (FB.Requests);
		Assert.Equal (new[] { "f1" }, FB.Invited);
		int coins = PreferenceManager.GetGameCoins ();
		FB.FriendScores["f1"] = 300;
		// Both leaderboard openings find the invited friend with a score; coins rise by 500 only
		// once, and the congratulation panel shows only the first time.
		for (int i = 0; i < 2; i++) {
			menu.SendMessage ("onLeaderBoardPressed");
			Engine.Run (0.5f);
			Assert.Equal (coins + 500, PreferenceManager.GetGameCoins ());
			Assert.Equal (i == 0, congratulation.activeSelf);
			menu.SendMessage ("closeButtonAction");
		}
		// the invite on the friend's leaderboard row goes to that friend
		FB.Invited.Clear ();
		menu.leadboardHandlerScript.GetComponentInChildren<LeaderBoardUIHandler> ().SendMessage ("InvitePressed");
		Assert.Equal (new[] { "f1" }, FB.Invited);
		// shown again, not added twice: the friend's row alone (the player posted no score)
		Assert.Equal (1, menu.leadboardHandlerScript.autoScrollableArea.ContentLayoutContainer.ItemCount);
		AssertNoExceptions ();
	}
}

public class WorldAchievementTests : WorldTest
{
	[Fact]
	public void TopBarSignsInThenLevelKillsUnlockAndShowAchievements ()
	{
		MainMenu ();
		Obj ("AchievementController").AddComponent<AchievementController> ();
		Engine.Step ();
		GameObject topBar = GameObject.Find ("TopBar");
		topBar.SendMessage ("OnAchievemtsPressed");
		Assert.True (Social.localUser.authenticated);

		// Four earlier kills plus one in this level make five, which unlocks both the first kill
		// and five kills achievements in that order.
		PreferenceManager.setToTalKilledEnemies (4);
		Level ();
		Enemy zombie = Zombie ("zombie");
		Engine.Step ();
		Hit (zombie.gameObject, Bullet ());
		Engine.Step ();
		Assert.Equal (5, PreferenceManager.totalKilledEnemies ());
		string[] unlocked = null;
		// Each loaded achievement becomes its id if completed, or "?" otherwise.
		Social.LoadAchievements (a => unlocked = Array.ConvertAll (a, x => x.completed ? x.id : "?"));
		Assert.Equal (new[] { AchievementController.A_KILLEDFIRSTENERMY, AchievementController.A_KILLED5ENERMY }, unlocked);
		topBar.SendMessage ("OnAchievemtsPressed");
		Assert.Contains ("PlayGamesPlatform.ShowAchievementsUI: 2 achievements", Engine.Logs);
		AssertNoExceptions ();
	}
}

public class WorldHelperTests : WorldTest
{
	[Fact]
	public void PoolReusesRecycledInstancesAndDestroysStrangers ()
	{
		BoxCollider prefab = Engine.Prefab ("crate").AddComponent<BoxCollider> ();
		prefab.CreatePool ();
		BoxCollider first = prefab.Spawn (new Vector3 (1, 2, 0));
		Assert.True (first.gameObject.activeSelf);
		Assert.Equal (new Vector3 (1, 2, 0), first.transform.position);
		first.Recycle ();
		Assert.False (first.gameObject.activeSelf);
		// Count reports recycled instances waiting in the pool: one after Recycle and none after
		// the next Spawn reuses it.
		Assert.Equal (1, ObjectPool.Count (prefab));
		BoxCollider second = prefab.Spawn (new Vector3 (3, 4, 0));
		Assert.Same (first, second);
		Assert.True (second.gameObject.activeSelf);
		Assert.Equal (new Vector3 (3, 4, 0), second.transform.position);
		Assert.Equal (0, ObjectPool.Count (prefab));
		// With the pool empty, Spawn makes a new instance.
		Assert.NotSame (second, prefab.Spawn ());

		BoxCollider stranger = Obj ("stranger").AddComponent<BoxCollider> ();
		// This object never came from a pool, so recycling it destroys it, as the test sees after
		// the next step.
		stranger.Recycle ();
		Engine.Step ();
		Assert.True (stranger == null);
	}

	/// <summary>
	/// A minimal subclass that records the touch type given at the end of a touch.
	/// </summary>
	class TouchProbe : TouchHandler
	{
		public ScreenTouchType ended;
		protected override void OnTouchStart (Vector3 tapPositon, ScreenTouchType touchType) { }
		protected override void OnTouchMoved (Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType) { }
		protected override void OnTouchEnd (Vector3 tapPosition, float duration, ScreenTouchType touchType) { ended = touchType; }
	}

	class LeftTouchProbe : TouchHandlerLeft
	{
		public ScreenTouchType ended;
		protected override void OnTouchStart (Vector3 tapPositon, ScreenTouchType touchType) { }
		protected override void OnTouchMoved (Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType) { }
		protected override void OnTouchEnd (Vector3 tapPosition, float duration, ScreenTouchType touchType) { ended = touchType; }
	}

	// Both touch handlers end a long press as a long press; the left one finds the objects under a
	// tap through its camera (here over the world's origin).
	[Fact]
	public void TouchHandlersEndALongPressAsLongAndFindObjectsUnderATap ()
	{
		TouchProbe touch = Obj ("touch").AddComponent<TouchProbe> ();
		LeftTouchProbe left = Obj ("left").AddComponent<LeftTouchProbe> ();
		// The mouse is held at the same point for 120 frames, long enough for both handlers to
		// report a long press on release.
		for (int i = 0; i < 120; i++) {
			Engine.Mouse (true, new Vector3 (100, 100, 0));
			Engine.Step ();
		}
		Engine.Mouse (false, new Vector3 (100, 100, 0));
		Engine.Step ();
		Assert.Equal (TouchHandler.ScreenTouchType.TouchLong, touch.ended);
		Assert.Equal (TouchHandlerLeft.ScreenTouchType.TouchLong, left.ended);

		left.Cam = Obj ("camera").AddComponent<Camera> ();
		left.Cam.transform.position = new Vector3 (0, 0, -10);
		GameObject button = Obj ("button");
		button.AddComponent<BoxCollider> ().size = new Vector3 (100, 100, 1);
		// The 100-unit box at the origin sits under the tap through the camera placed at z -10.
		Assert.Equal (new[] { button }, left.GetTouchedGameObjs (new Vector3 (640, 360, 0)));
		AssertNoExceptions ();
	}

	[Fact]
	public void UtilMethodsAnglesTagsAndCounting ()
	{
		// The angle is atan2 of the first point minus the second: (5,0) - (5,3) = (0,-3) gives
		// -PI/2.
		Assert.Equal (Mathf.PI / 4, UtilMethods.getAngle (new Vector2 (1, 1), Vector2.zero), 4);
		Assert.Equal (Mathf.PI, UtilMethods.getAngle (new Vector2 (-1, 0), Vector2.zero), 4);
		Assert.Equal (-Mathf.PI / 2, UtilMethods.getAngle (new Vector2 (5, 0), new Vector2 (5, 3)), 4);
		// A tag that contains "Enemy", such as EnemyTank, is enough; an empty array gives false.
		Assert.True (UtilMethods.checkTag (new[] { Obj ("a", "Untagged"), Obj ("b", "EnemyTank") }, "Enemy"));
		Assert.False (UtilMethods.checkTag (new GameObject[0], "Enemy"));

		TextMesh up = Text ("up"), down = Text ("down");
		MonoBehaviour runner = Obj ("runner").AddComponent<BubbleShot> ();
		// Counts over 2 s run on the given behaviour; at 1 s rising lands in 45 to 50 and falling
		// in 50 to 55, and each ends exactly on its target.
		Constant.AnimateText (runner, up, 0, 100, 2);
		Constant.AnimateText (runner, down, 100, 0, 2);
		Engine.Run (1f);
		Assert.InRange (int.Parse (up.text), 45, 50);
		Assert.InRange (int.Parse (down.text), 50, 55);
		Engine.Run (1.1f);
		Assert.Equal ("100", up.text);
		Assert.Equal ("0", down.text);
	}
}
