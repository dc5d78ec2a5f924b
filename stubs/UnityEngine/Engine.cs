// Stand-in for the Unity engine, not Unity: a plain copy of the members that the scripts in src/
// call, so that they build and run. The class Engine is the stand-in's own host part: it loads the
// scene built in code, runs frames, and hands on keys, touches and collisions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static readonly List<Touch> touches = new List<Touch>();
		public static int errors;
		internal static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static bool loaded;
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		// Unloads the scene: what it held is destroyed.
		public static void Reset()
		{
			foreach (var g in objects.ToArray()) g.Gone();
			objects.Clear(); routines.Clear(); doomed.Clear(); held.Clear(); heldBefore.Clear(); touches.Clear();
			loaded = false; errors = 0; Time.time = 0; Input.touches = new Touch[0];
			Screen.width = 1280; Screen.height = 720;
			PlayerPrefs.DeleteAll();
		}

		// Awake and OnEnable for every active object, once the scene's fields are wired.
		public static void Load()
		{
			loaded = true;
			foreach (var g in objects.ToArray()) g.Wake();
		}

		// The key is up from now on: holding it again is a new press.
		public static void Release(KeyCode key)
		{
			held.Remove(key);
			heldBefore.Remove(key);
		}

		public static GameObject Named(string name) => objects.FirstOrDefault(g => g.name == name);

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++) Frame();
		}

		public static void Frame()
		{
			Bury();
			Time.time += Time.deltaTime;
			Input.touches = touches.ToArray();
			touches.Clear();
			foreach (var b in Behaviours(false))
				if (!b.started && Runs(b)) { b.started = true; Send(b, "Start"); }
			Each("FixedUpdate");
			foreach (var g in objects.ToArray())
				if (g.activeSelf)
				{
					g.GetComponent<Rigidbody2D>()?.Step();
					g.GetComponent<Rigidbody>()?.Step();
				}
			Each("Update");
			foreach (var c in routines.ToArray())
				if (!Runs(c.owner, true) || !c.Step()) routines.Remove(c);
			Bury();
			heldBefore = new HashSet<KeyCode>(held);
		}

		// What was destroyed goes at the end of the frame, or before the next one when the host destroyed it.
		static void Bury()
		{
			foreach (var o in doomed.ToArray()) o.Gone();
			doomed.Clear();
		}

		// A collision between a and b begins or ends; each gets the other and the relative velocity.
		public static void Collide(GameObject a, GameObject b, Vector2 v, bool enter)
		{
			Touching(a, b, v, enter);
			Touching(b, a, -v, enter);
		}

		static void Touching(GameObject self, GameObject other, Vector2 v, bool enter)
		{
			if (!self.activeSelf) return;
			if (self.GetComponent<Rigidbody>() != null)
				self.SendMessage(enter ? "OnCollisionEnter" : "OnCollisionExit", new Collision { gameObject = other, relativeVelocity = v, contacts = new[] { new ContactPoint { normal = (self.transform.position - other.transform.position).normalized } } });
			else
				self.SendMessage(enter ? "OnCollisionEnter2D" : "OnCollisionExit2D", new Collision2D { gameObject = other, relativeVelocity = v });
		}

		// b enters or leaves a's trigger.
		public static void Trigger(GameObject a, GameObject b, bool enter)
		{
			if (a.activeSelf) a.SendMessage(enter ? "OnTriggerEnter2D" : "OnTriggerExit2D", b.GetComponent<Collider2D>());
			if (b.activeSelf) b.SendMessage(enter ? "OnTriggerEnter2D" : "OnTriggerExit2D", a.GetComponent<Collider2D>());
		}

		public static MethodInfo[] Methods(Type t, string name)
		{
			if (!methods.TryGetValue((t, name), out var m))
				methods[(t, name)] = m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy).Where(x => x.Name == name).ToArray();
			return m;
		}

		// Calls the method that takes these arguments, else the one that takes none, as Unity's messages do.
		public static object Send(Component c, string name, params object[] args)
		{
			var all = Methods(c.GetType(), name);
			var m = all.FirstOrDefault(x => Fits(x, args)) ?? all.FirstOrDefault(x => x.GetParameters().Length == 0);
			return m == null ? null : Call(c, m, m.GetParameters().Length == 0 ? new object[0] : args);
		}

		public static object Call(Component c, MethodInfo m, object[] args)
		{
			try
			{
				var r = m.Invoke(m.IsStatic ? null : c, args);
				if (r is IEnumerator e && c is MonoBehaviour b) b.StartCoroutine(e);
				return r;
			}
			catch (TargetInvocationException e) { Fail(e.InnerException); return null; }
		}

		internal static void Fail(Exception e)
		{
			errors++;
			Console.Error.WriteLine(e);
		}

		static bool Fits(MethodInfo m, object[] args)
		{
			var ps = m.GetParameters();
			return ps.Length == args.Length && ps.Zip(args, (p, a) => a == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(a)).All(x => x);
		}

		static IEnumerable<MonoBehaviour> Behaviours(bool startedOnly) =>
			objects.ToArray().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>().Where(b => !startedOnly || b.started);

		static bool Runs(MonoBehaviour b, bool disabledToo = false) => !b.destroyed && b.gameObject.activeSelf && (disabledToo || b.enabled);

		static void Each(string message)
		{
			foreach (var b in Behaviours(true))
				if (Runs(b)) Send(b, message);
		}
	}

	public class Object
	{
		internal bool destroyed;
		string ownName;
		public virtual string name { get => ownName; set => ownName = value; }

		public static void Destroy(Object o) => Engine.doomed.Add(o);
		// There is one scene, so nothing is unloaded.
		public static void DontDestroyOnLoad(Object o) { }

		/// <summary>
		/// Neither this nor the overrides send OnDisable or OnDestroy, unlike Unity's Destroy.
		/// </summary>
		internal virtual void Gone() => destroyed = true;

		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object x && this == x;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool on = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(transform);
			Engine.objects.Add(this);
			foreach (var t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		public GameObject gameObject => this;
		public bool activeSelf => on;

		[Obsolete("use activeSelf and SetActive")]
		public bool active { get => on; set => SetActive(value); }

		/// <summary>
		/// No OnDisable is sent on deactivation, and objects parented to this one stay active,
		/// whereas Unity runs OnDisable and children go inactive in the hierarchy.
		/// </summary>
		public void SetActive(bool value)
		{
			if (on == value) return;
			on = value;
			if (on) Wake();
			else Engine.routines.RemoveAll(c => c.owner.gameObject == this);
		}

		[Obsolete("use SetActive")]
		public void SetActiveRecursively(bool value)
		{
			SetActive(value);
			foreach (var g in Engine.objects.ToArray())
				if (g.transform.parent == transform) g.SetActiveRecursively(value);
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.on && g.name == name);

		public Component GetComponent(Type t) => components.FirstOrDefault(t.IsInstanceOfType);
		public Component[] GetComponents(Type t) => components.Where(t.IsInstanceOfType).ToArray();
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type t)
		{
			// Awake and OnEnable run here only once Engine.Load has run; in Unity they run as soon
			// as the component is added to an active object.
			var c = Attach((Component)Activator.CreateInstance(t));
			(c as MonoBehaviour)?.Wake();
			return c;
		}

		Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>
		/// When no component has the method, nothing happens, whereas Unity logs an error by
		/// default.
		/// </summary>
		public void SendMessage(string name, params object[] args)
		{
			foreach (var c in components.ToArray()) if (c is MonoBehaviour) Engine.Send(c, name, args);
		}

		internal void Wake()
		{
			foreach (var c in components.ToArray()) (c as MonoBehaviour)?.Wake();
		}

		internal override void Gone()
		{
			destroyed = true;
			foreach (var c in components) c.destroyed = true;
			Engine.objects.Remove(this);
			Engine.routines.RemoveAll(c => c.owner.gameObject == this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Component GetComponent(Type t) => gameObject.GetComponent(t);
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal override void Gone()
		{
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: changing it sends no OnEnable or OnDisable, unlike Unity's enabled
		/// property. A disabled behaviour only misses Start, FixedUpdate and Update.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			var c = new Coroutine { owner = this, routine = routine };
			if (c.Step()) Engine.routines.Add(c);
			return c;
		}

		/// <summary>
		/// Writes to standard output, whereas Unity's print goes to its log.
		/// </summary>
		public static void print(object message) => Console.WriteLine(message);

		internal void Wake()
		{
			if (!Engine.loaded || !gameObject.activeSelf) return;
			if (!awoken) { awoken = true; Engine.Send(this, "Awake"); }
			if (enabled && gameObject.activeSelf) Engine.Send(this, "OnEnable");
		}
	}

	// Every yielded value waits one frame.
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;

		internal bool Step()
		{
			try { return routine.MoveNext(); }
			catch (Exception e) { Engine.Fail(e); return false; }
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static readonly IEnumerator EmptyEnumerator = new object[0].GetEnumerator();
	}
}
