/*
 * Game scripts are driven through a scripted engine in these xUnit tests. Each test builds a scene
 * with Scene helpers, advances time with Engine.Step or Scene.Run, and checks positions, animator
 * flags, task indexes and the static PlayerHP and SaveData values. The Game base constructor
 * clears the engine and resets the saved stats. xUnit makes a new instance for every test, so each
 * test starts from attack 1, defence 0 and HP 100.
 */
using UnityEngine;
using Xunit;

// The scene, SaveData and the scripts' statics are shared: one test at a time, each on a new scene.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class Game
{
	/// <summary>
	/// Frame length passed to Engine.Step, a thirtieth of a second.
	/// </summary>
	protected const float Dt = 1 / 30f;

	/// <summary>
	/// Runs before every test because xUnit builds a new instance per test. The asserts rely on
	/// these values; for example, a bolt with the default attack of 1 deals 6.
	/// </summary>
	public Game ()
	{
		Engine.Clear ();
		SaveData.Attack = 1;
		SaveData.Defense = 0;
		SaveData.Hp = 100;
	}

	/// <summary>
	/// Lays ground at height 0 and puts the player at the origin, where the enemy tests expect to
	/// find it.
	/// </summary>
	protected static GameObject World ()
	{
		Scene.Ground (0);
		return Scene.Player (0, 0);
	}

	protected static GameObject Dummy (float x, int hp, int attack, int defence) => Scene.Spawn (Scene.Enemy ("Dummy", x, 0, 0, hp, attack, defence));
	/// <summary>
	/// Reads the non-public m_TaskIndex of component T by name, so tests can check which step of
	/// its behaviour an enemy is in.
	/// </summary>
	protected static int Task<T> (GameObject o) => (int)Scene.Read (o.GetComponent<T> (), "m_TaskIndex");
	protected static bool Anim (GameObject o, string flag) => o.GetComponent<Animator> ().GetBool (flag);
	protected static string Attacker (GameObject player) => player.GetComponent<DamageDirectional> ().m_Attacker;
}

public class Jobs : Game
{
	[Fact]
	public void BossStandsAboveTheFifthBosspointChasesAttacksAndDies ()
	{
		var player = World ();
		Scene.Bosspoints ();
		var boss = Scene.Boss ();
		Engine.Step (Dt);
		// One frame after spawning, the boss already stands at its start point and plays its walk
		// animation.
		Assert.Equal (new Vector3 (-40, 100, -20), boss.transform.position);
		Assert.True (Anim (boss, "walk"));
		// 2.4 s lets the boss reach the player and land one hit, taking HP from 100 to 90. The
		// attacker is matched by prefix because started clones get a counter appended to their
		// name.
		Scene.Run (2.4f);
		Assert.StartsWith ("Boss", Attacker (player));
		Assert.Equal (90, PlayerHP.HP);
		boss.GetComponent<EnemyHP> ().hp = 0;
		Engine.Step (Dt);
		// The position is taken after the death frame, so the next two seconds show that a dead
		// boss neither moves nor deals more damage.
		Vector3 at = boss.transform.position;
		Scene.Run (2);
		Assert.True (Anim (boss, "die"));
		Assert.Equal (at, boss.transform.position);
		Assert.Equal (90, PlayerHP.HP);
	}

	[Fact]
	public void PowerBotIdlesTurningThenShootsAtThePlayer ()
	{
		World ();
		var bot = Scene.PowerBot (-10, 0);
		// In its first second the bot stays on the ground and turns toward the player, who lies on
		// +x from it.
		Scene.Run (1);
		Assert.Equal (0, bot.transform.position.y);
		Assert.True (bot.transform.forward.x > 0.5f);
		Scene.Run (1.5f);
		// By 2.5 s the bot is in task 3 and has fired one shot at 10 units per second, owned by
		// its PowerBot component. A second later it is back in task 0.
		Assert.Equal (3, Task<PowerBot> (bot));
		var shot = GameObject.FindGameObjectWithTag ("Shot");
		Assert.Equal (10, shot.GetComponent<Rigidbody> ().velocity.magnitude, 3);
		Assert.Same (bot.GetComponent<PowerBot> (), shot.GetComponent<ShotInit> ().GetObj ());
		Scene.Run (1);
		Assert.Equal (0, Task<PowerBot> (bot));
	}

