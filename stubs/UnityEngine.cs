// Stand-in for the Unity engine: only the members that the game's scripts call, each doing its
// work in the plainest way (no renderer, no sound device, no physics beyond moving and overlapping).
// Engine plays the engine's loop.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;
		public virtual string name { get; set; }

		/// <summary>
		/// Only a GameObject can be cloned here; a component throws on the cast. Unity clones a
		/// component's whole object and returns the copied component.
		/// </summary>
		public static Object Instantiate (Object original) => ((GameObject)original).Clone ();
		public static void Destroy (Object obj) => Engine.Destroy (obj);

		// A destroyed object compares equal to null and converts to false.
		static bool Alive (Object o) => (object)o != null && !o.m_Destroyed;
		public static implicit operator bool (Object o) => Alive (o);
		public static bool operator == (Object a, Object b) => Alive (a) ? ReferenceEquals (a, b) : !Alive (b);
		public static bool operator != (Object a, Object b) => !(a == b);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component> ();
		internal bool m_Active = true, m_InScene;
		public string tag = "Untagged";
		public int layer;

		public GameObject (string name) : this (name, true) { }

		internal GameObject (string name, bool inScene)
		{
			this.name = name;
			m_Components.Add (new Transform { gameObject = this });
			if (inScene) Engine.Add (this);
		}

		public Transform transform => (Transform)m_Components[0];
		public GameObject gameObject => this;
		public bool activeSelf => m_Active;
		internal bool Live => m_InScene && m_Active && !m_Destroyed;
		public bool CompareTag (string tag) => this.tag == tag;

		public T GetComponent<T> () => m_Components.OfType<T> ().FirstOrDefault ();
		public Component GetComponent (Type type) => m_Components.FirstOrDefault (type.IsInstanceOfType);
		/// <summary>
		/// Searches this object alone, since this stub has no child objects. Unity also searches
		/// the children.
		/// </summary>
		public T GetComponentInChildren<T> () => GetComponent<T> ();
		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));

		public Component AddComponent (Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (GetComponent (r.m_Type0) == null) AddComponent (r.m_Type0);
			var c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			m_Components.Add (c);
			if (Live) Engine.Wake (c);
			return c;
		}

		public void SetActive (bool value)
		{
			if (m_Active == value) return;
			m_Active = value;
			if (!m_InScene) return;
			foreach (var b in m_Components.OfType<Behaviour> ().ToArray ())
				if (!b.m_Awake) { if (value) Engine.Wake (b); }
				else if (b.enabled) Engine.Send (b, value ? "OnEnable" : "OnDisable");
		}

		// A copy with copies of every component, named "X(Clone)", woken in the scene.
		internal GameObject Clone ()
		{
			var o = new GameObject (name + "(Clone)", false) { tag = tag, layer = layer, m_Active = m_Active };
			o.m_Components.Clear ();
			foreach (var c in m_Components) {
				var k = c.Copy ();
				k.gameObject = o;
				o.m_Components.Add (k);
			}
			Engine.Add (o);
			return o;
		}

		public static GameObject Find (string name) => Engine.Objects.FirstOrDefault (o => o.Live && o.name == name);
		public static GameObject FindGameObjectWithTag (string tag) => FindGameObjectsWithTag (tag).FirstOrDefault ();
		/// <summary>
		/// A tag that is not defined simply matches nothing in this stub. Unity throws for an
		/// undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.Objects.Where (o => o.Live && o.tag == tag).ToArray ();
	}

	public class Component : Object
	{
		internal bool m_Awake, m_Started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public T GetComponentInChildren<T> () => gameObject.GetComponentInChildren<T> ();

		internal virtual Component Copy ()
		{
			var c = (Component)MemberwiseClone ();
			c.m_Awake = c.m_Started = c.m_Destroyed = false;
			return c;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;
		public bool enabled {
			get => m_Enabled;
			set {
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (m_Awake && gameObject.Live) Engine.Send (this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour { }

	// Overlaps are taken as spheres of this radius about the object's position.
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public void AddForce (Vector3 force, ForceMode mode) => velocity = velocity + force / mass;
	}

	/// <summary>
	/// Impulse is the only mode here. Unity also has Force, Acceleration and VelocityChange.
	/// </summary>
	public enum ForceMode { Impulse }

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		// Every caller casts straight down: a collider on a layer in the mask is level ground at its height.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			var ground = Engine.Objects.Where (o => o.Live && (layerMask >> o.layer & 1) != 0 && o.GetComponent<Collider> () != null)
				.Select (o => o.transform.position.y).Where (y => y <= origin.y && origin.y - y <= maxDistance).DefaultIfEmpty (float.NaN).Max ();
			hitInfo = new RaycastHit { point = new Vector3 (origin.x, ground, origin.z) };
			return !float.IsNaN (ground);
		}
	}

	// Walks straight to its destination at speed, turned the way it walks, on the layer-13 ground
	// below it, where the game's navmesh lies.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3? m_Destination;

		public bool SetDestination (Vector3 target)
		{
			m_Destination = target;
			return true;
		}

		internal void Move (float dt)
		{
			if (m_Destination == null) return;
			Vector3 way = m_Destination.Value - transform.position;
			way.y = 0;
			float length = way.magnitude;
			if (length < 1e-5f) return;
			Vector3 pos = transform.position + way * (Mathf.Min (speed * dt, length) / length);
			if (Physics.Raycast (pos, Vector3.down, out RaycastHit hit, float.MaxValue, 1 << 13)) pos.y = hit.point.y;
			transform.position = pos;
			transform.rotation = Quaternion.LookRotation (way);
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> m_Bools = new Dictionary<string, bool> ();
		public void SetBool (string name, bool value) => m_Bools[name] = value;
		public bool GetBool (string name) => m_Bools.TryGetValue (name, out bool v) && v;

		internal override Component Copy ()
		{
			var a = (Animator)base.Copy ();
			a.m_Bools = new Dictionary<string, bool> (m_Bools);
			return a;
		}
	}

	public class Animation : Behaviour { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		// No sound device here.
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	// The pad and buttons: the example and the tests set them in the player's place.
	public static class Input
	{
		static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float> ();
		/// <summary>
		/// An axis that was never set reads 0 here, and GetButton reads false. Unity throws for an
		/// input name that is not set up.
		/// </summary>
		public static float GetAxis (string name) => s_Axes.TryGetValue (name, out float v) ? v : 0;
		public static bool GetButton (string name) => GetAxis (name) != 0;
		public static void Set (string name, float value) => s_Axes[name] = value;
		internal static void Clear () => s_Axes.Clear ();
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine ("[log] " + message);
		public static void LogError (object message) => Console.Error.WriteLine ("[error] " + message);
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage (AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// Holds a single required type. Unity's RequireComponent also takes two or three types.
		/// </summary>
		public Type m_Type0;
		public RequireComponent (Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour { }
}
