/*
 * Edge cases of the same systems cover damage floored at zero by defence, drone health kept in the
 * AI, deaths from falling or deadzones, and grenade knockback. They also cover how distance picks
 * PowerBot and Teddy tasks, the ocean flag, shot lifetime and camera swipes. Game supplies the
 * per-test reset and the helpers.
 */
using UnityEngine;
using Xunit;

public class Rules : Game
{
	[Fact]
	public void EnemyDefenceFloorsDamageAtZeroAndTheNumberShowsOnlyWhileAlive ()
	{
		// Defence 10 exceeds 1 times 6, so the hit does nothing rather than healing, leaving 5.
		var enemy = Dummy (0, 5, 0, 10);
		var bolt = Scene.Hit ("Bolt", "AllDamage", 0.5f);
		Scene.Spawn (bolt);
		Engine.Step (Dt);
		Assert.Equal (5, enemy.GetComponent<EnemyHP> ().GetHP ());
		// Two seconds after death, a second hit with the same prefab still spawns a damage number,
		// but it is not shown.
		enemy.GetComponent<EnemyHP> ().hp = 0;
		Scene.Run (2);
		Scene.Spawn (bolt).transform.position = new Vector3 (0, 0, 0);
		Engine.Step (Dt);
		Assert.False (GameObject.FindGameObjectWithTag ("DamageNumber").GetComponent<DamageDisp> ().m_Disp);
	}

	[Fact]
	public void EnemyType0KeepsHealthInTheAiAndTheDeadzoneFloorsItAtZero ()
	{
		// Drone health lives in BreadcrumbAi.Ai. The bolt's 6 takes it to 14, and a rate of 0.7
		// implies a maximum of 20.
		var drone = Scene.Drone (0, 0);
		Scene.Spawn (Scene.Hit ("Bolt", "AllDamage", 0.5f));
		Engine.Step (Dt);
		var ai = drone.GetComponent<BreadcrumbAi.Ai> ();
		Assert.Equal (14, ai.Health);
		Assert.Equal (0.7f, drone.GetComponent<HpDisp> ().m_Rate, 3);
		// Touching a deadzone sets the health to 0, not below.
		Scene.Make ("Deadzone", 0, 0, 0, "deadzone", 1);
		Engine.Step (Dt);
		Assert.Equal (0, ai.Health);
	}

	[Fact]
	public void FallingBelowMinusHundredKillsAnEnemy ()
	{
		var enemy = Dummy (0, 5, 0, 0);
		enemy.transform.position = new Vector3 (0, -101, 0);
		Engine.Step (Dt);
		Engine.Step (Dt);
		Assert.Equal (0, enemy.GetComponent<EnemyHP> ().GetHP ());
	}

	[Fact]
	public void AGrenadePushesTheEnemyTowardWhereItStarted ()
	{
		var enemy = Dummy (0, 50, 0, 0);
		// The grenade's first position (-3,0,0) sets the push direction. Hitting at the origin
		// then gives an x velocity of -6 and 6 damage, taking HP from 50 to 44.
		var grenade = Scene.Spawn (Scene.Hit ("GrenadeCollision", "AllDamage", 1));
		grenade.transform.position = new Vector3 (-3, 0, 0);
		Scene.Run (0.1f);
		grenade.transform.position = Vector3.zero;
		Engine.Step (Dt);
		Assert.Equal (-6, enemy.GetComponent<Rigidbody> ().velocity.x, 3);
		Assert.Equal (44, enemy.GetComponent<EnemyHP> ().GetHP ());
	}

	[Theory]
	[InlineData (4, 2)]
	[InlineData (20, 1)]
	public void PowerBotMeleesCloseAndFollowsFar (float distance, int task)
	{
		// At 4 units the bot picks task 2 and hits for 5. At 20 it picks task 1 and walks toward
		// the player without dealing damage.
		World ();
		var bot = Scene.PowerBot (-distance, 0);
		Scene.Run (2.1f);
		Assert.Equal (task, Task<PowerBot> (bot));
		Scene.Run (0.3f);
		Assert.Equal (task == 1, Anim (bot, "walk"));
		Assert.Equal (task == 2 ? 95 : 100, PlayerHP.HP);
	}

