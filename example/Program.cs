// The start: plays the engine's part for the game's scripts. It builds one scene in code, runs
// frames at a fixed step with the player's input, and prints what each script did, read from the
// objects, each time it changes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Every frame advances the engine by this much, and plan times are turned into frame numbers
	/// with it: 0.5 s is frame 15, 13.2 s is frame 396.
	/// </summary>
	const float Step = 1 / 30f;

	/// <summary>
	/// Only objects still in the scene and active are returned, so destroyed shots and particles
	/// leave the counts at the end of their frame.
	/// </summary>
	static GameObject[] Tagged (string tag) => GameObject.FindGameObjectsWithTag (tag);

	static string Flags (GameObject o)
	{
		var anim = o.GetComponent<Animator> ();
		// Names the animator flags that are set, always in this order, e.g. "walk attack"; the
		// object must have an Animator, as every enemy built by Scene.Enemy does.
		return string.Join (" ", new[] { "walk", "attack", "shot", "die" }.Where (anim.GetBool));
	}

	static string Hurt (GameObject e)
	{
		var ai = e.GetComponent<BreadcrumbAi.Ai> ();
		// An enemy of EnemyType 0 (the drone here) keeps its health in the AI component; the
		// others keep it in EnemyHP.
		float hp = e.GetComponent<EnemyDamage> ().EnemyType == 0 ? ai.Health : e.GetComponent<EnemyHP> ().GetHP ();
		return $"{e.name} HP {hp} bar {e.GetComponent<HpDisp> ().m_Rate:F2}";
	}

	static void Main ()
	{
		// The ground is on layer 13, which is the layer the agents' downward cast looks for, so
		// enemy agents keep to its height as they walk.
		Scene.Ground (0);
		var player = Scene.Player (0, 0);
		Scene.Make ("modelBonfire", 30, 0, 30);
		Scene.Bosspoints ();
		Scene.Make ("Ocean", 0, 0, 20, "ocean", 3);
		Scene.Make ("Field", 40, 0, 40, "field", 2);
		var deadzone = Scene.Make ("Deadzone", 5, 0.5f, -5, "deadzone", 1);
		var teddy = Scene.Teddy (20, 20);
		var bot = Scene.PowerBot (-10, 0);
		var boss = Scene.Boss ();
		var drone = Scene.Drone (10, -10);
		var shot = Scene.FireShot ();
		var grenade = Scene.Hit ("GrenadeCollision", "AllDamage", 1);
		var muzzle = new GameObject ("MuzFlash");
		muzzle.AddComponent<MuzFlash> ();
		var capsule = Scene.Make ("Capsule", 5, 0, 5);
		// Capsule number 2 matches the index that the watch reads from SaveData.DozerData.
		capsule.AddComponent<Capsule> ().CapsuleNo = 2;
		new GameObject ("Camera").AddComponent<CameraRotate> ();
		var listener = new GameObject ("MoreGamers Listener");
		new GameObject ("Init").AddComponent<Init> ();
		var hp = player.GetComponent<PlayerHP> ();
		var pointer = player.GetComponent<DamageDirectional> ();
		// Scene.Player made this image object, so the lookup by name finds it here.
		var blood = GameObject.Find ("BloodImage").GetComponent<UnityEngine.UI.Image> ();
		var teddyScript = teddy.GetComponent<Teddy> ();

		// Each entry prints a line only when its key text differs from the one printed before. The
		// more text is added to that line but never compared, so a position that changes on its
		// own prints nothing.
		var watch = new (string job, Func<string> key, Func<string> more)[] {
			("Boss", () => $"task {Scene.Read (boss.GetComponent<Bot_boss> (), "m_TaskIndex")} [{Flags (boss)}] HP {boss.GetComponent<EnemyHP> ().GetHP ()}",
				() => $" at {boss.transform.position}"),
			("PowerBot", () => $"task {Scene.Read (bot.GetComponent<PowerBot> (), "m_TaskIndex")} [{Flags (bot)}] agent {bot.GetComponent<NavMeshAgent> ().enabled}",
				() => $" at {bot.transform.position}, player {Vector3.Distance (bot.transform.position, player.transform.position):F1} away, shots out {Tagged ("Shot").Length}"),
			("Teddy", () => $"task {Scene.Read (teddyScript, "m_TaskIndex")} [{Flags (teddy)}]",
				() => $" at {teddy.transform.position}, start point {Scene.Read (teddyScript, "StartPos")}, player {Vector3.Distance (teddy.transform.position, player.transform.position):F1} away"),
			("Enemy damage", () => $"{Hurt (teddy)}; {Hurt (boss)}; {Hurt (drone)}; numbers shown [{string.Join (", ", Tagged ("DamageNumber").Select (o => o.GetComponent<DamageDisp> ()).Where (d => d.m_Disp).Select (d => $"{d.m_Damage} at {d.transform.position}"))}]",
				() => $"; particles {Tagged ("HitParticle").Length}, drone pushed at {drone.GetComponent<Rigidbody> ().velocity}"),
			("Enemy naming", () => $"{teddy.name}, {bot.name}, {boss.name}, {drone.name}", () => ""),
			("Player damage", () => $"HP {PlayerHP.HP} gauge {PlayerHP.HP_Gage:F0}% in ocean {PlayerHP.bInOcean} dead {hp.IsDead ()} last hit by {pointer.m_Attacker} blood image {blood.enabled}",
				() => $", from {pointer.m_From}, blood {BleedBehavior.BloodAmount:F2}"),
			("Player movement", () => $"pad ({JoyPad.m_InputX}, {JoyPad.m_InputY}) jump {player.GetComponent<JoyPad> ().IsJump ()} in the air {player.transform.position.y > 1.01f}",
				() => $", at {player.transform.position}"),
			("Player shot", () => $"shots {Tagged ("AllDamage").Count (o => o.name == "FireShot(Clone)")} trails {Tagged ("ShotTrail").Length} field particles {Tagged ("FieldParticle").Length}", () => ""),
			("Muzzle flash", () => $"{muzzle.transform.position - player.transform.position} from the player", () => ""),
			("Capsule", () => $"DozerData[2] {SaveData.DozerData[2]} at {capsule.transform.position}", () => ""),
			("Camera swipe", () => $"target angle {Scene.Read<CameraRotate> (null, "TargetRotationX")}", () => ""),
			("Start-up", () => $"listener active {listener.activeSelf}", () => ""),
		};
		// Times are seconds from the start and need not be in order, because each one is matched
		// to a frame by rounding. So the 2.5 s shot fires before the 3 s events, and the two
		// events at 3 s (frame 90) run in the order listed.
		var plan = new (float at, string what, Action act)[] {
			(0.5f, "swipe left", () => EasyTouch.Play (new Vector3 (300, 200, 0), new Vector3 (100, 210, 0))),
			(1, "the player fires at Teddy", () => Scene.Fire (shot, player.transform.position, teddy.transform.position, 20)),
			(3, "the player throws a grenade at the drone", () => Scene.Fire (grenade, player.transform.position, drone.transform.position, 20)),
			(3, "the capsule falls through the floor", () => capsule.transform.position = new Vector3 (5, -12, 5)),
			(2.5f, "the player fires at the boss", () => Scene.Fire (shot, player.transform.position, boss.transform.position, 20)),
			(12, "pad forward", () => Input.Set ("Vertical", 1)),
			(13, "jump pressed", () => Input.Set ("Jump", 1)),
			(13.2f, "jump released", () => Input.Set ("Jump", 0)),
			(20, "pad back", () => Input.Set ("Vertical", -1)),
			(25, "pad released", () => Input.Set ("Vertical", 0)),
			(27, "the player falls into the deadzone", () => player.transform.position = deadzone.transform.position),
		};

		var last = new Dictionary<string, string> ();
		// Runs to 28 seconds, about 840 frames, a little past the last planned action at 27 s.
		for (int frame = 0; frame * Step < 28; frame++) {
			float now = frame * Step;
			// Rounding keeps a time that is not an exact multiple of the step, such as 13.2 s,
			// from being missed. Actions run before the step, so that frame's scripts already see
			// the new input or position.
			foreach (var p in plan.Where (p => (int)Math.Round (p.at / Step) == frame)) {
				Console.WriteLine ($"[{now,6:F2}s] >> {p.what}");
				p.act ();
			}
			Engine.Step (Step);
			foreach (var w in watch) {
				string key = w.key ();
				// On the first frame no job has an entry yet, so every job prints once at the
				// start.
				if (last.TryGetValue (w.job, out string was) && was == key) continue;
				last[w.job] = key;
				// The time shown is the frame's start time, the same stamp as any action run on
				// that frame.
				Console.WriteLine ($"[{now,6:F2}s] {w.job}: {key}{w.more ()}");
			}
		}
	}
}
