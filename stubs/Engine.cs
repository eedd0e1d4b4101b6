// Stand-in for the Unity engine's player loop: holds the scene, sends the scripts their messages
// frame by frame, moves rigidbodies and agents, and reports trigger overlaps.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> Objects = new List<GameObject> ();
		static readonly List<Object> s_Doomed = new List<Object> ();
		static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)> ();

		// An object outside the scene, for scripts to Instantiate from: it does not act itself.
		public static GameObject Prefab (string name) => new GameObject (name, false);

		internal static void Add (GameObject o)
		{
			o.m_InScene = true;
			Objects.Add (o);
			if (o.m_Active)
				foreach (var c in o.m_Components.ToArray ()) Wake (c);
		}

		internal static void Wake (Component c)
		{
			c.m_Awake = true;
			Send (c, "Awake");
			if (c is Behaviour b && b.enabled) Send (c, "OnEnable");
		}

		internal static void Send (Component c, string message, params object[] args) =>
			c.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke (c, BindingFlags.DoNotWrapExceptions, null, args, null);

		// Takes effect at the end of the frame.
		internal static void Destroy (Object obj)
		{
			if (obj != null && !s_Doomed.Contains (obj)) s_Doomed.Add (obj);
		}

		static IEnumerable<T> Live<T> () where T : Component =>
			Objects.Where (o => o.Live).SelectMany (o => o.m_Components.OfType<T> ()).Where (c => !c.m_Destroyed).ToArray ();

		static IEnumerable<Behaviour> Running () => Live<Behaviour> ().Where (b => b.enabled).ToArray ();

		// One frame of dt seconds.
		public static void Step (float dt)
		{
			Time.deltaTime = dt;
			foreach (var b in Running ().Where (b => !b.m_Started)) {
				b.m_Started = true;
				Send (b, "Start");
			}
			// Moves by velocity alone, with no gravity or collision response. Unity's rigidbodies
			// fall under gravity by default.
			foreach (var r in Live<Rigidbody> ()) r.transform.position = r.transform.position + r.velocity * dt;
			foreach (var a in Live<NavMeshAgent> ().Where (a => a.enabled)) a.Move (dt);
			Triggers ();
			// Only Start and Update are sent here. Unity also sends FixedUpdate and LateUpdate,
			// which this loop never calls.
			foreach (var b in Running ().Where (b => b.m_Started)) Send (b, "Update");
			Flush ();
		}

		static void Triggers ()
		{
			var cols = Live<Collider> ().ToList ();
			var touching = new HashSet<(Collider, Collider)> ();
			// Any two colliders on different objects that lie within their summed radii count as
			// touching, with no Rigidbody needed. Unity sends trigger messages only when one of
			// the pair has a Rigidbody.
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
					if (cols[i].gameObject != cols[j].gameObject &&
						Vector3.Distance (cols[i].transform.position, cols[j].transform.position) <= cols[i].radius + cols[j].radius)
						touching.Add ((cols[i], cols[j]));
			var old = s_Touching;
			s_Touching = touching;
			foreach (var (a, b) in touching.Except (old)) Tell ("OnTriggerEnter", a, b);
			foreach (var (a, b) in old.Except (touching).Where (p => p.Item1 && p.Item2)) Tell ("OnTriggerExit", a, b);
		}

		static void Tell (string message, Collider a, Collider b)
		{
			foreach (var m in a.gameObject.m_Components.OfType<MonoBehaviour> ().ToArray ()) Send (m, message, b);
			foreach (var m in b.gameObject.m_Components.OfType<MonoBehaviour> ().ToArray ()) Send (m, message, a);
		}

		static void Flush ()
		{
			for (int i = 0; i < s_Doomed.Count; i++) {
				var obj = s_Doomed[i];
				if (obj.m_Destroyed) continue;
				var g = obj as GameObject;
				var parts = g != null ? g.m_Components.ToArray () : new[] { (Component)obj };
				foreach (var c in parts) {
					if (c.m_Awake && c is Behaviour b && b.enabled && c.gameObject.Live) Send (c, "OnDisable");
					if (c.m_Awake) Send (c, "OnDestroy");
					c.m_Destroyed = true;
					if (g == null) c.gameObject.m_Components.Remove (c);
				}
				obj.m_Destroyed = true;
				if (g != null) Objects.Remove (g);
			}
			s_Doomed.Clear ();
		}

		// Destroys the whole scene, for a new one.
		public static void Clear ()
		{
			foreach (var o in Objects) Destroy (o);
			Flush ();
			Objects.Clear ();
			s_Touching.Clear ();
			Input.Clear ();
		}
	}
}
