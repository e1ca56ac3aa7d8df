/*
 * Builds the car gameplay scene in code from registered prefabs and scripts, then drives it with
 * Engine steps, mouse input and trigger messages sent directly, and asserts health, scores,
 * spawns, power-ups, pausing and animations. DriveTest holds the shared setup. Its tests call
 * BuildGameplay (or BuildWithPowerUps) first, which registers the prefabs the scene's scripts
 * load, builds the scene and keeps the player, HUD, result panel, spawner and green car prefab in
 * fields. SpawnCar, Shoot and Pick clone an object and run one step before the test touches it or
 * sends it a hit. DriveAnimationTests builds only its own objects.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The car gameplay scene as its scene file would build it: only what the scripts look up.
public abstract class DriveTest : GameTest
{
	/// <summary>
	/// Filled in by BuildGameplay while the scene is built; car is the green car prefab that
	/// SpawnCar clones.
	/// </summary>
	protected GamePlayer player;
	protected HUD hud;
	protected LevelCompleteScript result;
	protected EnemySpawnerScriptCSS spawner;
	protected CarBO car;

	protected static int Count (string name)
	{
		// Counts root objects by exact name, so clones count under the name plus "(Clone)" and
		// children are not counted.
		return Engine.Roots.Count (g => g.name == name);
	}

	protected static GameObject Child (Component c, string name)
	{
		return c.transform.Find (name).gameObject;
	}

	protected static float[] FireXs ()
	{
		// X positions of all root objects carrying Fire, which tell which guns shot: with the
		// player at x 400 the main gun's shot is at 397, and with the player at x 0 it is at -3,
		// so it is 3 to the left of the player.
		return Engine.Roots.Where (g => g.GetComponent<Fire> () != null).Select (g => g.transform.position.x).ToArray ();
	}

	protected static string Label (string name)
	{
		// The scene's text objects are named after the field they fill, so Label ("killScoreText")
		// reads that field of the result panel.
		return GameObject.Find (name).GetComponent<TextMesh> ().text;
	}

	protected static GameObject Prefab (string name, string tag = null, params string[] children)
	{
		// Every prefab gets an AudioSource and a BoxCollider, and each named child gets a
		// tk2dSprite. Registering under the name is what lets Resources.Load (name) find it.
		GameObject p = Engine.Prefab (name);
		if (tag != null)
			p.tag = tag;
		foreach (string c in children)
			Obj (c, null, p).AddComponent<tk2dSprite> ();
		p.AddComponent<AudioSource> ();
		p.AddComponent<BoxCollider> ();
		Engine.RegisterPrefab (name, p);
		return p;
	}

	static CarBO Car (string name)
	{
		// Tagged "enemy" so that FindGameObjectWithTag finds a spawned car. Its bar, blast and
		// score children are wired to the CarBO fields below, and its coins child carries a
		// CarCoinsHandler.
		GameObject p = Prefab (name, "enemy", "car", "bar", "blast", "score");
		p.AddComponent<EnemyBO> ();
		Obj ("coins", null, p).AddComponent<CarCoinsHandler> ();
		CarBO c = p.AddComponent<CarBO> ();
		c.healthBar = Child (c, "bar");
		c.blast = Child (c, "blast");
		c.scoresText = Child (c, "score").AddComponent<TextMesh> ();
		c.HitColorShade = new[] { Color.white, Color.red };
		return c;
	}

	/// <summary>The gameplay scene; the spawner spawns `total` units by the given probabilities.</summary>
	protected void BuildGameplay (float total = 0, params float[] probabilities)
	{
		// Both tutorial steps are recorded as played before the scene exists.
		PreferenceManager.setTutorialPlayed (PreferenceManager.TUTORIAL_STEP1);
		PreferenceManager.setTutorialPlayed (PreferenceManager.TUTORIAL_STEP2);
		// Prefabs are registered before Engine.Build because the build itself loads one: the
		// spawner's hurdles come from Resources.Load ("Hurdle").
		Prefab ("Coins").AddComponent<ConsCollisionHandler> ();
		Prefab ("Hurdle").AddComponent<HurdlesHandler> ();
		MissileController missile = Prefab ("Missile", null, "missile", "laser", "warning").AddComponent<MissileController> ();
		missile.missile = Child (missile, "missile");
		missile.Laser = Child (missile, "laser");
		missile.warning = Child (missile, "warning");
		Fire fire = Prefab ("Fire").AddComponent<Fire> ();
		// Fire is given no children, so its sprite goes on the prefab itself.
		fire.gameObject.AddComponent<tk2dSprite> ();
		Engine.Build (() => {
			Obj ("tk2dCamera").AddComponent<Camera> ().transform.position = new Vector3 (640, 360, 0);
			Upsight ();
			Obj ("FuelManager");
			Obj ("GunSprite", "GunSprite").AddComponent<tk2dSprite> ();
			TopBarScript top = Obj ("TopBar").AddComponent<TopBarScript> ();
			top.cashValue = Text ("cash");
			top.goldValue = Text ("gold");
			top.energrTimer = Text ("timer");
			top.fuelInnerBar = Obj ("fuel");
			hud = Obj ("HUD", "Hud").AddComponent<HUD> ();
			hud.DistanceTravelled = Text ("distance");
			hud.ProgressBar = Obj ("healthBar");
			hud.pausePanel = Obj ("PausePanel", "PausePanel");
			hud.pausePanel.AddComponent<PauseScript> ();
			// Starts hidden; the pause test expects onPauseButtonPressed to show it.
			hud.pausePanel.SetActive (false);
			hud.LevelResultPanel = Obj ("LevelResult");
			hud.LevelResultPanel.AddComponent<AudioSource> ();
			result = hud.LevelResultPanel.AddComponent<LevelCompleteScript> ();
			// These result fields are private, so they are set by reflection, each to a text
			// object named after its field. A renamed field makes GetField return null, and
			// SetValue then throws during the build.
			foreach (string f in new[] { "distanceTravelledText", "killScoreText", "bonusText", "coinsCollectedText", "totalText", "highScore", "lvlNumberText" })
				typeof (LevelCompleteScript).GetField (f, BindingFlags.NonPublic | BindingFlags.Instance).SetValue (result, Text (f));
			result.buttonsCollider = Obj ("buttons").AddComponent<BoxCollider> ();
			result.xpBar = Obj ("xp");
			result.LevelUpPanel = Obj ("LevelUp");
			hud.LevelResultPanel.SetActive (false);

			GameObject go = Obj ("Player", "Player");
			// The player stands at (0, -200), the point the drag tests press on. Its collider is
			// what Hit passes to the object that is hit.
			go.transform.position = new Vector3 (0, -200, 0);
			go.AddComponent<BoxCollider> ().size = new Vector3 (60, 100, 1);
			player = go.AddComponent<GamePlayer> ();
			player.fire = fire;
			player.hud = hud;
			player.isGameStart = true;
			player.playerCar = Obj ("car", null, go);
			GameObject side = Obj ("GunSide", null, player.playerCar);
			// The side guns and the power-up icons start off. Side-weapon level 1 is expected to
			// turn GunSide/right on, and picked power-ups to turn their icons on.
			Obj ("left", null, side).SetActive (false);
			Obj ("right", null, side).SetActive (false);
			side.SetActive (false);
			player.playerPosition = Obj ("position", null, go);
			player.blast = Obj ("blast", null, go);
			player.overlayImg = Obj ("overlay", null, go);
			// The player shares the result panel's button collider.
			player.btnsCollider = result.buttonsCollider;
			GameObject powerUps = Obj ("PowerUps", null, go);
			Obj ("magnet", null, powerUps).SetActive (false);
			Obj ("double_score", null, powerUps).SetActive (false);
			go.AddComponent<TouchDrag> ().player = player;
			Obj ("PowerUpHandler", "PowerUpHandler").AddComponent<PowerUpHandler> ();

			MissileSpawnerHandler missiles = Obj ("MissileSpawner").AddComponent<MissileSpawnerHandler> ();
			missiles.missile = missile;
			spawner = Obj ("EnemySpawner", "EnemySpawnerManager").AddComponent<EnemySpawnerScriptCSS> ();
			spawner.missileHandler = missiles;
			for (int i = 0; i < 4; i++) {
				// Four spawn points at local x -120, -40, 40 and 120 (i * 80 - 120): y 400 for
				// enemies and y 300 for missiles.
				Obj ("point" + i, null, spawner.gameObject).transform.localPosition = new Vector3 (i * 80 - 120, 400, 0);
				Obj ("point" + i, null, missiles.gameObject).transform.localPosition = new Vector3 (i * 80 - 120, 300, 0);
			}
			// Fields are set by name, spelled as declared in EnemySpawnerScriptCSS. Each enemy
			// type gets its own car prefab under that name.
			foreach (string f in new[] { "greenCar", "whilteCar", "OrangeCar", "PurpleCar", "truck1", "truck2" })
				typeof (EnemySpawnerScriptCSS).GetField (f).SetValue (spawner, Car (f));
			car = spawner.greenCar;
			// All three hurdle slots share the one Hurdle prefab.
			spawner.hurdle1 = spawner.hurdle2 = spawner.hurdle3 = ((GameObject)Resources.Load ("Hurdle")).GetComponent<HurdlesHandler> ();
			// Called with no arguments, BuildGameplay leaves the spawner a total of 0 units and no
			// probabilities.
			spawner.totalEnemyInLevel = total;
			spawner.EnemyProbabilityInLevel = probabilities;
			spawner.spawnDelta = 5;
		});
	}

	protected CarBO SpawnCar ()
	{
		// Clones the green car and runs one step, so its Start has run before the test touches it.
		CarBO c = (CarBO)Object.Instantiate (car);
		Engine.Step ();
		return c;
	}

	protected void Hit (GameObject target)
	{
		// Sends OnTriggerEnter straight to the target, with the player's collider as the other
		// party, without going through physics.
		target.SendMessage ("OnTriggerEnter", player.collider);
	}

	// A shot of the player's gun (its damage set in Start) hits the enemy.
	protected void Shoot (Component enemy)
	{
		// The step lets the shot's Start set its damage before the hit is sent.
		Fire shot = (Fire)Object.Instantiate (player.fire);
		Engine.Step ();
		shot.SendMessage ("OnTriggerEnter", enemy.collider);
	}
}

// Car gameplay: the equipped car with its upgrades, drag to steer and fire, an enemy spawned, shot and
// exploded, its coin picked up, enemy fire and a health drop, then a hurdle ends the run in the result.
public class DriveGameplayTests : DriveTest
{
	[Fact]
	public void DragFiresKillsEnemyCollectsCoinAndDeathShowsResult ()
	{
		// The equipped item is stored under its clone name; the OrangeCar3 prefab registered next
		// is the one expected under the player's car.
		Constant.selectedCarType = Constant.Cars.MagnetCar;
		PreferenceManager.setEquippedCarItem (Constant.Cars.MagnetCar, "OrangeCar3(Clone)");
		Prefab ("OrangeCar3", null, "body");
		// Armor level 2 is expected to give 150 health, and side-weapon level 1 to turn on
		// GunSide/right.
		PreferenceManager.setUpgradeLevel (Constant.Cars.MagnetCar, Constant.UpgradesType.ARMOR, 2);
		PreferenceManager.setUpgradeLevel (Constant.Cars.MagnetCar, Constant.UpgradesType.SIDEWEAPONS, 1);
		PreferenceManager.setUpgradeLevel (Constant.Cars.MagnetCar, Constant.UpgradesType.TURRETS, 1);
		PreferenceManager.setUpgradeLevel (Constant.Cars.MagnetCar, Constant.UpgradesType.MAINWEAPONS, 3);
		// Ten units, with all of the probability on the first type.
		BuildGameplay (10, 1f);
		Engine.Step ();
		Assert.Equal (150f, player.totalHealth);
		Assert.NotNull (player.playerCar.transform.Find ("OrangeCar3(Clone)"));
		Assert.True (player.playerCar.transform.Find ("GunSide/right").gameObject.activeInHierarchy);

		// press on the car, drag it right beyond the road: it fires main and side guns
		Engine.Mouse (true, new Vector3 (0, -200, 0));
		Engine.Step ();
		// The press is held at (400, -150) for 30 steps.
		for (int i = 0; i < 30; i++) {
			Engine.Mouse (true, new Vector3 (400, -150, 0));
			Engine.Step ();
		}
		// While dragged, the car stands at x 400. Shots at 397 (the main gun, 3 left of the car)
		// and 438 show that the main gun and a side gun both fired.
		Assert.Equal (new Vector3 (400, -50, 0), player.transform.position);
		Assert.Contains (397f, FireXs ());
		Assert.Contains (438f, FireXs ());
		// After one more step with no Mouse call, the car is back at x 180 and no longer fires.
		Engine.Step ();
		Assert.Equal (new Vector3 (180, -50, 0), player.transform.position);
		Assert.False (player.isFireEnable);

		// the first enemy comes after 4.6 s; ten shots of the level-3 gun (10 each) kill it
		Engine.Run (4.5f);
		GameObject enemy = GameObject.FindGameObjectWithTag ("enemy");
		Shoot (enemy.transform);
		// One shot of 10 leaves 90 of 100 health, so the health bar scales to 0.9.
		Assert.Equal (0.9f, enemy.GetComponent<CarBO> ().healthBar.transform.localScale.x, 3);
		for (int i = 1; i < 10; i++)
			Shoot (enemy.transform);
		Engine.Run (0.5f);
		Assert.Equal (1, Constant.totalKilledEnemiesCount);
		Assert.Equal ("10", Label ("score"));
		// The killed car's coin is picked up by a direct hit, which brings cash to 121.
		Hit (GameObject.Find ("Coins(Clone)"));
		Assert.Equal ("121", Label ("cash"));

		// enemy fire hurts by 10, a health drop heals by 10
		Hit (Obj ("enemyFire").AddComponent<BoxCollider> ().gameObject.AddComponent<FireEnemy> ().gameObject);
		Assert.Equal (140f, player.totalHealth);
		Hit (Obj ("healthDrop").AddComponent<BoxCollider> ().gameObject.AddComponent<HealthDrop> ().gameObject);
		Assert.Equal (150f, player.totalHealth);

		// a hurdle wrecks the car; the result tallies the run
		Hit ((GameObject)Object.Instantiate (Resources.Load ("Hurdle")));
		// The wreck turns the player's collider off at once. Within 3 s the blast and the result
		// panel appear.
		Assert.False (player.collider.enabled);
		Engine.Run (3f);
		Assert.True (player.blast.activeSelf);
		Assert.True (hud.LevelResultPanel.activeSelf);
		Assert.Equal ("1", Label ("killScoreText"));
		Assert.Equal ("2", Label ("coinsCollectedText"));
		// Only a lower bound is checked, because the distance depends on how long the run lasted.
		Assert.True (int.Parse (Label ("distanceTravelledText")) > 50);
		AssertNoExceptions ();
	}

	// Each spawn lowers its type's probability by (sum of probabilities) / total, so the level ends
	// after `total` units with the probabilities used up; types of probability 0 never come. The
	// fifth spawn, past 5 s of spawn time, sends one missile, and a missile hit wrecks the car.
	[Fact]
	public void SpawnerSpawnsTheLevelTotalByProbabilityAndSendsAMissile ()
	{
		// Six units, with half the weight on each of types 1 and 3. Each spawn takes (0.5 + 0.5) /
		// 6 = 1/6 off its type, so after six spawns p[1] + p[3] = 1 - 6/6 = 0.
		BuildGameplay (6, 0f, 0.5f, 0f, 0.5f);
		// Capped at 1800 steps, so a spawner that stalls fails the test rather than hanging it.
		for (int i = 0; i < 1800 && Constant.spawnedEnemyCount < 6; i++)
			Engine.Step ();
		float[] p = spawner.EnemyProbabilityInLevel;
		Assert.Equal (0f, p[0]);
		Assert.Equal (0f, p[2]);
		// Compared to 4 places, because six float subtractions of 1/6 leave rounding error.
		Assert.Equal (0f, p[1] + p[3], 4);
		Assert.Equal (1, Constant.numberOfMissiles);
		// The missile clone is hit directly, and one hit is expected to take all of the player's
		// health.
		Hit (GameObject.Find ("Missile(Clone)"));
		Assert.True (player.totalHealth <= 0);
		// Ten more seconds show that no seventh unit comes after the total.
		Engine.Run (10f);
		Assert.Equal (6, Constant.spawnedEnemyCount);
		AssertNoExceptions ();
	}

	// A swarm (3 or 4 units at once) ends in a pause of 4.6 s, longer than any gap between single
	// units; the swarms come again and again, each with its pause.
	[Fact]
	public void SpawnerSendsSwarmsAgainAfterEachPause ()
	{
		// 40 units of one type, enough for several swarms.
		BuildGameplay (40, 1f);
		int pauses = 0, last = 0;
		float lastTime = 0;
		// Capped at 6000 steps; the loop ends early once all 40 units have spawned.
		for (int frame = 0; frame < 6000 && Constant.spawnedEnemyCount < 40; frame++) {
			Engine.Step ();
			if (Constant.spawnedEnemyCount > last) {
				// A gap of at least 4.6 s since the previous spawn counts as a swarm pause. The
				// test last > 0 skips the wait before the first spawn.
				pauses += last > 0 && Time.time - lastTime >= 4.6f ? 1 : 0;
				last = Constant.spawnedEnemyCount;
				lastTime = Time.time;
			}
		}
		// Three pauses show that the swarms come back; on failure the message gives the count.
		Assert.True (pauses >= 3, pauses + " pauses");
		AssertNoExceptions ();
	}

	// Turrets at level 9 fire the main gun every 0.11 s.
	[Fact]
	public void TopTurretsFireEveryElevenHundredths ()
	{
		PreferenceManager.setUpgradeLevel (Constant.Cars.SimpleCar, Constant.UpgradesType.TURRETS, 9);
		BuildGameplay ();
		// Firing is turned on without any drag.
		player.isFireEnable = true;
		Engine.Run (0.5f);
		// In 0.5 s, one shot every 0.11 s gives five shots (at 0, 0.11, 0.22, 0.33 and 0.44 s),
		// all at x -3, where the main gun fires with the player at x 0.
		Assert.Equal (5, FireXs ().Count (x => x == -3));
	}

	// A hurdle is any of the three kinds; a spawned enemy car's collider is off for its first second;
	// a hit prop flashes and gets its own colour back.
	[Fact]
	public void HurdlesComeInThreeKindsEnemiesSpawnUntouchableAndPropsFlashOnHit ()
	{
		BuildGameplay ();
		// Prefabs 1_Hurdle to 3_Hurdle, the kinds HardlesSpawner chooses from.
		for (int i = 1; i <= 3; i++)
			Prefab (i + "_Hurdle");
		HardlesSpawner hardles = Obj ("Hardles").AddComponent<HardlesSpawner> ();
		// With 60 calls, the third kind is all but sure to come up at least once.
		for (int i = 0; i < 60; i++)
			hardles.showHardle (spawner.gameObject);
		Assert.True (Count ("3_Hurdle(Clone)") > 0);

		GameObject enemy = Obj ("enemyCar", "enemy");
		enemy.AddComponent<BoxCollider2D> ();
		enemy.AddComponent<EnemyCollisionScript> ();
		// After the first step the new enemy's 2D collider is off, and 1 s later it is on again.
		Engine.Step ();
		Assert.False (enemy.collider2D.enabled);
		Engine.Run (1f);
		Assert.True (enemy.collider2D.enabled);

		GameObject go = Obj ("prop");
		tk2dSprite sprite = go.AddComponent<tk2dSprite> ();
		Prop prop = go.AddComponent<Prop> ();
		prop.MaxY = -1000;
		prop.EnemyHealth = 100;
		prop.HitEffectColor = Color.red;
		Engine.Step ();
		// A hit of 10 against 100 health. One step later the sprite is white again, not the red
		// hit colour.
		prop.updateHealth (10);
		Engine.Step ();
		Assert.Equal (Color.white, sprite.color);
		AssertNoExceptions ();
	}

	// An enemy has 100 health plus the level's increase; the main weapon does 4 at level 0 and 22 at
	// level 9. Ramming an enemy costs it 5 and the player its damage.
	[Fact]
	public void EnemyHealthFallsByWeaponDamageAndRamming ()
	{
		// Enemies get 110 health (100 + 10).
		Constant.increaseHealth = 10;
		BuildGameplay ();
		// Pairs of main-weapon level and expected hits. At level 0, damage 4 needs 28 hits (27 × 4
		// = 108 < 110); at level 9, damage 22 needs exactly 5.
		foreach (int[] levelHits in new[] { new[] { 0, 28 }, new[] { 9, 5 } }) {
			PreferenceManager.setUpgradeLevel (Constant.Cars.SimpleCar, Constant.UpgradesType.MAINWEAPONS, levelHits[0]);
			CarBO enemy = SpawnCar ();
			int hits = 0;
			// A disabled collider is taken as the enemy's death, so the loop counts shots until
			// then.
			for (; enemy.collider.enabled; hits++)
				Shoot (enemy);
			Assert.Equal (levelHits[1], hits);
		}
		CarBO rammed = SpawnCar ();
		// The player rams by receiving the enemy's collider directly.
		player.SendMessage ("OnTriggerEnter", rammed.collider);
		Assert.Equal (100f, player.totalHealth);
		// Ramming takes 5 of the enemy's 110, which leaves 105 / 110 on its health bar.
		Assert.Equal (105f / 110f, rammed.healthBar.transform.localScale.x, 4);
		AssertNoExceptions ();
	}
}

// Power-ups: a power-up drops on the fifth kill; picked up, double fire, double score, magnet and the
// repair star work.
public class DrivePowerUpTests : DriveTest
{
	// The power-up handler's weights (magnet, double score, double fire, repair), when given.
	PowerUpHandler BuildWithPowerUps (params float[] weights)
	{
		// Registers the four power-up prefabs, each with its handler on the root and one child.
		BuildGameplay ();
		Prefab ("DoubleFire", null, "fire").AddComponent<DoubleFireHandler> ();
		Prefab ("DoubleScores", null, "scores").AddComponent<DoubleScoreHandler> ();
		Prefab ("Magnet", null, "magnet").AddComponent<MagnetHandler> ();
		Prefab ("BonusStar", null, "star").AddComponent<BonusStarHandler> ();
		PowerUpHandler handler = GameObject.Find ("PowerUpHandler").GetComponent<PowerUpHandler> ();
		// Private field names as spelled in PowerUpHandler, in the same order as the weights.
		string[] names = { "MangetProbability", "doubleScoreProbility", "doubleFireProbablity", "bonusProbabilty" };
		// Only as many fields are set as weights are given; the others keep the handler's own
		// values.
		for (int i = 0; i < weights.Length; i++)
			typeof (PowerUpHandler).GetField (names[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue (handler, weights[i]);
		Engine.Step ();
		return handler;
	}

	static int PowerUps ()
	{
		// Clones of all four power-up prefabs in the scene.
		return new[] { "DoubleFire", "DoubleScores", "Magnet", "BonusStar" }.Sum (n => Count (n + "(Clone)"));
	}

	void Pick (params string[] names)
	{
		// All of them are cloned and one step runs before any is hit, so each clone's Start has
		// run before its pickup.
		GameObject[] picked = names.Select (n => (GameObject)Object.Instantiate (Resources.Load (n))).ToArray ();
		Engine.Step ();
		foreach (GameObject g in picked)
			Hit (g);
	}

	[Fact]
	public void PickedPowerUpsDoubleFireAndScoreAttractCoinsAndRepair ()
	{
		BuildWithPowerUps ();
		// Four kills are already counted, so the next kill is the fifth and drops a power-up.
		Constant.totalKilledEnemiesCount = 4;
		// Damage of 1000 kills the car outright.
		SpawnCar ().updateHealth (1000);
		Engine.Run (0.5f);
		Assert.Equal (1, PowerUps ());

		// With 80 damage taken first, health after the four pickups is expected to be 60.
		player.updatePlayerHealth (80);
		Pick ("DoubleFire", "DoubleScores", "Magnet", "BonusStar");
		Assert.Equal (60f, player.totalHealth);
		Assert.True (GameObject.Find ("Player/PowerUps/magnet") != null && GameObject.Find ("Player/PowerUps/double_score") != null);
		// Twelve steps of pressing on the player's own spot make it fire without moving.
		for (int i = 0; i < 12; i++) {
			Engine.Mouse (true, new Vector3 (0, -200, 0));
			Engine.Step ();
		}
		// Double fire gives two shots, 15 to either side of the single main-gun x of -3: -18 and
		// 12.
		Assert.Equal (new[] { -18f, 12f }, FireXs ().OrderBy (x => x));

		CarBO enemy = SpawnCar ();
		enemy.updateHealth (1000);
		Engine.Run (0.5f);
		// Double score shows the kill's 10 points as 20, with the (*2) mark.
		Assert.Equal ("20 (*2)", enemy.scoresText.text);
		Vector3 coin = Engine.Roots.Last (g => g.name == "Coins(Clone)").transform.position;
		// The magnet has pulled the newest coin to the player's x of 0 and below y -60.
		Assert.True (coin.x == 0 && coin.y < -60);
		AssertNoExceptions ();
	}

	// The drop is the weighted choice: with all weight on double score, double score drops.
	[Fact]
	public void DropFollowsThePowerUpWeights ()
	{
		PowerUpHandler handler = BuildWithPowerUps (0, 1, 0, 0);
		// A fixed seed makes the draw repeatable, though with all the weight on double score any
		// draw gives it.
		Random.seed = 7;
		for (int i = 0; i < 2; i++)
			handler.checkAndCalulatePowerUpProbability (Vector3.zero);
		Assert.Equal (2, Count ("DoubleScores(Clone)"));
	}

	// Every fifth kill drops one power-up, none in between.
	[Fact]
	public void PowerUpDropsOnEveryFifthKill ()
	{
		BuildWithPowerUps ();
		// Nine kills, of which only the fifth drops a power-up.
		for (int i = 0; i < 9; i++)
			SpawnCar ().updateHealth (1000);
		Engine.Run (1f);
		Assert.Equal (1, PowerUps ());
		// The tenth kill drops the second power-up.
		SpawnCar ().updateHealth (1000);
		Engine.Run (1f);
		Assert.Equal (2, PowerUps ());
	}

	// Double fire and double score last the time of their upgrade level (3.2 s at level 1, 8.2 s at
	// level 6); the magnet lasts 3 s.
	[Fact]
	public void PowerUpsLastTheirUpgradeLevelTime ()
	{
		BuildWithPowerUps ();
		foreach (int level in new[] { 1, 6 }) {
			PreferenceManager.setPowerUpsUpgradeLevel (Constant.PowerUpType.DOUBLEFIRE, level);
			PreferenceManager.setPowerUpsUpgradeLevel (Constant.PowerUpType.DOUBLESCORE, level);
			Pick ("DoubleFire", "DoubleScores", "Magnet");
			// The magnet lasts 3 s, so it is still on at 2.9 s and off at 3.1 s.
			Engine.Run (2.9f);
			Assert.True (Constant.isUsingMagnet);
			Engine.Run (0.2f);
			Assert.False (Constant.isUsingMagnet);
			// This brings the clock to the level's time minus 0.1 s (3.1 + time - 3.2), when both
			// effects are still on; 0.2 s later, at the time plus 0.1 s, both are off.
			Engine.Run (CarUpgradesConstants.PickUpDoubleFireeTime[level] - 3.2f);
			Assert.True (Constant.isDoubleFireSelected && Constant.shouldDoubleScore);
			Engine.Run (0.2f);
			Assert.False (Constant.isDoubleFireSelected || Constant.shouldDoubleScore);
		}
	}
}

// Pause: the pause button freezes play (distance, shots, enemies, tweens) and resume goes on; the
// in-play coins/gems dialog pauses the same way and closes or opens the store.
public class DrivePauseTests : DriveTest
{
	[Fact]
	public void PauseFreezesPlayAndResumeGoesOn ()
	{
		BuildGameplay ();
		// A top bar with a dialog box, for the coins and gems buttons.
		GamePlayTopBarHandler topBar = Obj ("GamePlayTopBar").AddComponent<GamePlayTopBarHandler> ();
		topBar.DialogBox = Obj ("Dialog");
		// An empty Store scene, so that the gems dialog's yes has a scene to load.
		Engine.RegisterScene (Constant.SceneNames.Store, () => { });
		Engine.Run (1f);
		// Three moving things: an enemy car, a shot and a hurdle. The next step starts them.
		GameObject[] moving = { SpawnCar ().gameObject, ((Fire)Object.Instantiate (player.fire)).gameObject, (GameObject)Object.Instantiate (Resources.Load ("Hurdle")) };
		Engine.Step ();
		// Engine.Run still steps the scene while paused, so an unchanged distance and unchanged
		// positions show that the scripts themselves stop.
		hud.SendMessage ("onPauseButtonPressed");
		Assert.True (hud.pausePanel.activeSelf);
		Assert.False (player.collider.enabled);
		string distance = hud.DistanceTravelled.text;
		Vector3[] at = moving.Select (g => g.transform.position).ToArray ();
		Engine.Run (1f);
		Assert.Equal (distance, hud.DistanceTravelled.text);
		Assert.Equal (at, moving.Select (g => g.transform.position));

		hud.pausePanel.SendMessage ("onResumePressed");
		Assert.False (hud.pausePanel.activeSelf);
		Assert.True (player.collider.enabled);
		Engine.Run (0.2f);
		Assert.NotEqual (distance, hud.DistanceTravelled.text);
		// After resuming, each object has left every position held during the pause.
		Assert.All (moving, g => Assert.DoesNotContain (g.transform.position, at));

		topBar.SendMessage ("onCoinsPressed");
		Assert.True (Constant.isGamePaused && topBar.DialogBox.activeSelf && !player.collider.enabled);
		// Message names are spelled as in GamePlayTopBarHandler.
		topBar.SendMessage ("clostAction");
		Assert.False (Constant.isGamePaused || topBar.DialogBox.activeSelf || !player.collider.enabled);
		topBar.SendMessage ("onGemsPressed");
		// Yes on the gems dialog is expected to load the store on the next step, with gems
		// selected.
		topBar.SendMessage ("onYesAction");
		Engine.Step ();
		Assert.Equal (Constant.SceneNames.Store, Engine.LoadedScene);
		Assert.True (Constant.isGemsSelected);
		AssertNoExceptions ();
	}
}

// Animations: the tween, rotation, camera and parallax scripts really move their objects.
public class DriveAnimationTests : GameTest
{
	[Fact]
	public void TweenScriptsMoveTheirObjects ()
	{
		AnimatedCircle circle = Obj ("circle").AddComponent<AnimatedCircle> ();
		AnimatedMoveToPosition mover = Obj ("mover").AddComponent<AnimatedMoveToPosition> ();
		mover.positionTarget = new Vector3 (10, 20, 0);
		mover.shouldResetOnDisable = true;
		GameObject enemy = Obj ("enemy");
		enemy.transform.localPosition = new Vector3 (100, 0, 0);
		enemy.AddComponent<MoveEnmy> ();
		MoveAnimationHandler slide = Obj ("slide").AddComponent<MoveAnimationHandler> ();
		slide.animType = MoveAnimationHandler.AnimationType.MoveTo;
		slide.considerX = MoveAnimationHandler.ConsiderX.Yes;
		HeroTankAnimHandler tank = Obj ("tank").AddComponent<HeroTankAnimHandler> ();
		tank.animType = HeroTankAnimHandler.AnimationType.MoveTo;
		tank.considerY = HeroTankAnimHandler.ConsiderY.Yes;
		tank.timeToWait = 2;
		BossLiftAnimController lift = Obj ("lift").AddComponent<BossLiftAnimController> ();
		lift.animType = BossLiftAnimController.AnimationType.MoveBy;
		lift.considerY = BossLiftAnimController.ConsiderY.Yes;
		lift.timeToMove = 4;
		lift.enemy = Obj ("boss");
		Obj ("dummy", null, lift.enemy);
		Obj ("Global_CTRL", null, lift.enemy);
		// With no objects listed, the asserts look at each handler's own object.
		slide.gameObjsToMov = tank.gameObjsToMov = lift.gameObjsToMov = new GameObject[0];
		// Half the screen in x and y: the 640 and 360 expected below are halves of 1280 by 720.
		slide.movVector = tank.movVector = lift.movVector = new Vector3 (0.5f, 0.5f, 0);
		slide.totalTime = tank.totalTime = 3;
		// two cars move by a tenth of the screen in 1 s, then the third starts its own move
		MoveAnimationHandler cars = Obj ("cars").AddComponent<MoveAnimationHandler> ();
		MoveAnimationHandler third = Obj ("car3").AddComponent<MoveAnimationHandler> ();
		cars.gameObjsToMov = new[] { Obj ("car1"), Obj ("car2") };
		third.gameObjsToMov = new GameObject[0];
		third.playType = MoveAnimationHandler.PlayType.Custom;
		// When cars finishes, StartMoveAnimation is sent to the third handler, which is set to
		// Custom play.
		cars.movEndGameObj = third.gameObject;
		cars.movEndFunction = "StartMoveAnimation";
		foreach (MoveAnimationHandler car in new[] { cars, third }) {
			car.animType = MoveAnimationHandler.AnimationType.MoveBy;
			car.considerX = MoveAnimationHandler.ConsiderX.Yes;
			car.movVector = new Vector3 (0.1f, 0, 0);
			car.totalTime = 3;
		}
		Engine.Run (1.75f);
		Assert.InRange (circle.transform.localPosition.x, 160f, 165f);
		Assert.Equal (new Vector3 (10, 20, 0), mover.transform.localPosition);
		Assert.InRange (enemy.transform.localPosition.x, -330f, -320f);
		Assert.Equal (640f, slide.transform.position.x);
		Assert.Equal (360f, tank.transform.position.y);
		Assert.InRange (lift.transform.position.y, 100f, 200f);
		Engine.Run (1.7f);
		Assert.InRange (circle.transform.localPosition.x, 0f, 5f);
		// By 3.45 s the cars have moved 0.1 × 1280 = 128, and so has the third, started when they
		// ended.
		Assert.Equal (128f, cars.gameObjsToMov[1].transform.position.x, 3);
		Assert.Equal (128f, third.transform.position.x, 3);
		// shouldResetOnDisable puts the mover back at zero as soon as it is deactivated.
		mover.gameObject.SetActive (false);
		Assert.Equal (Vector3.zero, mover.transform.localPosition);
		AssertNoExceptions ();
	}

	// A boss carried by two lifts leaves each lift behind as it stops; a hero tank moving two objects
	// goes up and down once a round, for its ten rounds.
	[Fact]
	public void LiftBossAndHeroTankHandleEachMovedObjectOnce ()
	{
		GameObject boss = Obj ("boss");
		boss.AddComponent<Enemy> ();
		BossLiftAnimController lift = boss.AddComponent<BossLiftAnimController> ();
		lift.animType = BossLiftAnimController.AnimationType.MoveBy;
		lift.considerY = BossLiftAnimController.ConsiderY.Yes;
		lift.movVector = new Vector3 (0, 0.1f, 0);
		lift.timeToMove = 1;
		lift.time = 60;
		lift.enemy = Obj ("bossBody");
		Obj ("dummy", null, lift.enemy);
		Obj ("Global_CTRL", null, lift.enemy);
		// Each platform's own collider starts off, and its Lift child has a collider; by 1.5 s the
		// Lift child is gone and the platform's collider is on.
		lift.gameObjsToMov = new[] { Obj ("platform1"), Obj ("platform2") };
		foreach (GameObject platform in lift.gameObjsToMov) {
			platform.AddComponent<BoxCollider2D> ().enabled = false;
			Obj ("Lift", null, platform).AddComponent<BoxCollider2D> ();
		}
		HeroTankAnimHandler tank = Obj ("tank").AddComponent<HeroTankAnimHandler> ();
		tank.animType = HeroTankAnimHandler.AnimationType.MoveTo;
		tank.considerY = HeroTankAnimHandler.ConsiderY.Yes;
		tank.movVector = new Vector3 (0, 0.5f, 0);
		tank.totalTime = 3;
		tank.timeToWait = 1;
		// The tank moves itself and an escort.
		tank.gameObjsToMov = new[] { tank.gameObject, Obj ("escort") };
		Engine.Run (1.5f);
		foreach (GameObject platform in lift.gameObjsToMov) {
			Assert.Null (platform.transform.Find ("Lift"));
			Assert.True (platform.GetComponent<BoxCollider2D> ().enabled);
		}
		// 28 s more, then 240 steps (4 s at 1/60 s a step) sampling the tank's height.
		Engine.Run (28f);
		float low = float.MaxValue, high = float.MinValue;
		for (int i = 0; i < 240; i++) {
			Engine.Step ();
			low = Mathf.Min (low, tank.transform.position.y);
			high = Mathf.Max (high, tank.transform.position.y);
		}
		// It swings to -360 and 360, 0.5 of the 720-high screen either side of 0.
		Assert.Equal (new[] { -360f, 360f }, new[] { low, high });
		AssertNoExceptions ();
	}

	[Fact]
	public void RotatorsAndScalerTurnAndPulse ()
	{
		GameObject spin = new GameObject ("spin", typeof (UIRotate)), shake = new GameObject ("shake", typeof (Vibration));
		GameObject turn = new GameObject ("turn", typeof (MainSceenObjectRotation)), pulse = new GameObject ("pulse", typeof (ScaleUpDownAnimation));
		Engine.Step ();
		// One step tilts the shaker to 5 degrees and shrinks the pulse by 0.5 / 60, which is 0.5 a
		// second at 1/60 s a step.
		Assert.Equal (5f, shake.transform.localEulerAngles.z, 3);
		Assert.Equal (1f - 0.5f / 60f, pulse.transform.localScale.x, 4);
		Engine.Step (10);
		// Ten steps later the shaker sits at 355 degrees, that is -5.
		Assert.Equal (355f, shake.transform.localEulerAngles.z, 3);

		// Eleven steps have been taken, so this runs the rest of one second: spin turns 10 degrees
		// a second and turn 2.5.
		Engine.Run (1f - 11f / 60f);
		Assert.Equal (10f, spin.transform.localEulerAngles.z, 3);
		Assert.Equal (2.5f, turn.transform.localEulerAngles.z, 3);
		// After one second the scale has passed its low of 0.8 and is growing by 1/120 a step,
		// giving 0.8 + 35 / 120.
		Assert.Equal (0.8f + (60 - 25) / 120f, pulse.transform.localScale.x, 3);
		AssertNoExceptions ();
	}

	[Fact]
	public void CamerasFollowTheirTargetAndBackgroundsScroll ()
	{
		CamFollow follow = Obj ("cam").AddComponent<CamFollow> ();
		follow.target = Obj ("hero");
		follow.target.transform.position = new Vector3 (50, 20, 0);
		follow.boundaryLeftX = follow.boundaryBottomY = -100;
		follow.boundaryRightX = follow.boundaryTopY = 100;
		SmoothCameraFlow smooth = Obj ("smooth").AddComponent<SmoothCameraFlow> ();
		smooth.gameObject.AddComponent<Camera> ();
		smooth.target = Obj ("target").transform;
		smooth.target.position = new Vector3 (200, 100, 0);
		GameObject road = new GameObject ("road", typeof (MeshRenderer)), sky = new GameObject ("sky", typeof (MeshRenderer));
		ParallaxHandler parallax = road.AddComponent<ParallaxHandler> ();
		// One material serves all three backgrounds.
		parallax.bg1 = parallax.bg2 = parallax.bg3 = new Material ();
		sky.AddComponent<ParallexHandler> ();
		Engine.Step ();
		// CamFollow jumps to its target on the first step.
		Assert.Equal (new Vector3 (50, 20, 0), follow.transform.position);
		follow.target.transform.position = new Vector3 (200, -30, 0);
		Engine.Run (1f);
		// A second later x is still 50, while y has followed the target to -30.
		Assert.Equal (new Vector3 (50, -30, 0), follow.transform.position);
		// SmoothCameraFlow has come within 0.1 of its target.
		Assert.True (Vector3.Distance (new Vector3 (200, 100, 0), smooth.transform.position) < 0.1f);
		// The road's texture scrolls by about +0.5 in y over the second, and the sky's by about
		// -0.5.
		Assert.InRange (road.renderer.material.GetTextureOffset ("_MainTex").y, 0.45f, 0.55f);
		Assert.InRange (sky.renderer.material.GetTextureOffset ("_MainTex").y, -0.55f, -0.45f);
		AssertNoExceptions ();
	}
}