	[Fact]
	public void TeddyGoesBackToItsStartPointWhenThePlayerIsBeyondFifty ()
	{
		var player = World ();
		Scene.Make ("modelBonfire", 30, 0, 0);
		// Hurt on its first frame, Teddy is in task 3 after five seconds. Moving the player to
		// x=-60 puts it more than 50 away, so Teddy switches to task 5. Within three seconds it is
		// back in task 1, within 6 of its start (20,0,0).
		var teddy = Scene.Teddy (20, 0);
		Engine.Step (Dt);
		teddy.GetComponent<EnemyHP> ().hp--;
		Scene.Run (5);
		Assert.Equal (3, Task<Teddy> (teddy));
		player.transform.position = new Vector3 (-60, 1, 0);
		Scene.Run (0.2f);
		Assert.Equal (5, Task<Teddy> (teddy));
		Scene.Run (3);
		Assert.Equal (1, Task<Teddy> (teddy));
		Assert.True (Vector3.Distance (teddy.transform.position, new Vector3 (20, 0, 0)) < 6);
	}

	[Fact]
	public void PlayerDefenceFloorsAPlayerDamageHitAtZero ()
	{
		// Owner attack 3 less defence 5 is -2, floored at 0. HP stays 50, yet the attacker is
		// still recorded and the blow destroyed.
		SaveData.Defense = 5;
		var player = World ();
		var owner = Dummy (5, 10, 3, 0);
		Engine.Step (Dt);
		PlayerHP.HP = 50;
		var blow = Scene.Spawn (Scene.Hit ("Blow", "PlayerDamage", 0.5f));
		blow.GetComponent<ShotInit> ().SetObj (owner.GetComponent<EnemyInit> ());
		Engine.Step (Dt);
		Assert.Equal (50, PlayerHP.HP);
		Assert.Equal (owner.name, Attacker (player));
		Assert.True (blow == null);
	}

	[Fact]
	public void OceanIsKeptWhileInsideAndDeadzoneKills ()
	{
		var player = World ();
		// The ocean starts 20 away, is moved onto the player and then back. bInOcean follows it
		// frame by frame, so it clears once the player is outside.
		var ocean = Scene.Make ("Ocean", 0, 0, 20, "ocean", 1);
		Engine.Step (Dt);
		ocean.transform.position = Vector3.zero;
		Engine.Step (Dt);
		Assert.True (PlayerHP.bInOcean);
		ocean.transform.position = new Vector3 (0, 0, 20);
		Engine.Step (Dt);
		Assert.False (PlayerHP.bInOcean);
		// A deadzone at the player drops HP to 0 and marks the player dead.
		Scene.Make ("Deadzone", 0, 0, 0, "deadzone", 1);
		Engine.Step (Dt);
		Assert.Equal (0, PlayerHP.HP);
		Assert.True (player.GetComponent<PlayerHP> ().IsDead ());
	}

	[Fact]
	public void PlayerFallingBelowMinusHundredIsDead ()
	{
		var player = World ();
		Engine.Step (Dt);
		// After one frame to start, a player below -100 is dead with an empty gauge.
		player.transform.position = new Vector3 (0, -101, 0);
		Engine.Step (Dt);
		Assert.True (player.GetComponent<PlayerHP> ().IsDead ());
		Assert.Equal (0, PlayerHP.HP_Gage);
	}

	[Fact]
	public void FireShotAndItsTrailAreRemovedAfterSixteenSeconds ()
	{
		// A shot rising at 1 unit per second meets nothing, so only its lifetime ends it. Both
		// shot and trail exist at 15.9 s and are gone by 16.1 s.
		var shot = Scene.Fire (Scene.FireShot (), Vector3.zero, Vector3.up, 1);
		Scene.Run (15.9f);
		var trail = GameObject.FindGameObjectWithTag ("ShotTrail");
		Assert.True (shot != null && trail != null);
		Scene.Run (0.2f);
		Assert.True (shot == null && trail == null);
	}

	[Fact]
	public void ASwipeUpLeavesTheCameraAndADisabledCameraStopsListening ()
	{
		var camera = new GameObject ("Camera").AddComponent<CameraRotate> ();
		// The upward swipe, with little horizontal movement, keeps the -45 from the left swipe.
		// Once the component is disabled, a right swipe is ignored too.
		EasyTouch.Play (new Vector3 (300, 200, 0), new Vector3 (100, 200, 0));
		EasyTouch.Play (new Vector3 (200, 100, 0), new Vector3 (210, 300, 0));
		Assert.Equal (-45f, Scene.Read<CameraRotate> (null, "TargetRotationX"));
		camera.enabled = false;
		EasyTouch.Play (new Vector3 (100, 200, 0), new Vector3 (300, 200, 0));
		Assert.Equal (-45f, Scene.Read<CameraRotate> (null, "TargetRotationX"));
	}

	[Fact]
	public void StartUpWithoutAListenerDoesNothing ()
	{
		// With no listener object present, Init leaves MoreGames null.
		new GameObject ("Init").AddComponent<Init> ();
		Engine.Step (Dt);
		Assert.Null (Init.MoreGames);
	}
}