	[Fact]
	public void TeddyIdlesByTheBonfireUntilHurtThenLooksChasesAndAttacks ()
	{
		var player = World ();
		Scene.Make ("modelBonfire", 30, 0, 0);
		var teddy = Scene.Teddy (10, 0);
		Scene.Run (2);
		// Two seconds in, an unhurt Teddy stays on the ground facing +x in task 1.
		Assert.Equal (0, teddy.transform.position.y);
		Assert.True (teddy.transform.forward.x > 0.9f);
		Assert.Equal (1, Task<Teddy> (teddy));
		// Losing one HP is enough to move Teddy to task 2. It then walks and, within three more
		// seconds, hits the player for 8.
		teddy.GetComponent<EnemyHP> ().hp--;
		Scene.Run (1);
		Assert.Equal (2, Task<Teddy> (teddy));
		Scene.Run (1.1f);
		Assert.True (Anim (teddy, "walk"));
		Scene.Run (3);
		Assert.StartsWith ("Teddy", Attacker (player));
		Assert.Equal (92, PlayerHP.HP);
	}

	[Fact]
	public void EnemyHitTakesAttackTimesSixLessDefenceAndShowsIt ()
	{
		// Attack 2 times 6 is 12, less defence 2 leaves 10. HP goes from 30 to 20, the bar rate to
		// 20/30, and one damage number and one hit particle appear.
		var enemy = Dummy (0, 30, 0, 2);
		SaveData.Attack = 2;
		Scene.Spawn (Scene.Hit ("Bolt", "AllDamage", 0.5f));
		Engine.Step (Dt);
		Assert.Equal (20, enemy.GetComponent<EnemyHP> ().GetHP ());
		Assert.Equal (2 / 3f, enemy.GetComponent<HpDisp> ().m_Rate, 3);
		var number = GameObject.FindGameObjectWithTag ("DamageNumber").GetComponent<DamageDisp> ();
		Assert.True (number.m_Disp);
		Assert.Equal (10, number.m_Damage);
		Assert.Single (GameObject.FindGameObjectsWithTag ("HitParticle"));
	}

	[Fact]
	public void EachStartedCloneIsNamedWithTheSharedCounter ()
	{
		// Before their first frame, clones keep Unity's "(Clone)" name. On start they take values
		// from one shared counter, so b, started after a, gets a's number plus one; Substring(5)
		// drops the "Dummy" prefix.
		var prefab = Scene.Enemy ("Dummy", 0, 0, 0, 1, 0, 0);
		var a = Scene.Spawn (prefab);
		var b = Scene.Spawn (prefab);
		Assert.Equal ("Dummy(Clone)", a.name);
		Engine.Step (Dt);
		int n = int.Parse (a.name.Substring (5));
		Assert.Equal ("Dummy" + (n + 1), b.name);
	}

	[Fact]
	public void PlayerHitByAShotLosesItsOwnersAttackLessDefence ()
	{
		// The stale HP of 5 is replaced by SaveData.Hp of 50 once the scene runs a frame.
		PlayerHP.HP = 5;
		SaveData.Hp = 50;
		SaveData.Defense = 5;
		var player = World ();
		var owner = Dummy (5, 10, 12, 0);
		Engine.Step (Dt);
		Assert.Equal (50, PlayerHP.HP);
		var shot = Scene.Spawn (Scene.Hit ("BotShot", "Shot", 0.5f));
		shot.GetComponent<ShotInit> ().SetObj (owner.GetComponent<EnemyInit> ());
		float blood = BleedBehavior.BloodAmount;
		Engine.Step (Dt);
		// The shot deals owner attack 12 less defence 5, which is 7, leaving 43. The gauge is HP
		// as a percent of 50, so 86.
		Assert.Equal (43, PlayerHP.HP);
		Assert.Equal (86, PlayerHP.HP_Gage, 3);
		// The same hit records the owner's name and position, adds blood, shows the blood image
		// and destroys the shot.
		Assert.Equal (owner.name, Attacker (player));
		Assert.Equal (owner.transform.position, player.GetComponent<DamageDirectional> ().m_From);
		Assert.True (BleedBehavior.BloodAmount > blood);
		Assert.True (GameObject.Find ("BloodImage").GetComponent<UnityEngine.UI.Image> ().enabled);
		Assert.True (shot == null);
		Assert.False (player.GetComponent<PlayerHP> ().IsDead ());
		// A hit that takes exactly the HP that is left kills.
		PlayerHP.HP = 7;
		Scene.Spawn (Scene.Hit ("BotShot", "Shot", 0.5f)).GetComponent<ShotInit> ().SetObj (owner.GetComponent<EnemyInit> ());
		Engine.Step (Dt);
		Assert.Equal (0, PlayerHP.HP);
		Assert.True (player.GetComponent<PlayerHP> ().IsDead ());
	}

