// Stand-in for the Unity engine: the player loop the host drives (frames, messages, invokes, cloning, destruction, level loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal const float Step = 1f / 60;
		internal class Call { public MonoBehaviour mb; public string method; public float due; }
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<Call> invokes = new List<Call>();
		internal static readonly List<string[]> messages = new List<string[]>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static string pendingLevel;
		internal static bool inFixed;
		static float acc;

		public static Func<string, bool> SceneBuilder;
		public static List<Touch> Touches = new List<Touch>();
		public static HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
		public static Dictionary<string, float> Axes = new Dictionary<string, float>();
		public static Vector3 Acceleration;
		public static bool QuitRequested;
		public static List<string> Log = new List<string>();

		public static IEnumerable<GameObject> Objects { get { return all.Where(g => g.Live).ToList(); } }
		internal static IEnumerable<GameObject> Active { get { return all.Where(g => g.Live && g.activeInHierarchy); } }

		public static GameObject NewPrefab(string name) { return new GameObject(name, true); }
		public static void Register(string path, Object asset) { resources[path] = asset; }

		public static void Reset()
		{
			foreach (GameObject g in all) { g.dead = true; g.comps.ForEach(c => c.dead = true); }
			all.Clear(); doomed.Clear(); invokes.Clear(); messages.Clear(); resources.Clear(); Log.Clear();
			PlayerPrefs.prefs.Clear(); Touches.Clear(); KeysDown.Clear(); Axes.Clear(); Physics.Clear();
			Acceleration = Vector3.zero;
			pendingLevel = null;
			acc = 0;
			Time.timeScale = 1;
			Time.time = 0;
			Application.loadedLevelName = "";
			QuitRequested = false;
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Step); i > 0; i--) Frame();
		}

		public static void Frame()
		{
			// Queued messages are delivered here at the start of the next frame, to an object
			// looked up by name, whereas Unity's SendMessage runs the method immediately on the
			// object it is called on.
			string[][] q = messages.ToArray();
			messages.Clear();
			foreach (string[] m in q)
			{
				GameObject g = GameObject.Find(m[0]);
				if (g is null) Debug.Log("SendMessage: object " + m[0] + " not found");
				else foreach (MonoBehaviour b in g.comps.OfType<MonoBehaviour>().ToList()) Send(b, m[1], m[2]);
			}
			while (Tick(null)) { }
			acc += Time.deltaTime;
			inFixed = true;
			while (acc >= Time.fixedDeltaTime)
			{
				acc -= Time.fixedDeltaTime;
				Tick("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			inFixed = false;
			Tick("Update");
			foreach (Call c in invokes.Where(c => Time.time >= c.due).ToList())
			{
				if (c.mb.dead) invokes.Remove(c);
				else if (c.mb.gameObject.activeInHierarchy) { invokes.Remove(c); Send(c.mb, c.method); }
			}
			Tick("LateUpdate");
			while (doomed.Count > 0)
			{
				Object[] d = doomed.ToArray();
				doomed.Clear();
				foreach (Object o in d) Kill(o);
			}
			if (pendingLevel != null)
			{
				string n = pendingLevel;
				pendingLevel = null;
				foreach (GameObject g in Objects.Where(g => g.transform.parent is null && !g.keep)) Kill(g);
				Application.loadedLevelName = n;
				if (SceneBuilder == null || !SceneBuilder(n)) Debug.Log("no scene " + n + ": loaded empty");
			}
			Touches.Clear();
			KeysDown.Clear();
			Time.time += Time.deltaTime;
		}

		static bool Tick(string message)
		{
			bool started = false;
			foreach (MonoBehaviour b in Active.SelectMany(g => g.comps).OfType<MonoBehaviour>().ToList())
			{
				if (b.dead || !b.enabled || !b.gameObject.activeInHierarchy) continue;
				if (!b.started) { b.started = started = true; Send(b, "Start"); }
				if (message != null) Send(b, message);
			}
			return started;
		}

		internal static void Write(string line)
		{
			Log.Add(line);
			Console.WriteLine(line);
		}

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static MethodInfo Method(Type type, string name, int n)
		{
			if (methods.TryGetValue((type, name, n), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == n);
			return methods[(type, name, n)] = found;
		}

		internal static void Send(Component c, string name, params object[] args)
		{
			if (!(c is MonoBehaviour)) return;
			MethodInfo m = Method(c.GetType(), name, args.Length);
			if (m == null && args.Length > 0 && (m = Method(c.GetType(), name, 0)) != null) args = new object[0];
			if (m == null) return;
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		internal static void Wake(Component c)
		{
			if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
			if (c is Behaviour b && b.enabled && !c.dead) Send(c, "OnEnable");
		}

		internal static void Activate(GameObject g, bool on)
		{
			foreach (Component c in g.comps.ToList())
				if (on) Wake(c);
				else if (c.awoken && c is Behaviour b && b.enabled) Send(c, "OnDisable");
			foreach (Transform t in g.transform.Children.ToList())
				if (t.gameObject.activeSelf) Activate(t.gameObject, on);
		}

		static IEnumerable<GameObject> Tree(GameObject g) { return new[] { g }.Concat(g.transform.Children.ToList().SelectMany(t => Tree(t.gameObject))); }

		static void Kill(Object o)
		{
			if (o.dead) return;
			if (o is GameObject root)
			{
				List<GameObject> gs = Tree(root).ToList();
				List<Component> cs = gs.Where(g => g.Live).SelectMany(g => g.comps).Where(c => c.awoken).ToList();
				foreach (Component c in cs) if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Send(c, "OnDisable");
				foreach (Component c in cs) Send(c, "OnDestroy");
				if (!(root.transform.parent is null)) root.transform.parent.Children.Remove(root.transform);
				foreach (GameObject g in gs) { g.dead = true; g.comps.ForEach(c => c.dead = true); all.Remove(g); }
			}
			else if (!(o is Transform))
			{
				Component c = (Component)o;
				if (c.awoken && c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Send(c, "OnDisable");
				if (c.awoken) Send(c, "OnDestroy");
				c.dead = true;
				c.gameObject.comps.Remove(c);
			}
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> srcs = Tree(src).ToList();
			foreach (GameObject s in srcs)
			{
				var g = new GameObject(s.name) { tag = s.tag, layer = s.layer, active = s.active };
				map[s] = g;
				map[s.transform] = g.transform;
				foreach (Component c in s.comps.Skip(1))
				{
					var n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.go = g;
					g.comps.Add(n);
					map[c] = n;
				}
			}
			foreach (GameObject s in srcs)
				foreach (Component c in s.comps) CopyFields(c, map[c], map);
			var clone = (GameObject)map[src];
			clone.transform.parent = null;
			clone.name = src.name + "(Clone)";
			if (position != null) { clone.transform.position = position.Value; clone.transform.rotation = rotation.Value; }
			if (clone.activeInHierarchy) Activate(clone, true);
			return (Object)map[original];
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			// Copies every instance field not marked NonSerialized, including private fields
			// without SerializeField, and shares delegates and non-list System collections with
			// the original. Unity's Instantiate clones only the fields its serializer keeps.
			for (Type t = from.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(to, Copy(f.GetValue(from), map));
		}

		static object Copy(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v is Delegate || v.GetType().IsValueType) return v;
			if (map.TryGetValue(v, out object m)) return m;
			if (v is Object) return v;
			Type t = v.GetType();
			if (v is Array a)
			{
				var n = (Array)a.Clone();
				map[v] = n;
				for (int i = 0; i < n.Length; i++) n.SetValue(Copy(a.GetValue(i), map), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)Activator.CreateInstance(t);
				map[v] = l;
				foreach (object e in (IList)v) l.Add(Copy(e, map));
				return l;
			}
			if (!t.IsDefined(typeof(SerializableAttribute), false) || t.FullName.StartsWith("System.")) return v;
			object o = RuntimeHelpers.GetUninitializedObject(t);
			map[v] = o;
			CopyFields(v, o, map);
			return o;
		}
	}
}
