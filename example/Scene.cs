// Builds the scene in code, as the engine would load it: one function an object, for the example
// and the tests. The art is left blank: models, particles and sounds are empty objects.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	public static GameObject Make (string name, float x, float y, float z, string tag = "Untagged", float radius = -1, bool prefab = false)
	{
		var o = prefab ? Engine.Prefab (name) : new GameObject (name);
		o.tag = tag;
		o.transform.position = new Vector3 (x, y, z);
		if (radius >= 0) o.AddComponent<Collider> ().radius = radius;
		return o;
	}

	public static GameObject Spawn (GameObject prefab) => (GameObject)Object.Instantiate (prefab);

	// A hit volume, shot or grenade prefab, owned through ShotInit.
	public static GameObject Hit (string name, string tag, float radius)
	{
		var o = Make (name, 0, 0, 0, tag, radius, true);
		o.AddComponent<ShotInit> ();
		o.AddComponent<Rigidbody> ();
		return o;
	}

	// A clone of the prefab, sent from one point toward another.
	public static GameObject Fire (GameObject prefab, Vector3 from, Vector3 to, float speed)
	{
		var o = Spawn (prefab);
		o.transform.position = from;
		Vector3 way = to - from;
		way.Normalize ();
		o.GetComponent<Rigidbody> ().velocity = way * speed;
		return o;
	}

	public static GameObject Player (float x, float z)
	{
		new GameObject ("BloodImage").AddComponent<Image> ().gameObject.AddComponent<Blood> ();
		var p = Make ("Player", x, 1, z, "Player", 1);
		p.AddComponent<JoyPad> ();
		p.AddComponent<FPSInputC> ();
		p.AddComponent<DamageDirectional> ();
		p.AddComponent<PlayerHP> ();
		return p;
	}

	public static void Ground (float y) => Make ("Ground", 0, y, 1000, radius: 0).layer = 13;

	public static void Bosspoints ()
	{
		for (int i = 0; i < 5; i++) Make ("Bosspoint", -10 * i, 0, -20, "Bosspoint");
	}

	// The parts every enemy prefab has.
	public static GameObject Enemy (string name, float x, float y, float z, int hp, int attack, int defence)
	{
		var e = Make (name, x, y, z, "Enemy", 1, true);
		e.AddComponent<EnemyHP> ().hp = hp;
		var init = e.AddComponent<EnemyInit> ();
		init.attack = attack;
		init.defence = defence;
		var damage = e.AddComponent<EnemyDamage> ();
		damage.EnemyType = 1;
		damage.particle = Make ("HitParticle", 0, 0, 0, "HitParticle", prefab: true);
		damage.DamageObj = Make ("DamageNumber", 0, 0, 0, "DamageNumber", prefab: true);
		damage.DamageObj.AddComponent<DamageDisp> ();
		e.AddComponent<HpDisp> ();
		e.AddComponent<NavMeshAgent> ();
		e.AddComponent<Animator> ();
		e.AddComponent<Rigidbody> ().mass = 100;
		return e;
	}

	public static GameObject Teddy (float x, float z)
	{
		var e = Enemy ("Teddy", x, 5, z, 30, 8, 0);
		e.AddComponent<Teddy> ().DamageCollision = Hit ("TeddyClaw", "PlayerDamage", 3);
		return Spawn (e);
	}

	public static GameObject PowerBot (float x, float z)
	{
		var e = Enemy ("PowerBot", x, 5, z, 20, 5, 0);
		var bot = e.AddComponent<PowerBot> ();
		bot.DamageCollision = Hit ("BotPunch", "PlayerDamage", 2);
		bot.Shot = Hit ("BotShot", "Shot", 0.5f);
		return Spawn (e);
	}

	public static GameObject Boss ()
	{
		var e = Enemy ("Boss", 0, 0, 0, 5, 10, 0);
		e.GetComponent<NavMeshAgent> ().speed = 20;
		e.AddComponent<Bot_boss> ().DamageCollision = Hit ("BossBlow", "PlayerDamage", 3);
		return Spawn (e);
	}

	// An enemy of EnemyType 0: the AI component keeps its health.
	public static GameObject Drone (float x, float z)
	{
		var e = Enemy ("Drone", x, 0, z, 0, 0, 0);
		e.GetComponent<EnemyDamage> ().EnemyType = 0;
		e.AddComponent<BreadcrumbAi.Ai> ().Health = 20;
		return Spawn (e);
	}

	// The player's shot prefab, tagged to hurt enemies.
	public static GameObject FireShot ()
	{
		var o = Make ("FireShot", 0, 0, 0, "AllDamage", 0.5f, true);
		o.AddComponent<Rigidbody> ();
		var shot = o.AddComponent<FireShot> ();
		shot.particle = Make ("ShotTrail", 0, 0, 0, "ShotTrail", prefab: true);
		shot.fieldparticle = Make ("FieldParticle", 0, 0, 0, "FieldParticle", prefab: true);
		return o;
	}

	// Reads a script's field, private or static, as the engine's inspector would show it.
	public static object Read<T> (T obj, string field) =>
		typeof (T).GetField (field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue (obj);

	public static void Run (float seconds)
	{
		for (float t = 0; t < seconds; t += 1 / 30f) Engine.Step (1 / 30f);
	}
}