	[Fact]
	public void PadMovesThePlayerWhereItFacesAndJumps ()
	{
		var player = World ();
		player.transform.rotation = Quaternion.Euler (0, 90, 0);
		Input.Set ("Vertical", 0.5f);
		Scene.Run (1);
		// After a 90° yaw the player faces +x, so half forward input for one second moves it about
		// 2.4 along x and not along z.
		Assert.InRange (player.transform.position.x, 2.3f, 2.5f);
		Assert.Equal (0, player.transform.position.z, 3);
		Input.Set ("Jump", 1);
		Scene.Run (0.2f);
		Assert.True (player.transform.position.y > 1.5f);
	}

	[Fact]
	public void FireShotKeepsItsTrailAndEndsOnTheField ()
	{
		// The field is 10 ahead on z, so a shot at 10 units per second reaches it after about a
		// second. At 0.5 s its trail is still on the shot.
		Scene.Make ("Field", 0, 0, 10, "field", 1);
		var shot = Scene.Fire (Scene.FireShot (), Vector3.zero, Vector3.forward, 10);
		Scene.Run (0.5f);
		var trail = GameObject.FindGameObjectWithTag ("ShotTrail");
		Assert.Equal (shot.transform.position, trail.transform.position);
		Scene.Run (0.5f);
		Assert.True (shot == null && trail == null);
		Assert.Single (GameObject.FindGameObjectsWithTag ("FieldParticle"));
	}

	[Fact]
	public void MuzzleFlashFollowsThePlayer ()
	{
		var player = World ();
		player.transform.position = new Vector3 (2, 1, 3);
		player.transform.rotation = Quaternion.Euler (0, 90, 0);
		var muzzle = new GameObject ("MuzFlash");
		muzzle.AddComponent<MuzFlash> ();
		Engine.Step (Dt);
		// Player at (2,1,3) faces +x. The flash sits 3 ahead, 0.4 up and 1 to the right, which
		// after the yaw is -z, giving (5,1.4,2).
		Assert.True (muzzle.transform.position == new Vector3 (5, 1.4f, 2));
		Assert.Equal (player.transform.rotation.eulerAngles, muzzle.transform.rotation.eulerAngles);
	}

	[Fact]
	public void CapsuleBelowMinusTenIsCollected ()
	{
		// The Game constructor leaves DozerData alone, so the flag is cleared here. One frame
		// below -10 sets it and clamps the capsule to -10.
		SaveData.DozerData[3] = false;
		var capsule = Scene.Make ("Capsule", 0, -12, 0);
		capsule.AddComponent<Capsule> ().CapsuleNo = 3;
		Engine.Step (Dt);
		Assert.True (SaveData.DozerData[3]);
		Assert.Equal (-10, capsule.transform.position.y);
	}

	[Fact]
	public void SwipesTurnTheCameraLeftAndRight ()
	{
		new GameObject ("Camera").AddComponent<CameraRotate> ();
		// A 200 px swipe to the left sets the target to -45 and one to the right sets +45. The 20
		// px vertical drift does not change this.
		EasyTouch.Play (new Vector3 (300, 200, 0), new Vector3 (100, 220, 0));
		Assert.Equal (-45f, Scene.Read<CameraRotate> (null, "TargetRotationX"));
		EasyTouch.Play (new Vector3 (100, 200, 0), new Vector3 (300, 180, 0));
		Assert.Equal (45f, Scene.Read<CameraRotate> (null, "TargetRotationX"));
	}

	[Fact]
	public void StartUpHidesTheListener ()
	{
		// On its first frame Init hides the object with this name and keeps it in the static
		// MoreGames.
		var listener = new GameObject ("MoreGamers Listener");
		new GameObject ("Init").AddComponent<Init> ();
		Engine.Step (Dt);
		Assert.False (listener.activeSelf);
		Assert.Same (listener, Init.MoreGames);
	}
}
