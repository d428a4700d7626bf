// Stand-in for the Unity engine's player loop (Awake, Start, Update, LateUpdate, coroutines, the
// end-of-frame Destroy), its level loading and Instantiate, plus a host loop that reads commands
// from standard input in place of the screen and the keyboard. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>One frame is this much game time.</summary>
		public const float FrameTime = 1f / 60f;

		internal static int frame;
		internal static int pendingLevel = -1;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static readonly HashSet<string> shaders = new HashSet<string>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static readonly List<Component> pendingAwake = new List<Component>();
		static readonly List<Routine> routines = new List<Routine>();
		static bool building;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float until;
		}

		public static void RegisterLevel(int index, Action builder) { levels[index] = builder; }

		public static void RegisterResource(string name, GameObject asset) { resources[name] = MakeAsset(asset); }

		public static void RegisterShader(string name) { shaders.Add(name); }

		/// <summary>Makes a hierarchy an asset (a prefab): outside the level, with no Awake or Update.</summary>
		public static GameObject MakeAsset(GameObject root)
		{
			foreach (GameObject go in Tree(root))
			{
				go.asset = true;
				pendingAwake.RemoveAll(c => c.gameObject == go);
			}
			return root;
		}

		/// <summary>Clears every object and all engine state (between tests).</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList())
				Kill(go);
			foreach (IDictionary table in new IDictionary[] { prefs, resources, levels })
				table.Clear();
			destroyQueue.Clear(); pendingAwake.Clear(); routines.Clear(); shaders.Clear(); keys.Clear();
			frame = 0;
			pendingLevel = -1;
		}

		internal static List<GameObject> Live() { return objects.Where(g => !g.asset && !g.destroyed).ToList(); }

		static IEnumerable<GameObject> Tree(GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform)
				foreach (GameObject go in Tree(child.gameObject))
					yield return go;
		}

		static string Path(GameObject go)
		{
			Transform parent = go.transform.parent;
			return parent is null ? go.name : Path(parent.gameObject) + "/" + go.name;
		}

		internal static bool PathEndsWith(GameObject go, string name)
		{
			string path = Path(go);
			return path == name || path.EndsWith("/" + name);
		}

		internal static void Added(Component component)
		{
			if (building)
				pendingAwake.Add(component);
			else
				Call(component, "Awake");
		}

		static void Call(Component component, string method)
		{
			MethodInfo m = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			if (m == null || !(component is MonoBehaviour))
				return;
			try { m.Invoke(component, null); }
			catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		public static void Frame()
		{
			LoadPending();
			frame++;
			List<MonoBehaviour> live = Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in live)
				if (!b.started && Runs(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			foreach (string method in new[] { "Update", "LateUpdate" })
				foreach (MonoBehaviour b in live)
					if (b.started && Runs(b))
						Call(b, method);
			// Coroutines resume after LateUpdate here. Unity resumes yield null and WaitForSeconds
			// after Update and before LateUpdate.
			foreach (Routine r in routines.ToList())
				if (frame >= r.frame && Time.time >= r.until - 1e-4f)
					Step(r);
			keys.Clear();
			foreach (Object o in destroyQueue.ToList())
				Kill(o);
			destroyQueue.Clear();
			LoadPending();
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			bool more = false;
			// Only a destroyed owner stops a routine. Unity also stops coroutines when the owner's
			// GameObject is deactivated.
			if (r.owner != null)
			{
				try { more = r.body.MoveNext(); }
				catch (Exception e) { Console.WriteLine(e); }
			}
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			r.frame = frame + 1;
			r.until = r.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
		}

		static void Kill(Object obj)
		{
			obj.destroyed = true;
			// A destroyed component stays in its GameObject's list, so GetComponent can still
			// return it, whereas Unity removes it.
			if (!(obj is GameObject root))
				return;
			foreach (GameObject go in Tree(root).ToList())
			{
				go.destroyed = true;
				go.components.ForEach(c => c.destroyed = true);
				objects.Remove(go);
			}
			root.transform.SetParent(null);
		}

		static void LoadPending()
		{
			if (pendingLevel < 0)
				return;
			int level = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject go in Live())
				if (go.transform.parent is null && !go.kept)
					Kill(go);
			building = true;
			levels[level]();
			building = false;
			List<Component> awake = pendingAwake.ToList();
			pendingAwake.Clear();
			awake.ForEach(c => Call(c, "Awake"));
		}

		/// <summary>
		/// Copies a hierarchy, the root named "name(Clone)". Public fields are copied, lists as new
		/// lists, and references into the copied hierarchy (event listeners' targets too) point at the copies.
		/// </summary>
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, map);
			copy.name = original.name + "(Clone)";
			// Only public fields are copied. Unity also copies private fields marked
			// SerializeField and skips public ones marked NonSerialized.
			foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component))
				foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					if (f.DeclaringType != typeof(Object))
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			foreach (Object o in map.Values)
				if (o is Component c)
					Added(c);
			return copy;
		}

		static GameObject Copy(GameObject from, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject to = new GameObject(from.name) { activeSelf = from.activeSelf };
			to.transform.SetParent(parent);
			map[from] = to;
			map[from.transform] = to.transform;
			foreach (Component c in from.components.Skip(1))
				map[c] = to.Attach(c.GetType());
			foreach (Transform child in from.transform)
				Copy(child.gameObject, to.transform, map);
			return to;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is UnityEventBase e)
				return e.Copy(target => Remap(target, map));
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		// The host loop: one command a line, each running at least one frame.

		public static void Run(TextReader input)
		{
			Frame();
			string line;
			while ((line = input.ReadLine()) != null)
			{
				string[] words = line.Trim().Split(' ', 2);
				string rest = words.Length > 1 ? words[1] : string.Empty;
				switch (words[0])
				{
					case "click": Click(rest); break;
					case "type":
						string[] field = rest.Split(' ', 2);
						Type(field[0], field.Length > 1 ? field[1] : string.Empty);
						break;
					case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), rest)); break;
					case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); break;
					case "show": Show(); break;
					default: Console.WriteLine("commands: click NAME, type NAME TEXT, key K, wait S, show"); break;
				}
			}
		}

		internal static IEnumerable<T> Active<T>() { return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()); }

		/// <summary>Presses the active, enabled Button whose path ends with name or whose label reads name.</summary>
		public static void Click(string name)
		{
			Button button = Active<Button>().FirstOrDefault(b => b.enabled
				&& (PathEndsWith(b.gameObject, name) || b.GetComponentInChildren<Text>()?.text == name));
			if (button == null)
				Console.WriteLine("no button " + name);
			else
				button.onClick.Invoke();
			Frame();
		}

		/// <summary>Fills an InputField and fires its end-edit event.</summary>
		public static void Type(string name, string text)
		{
			InputField field = Active<InputField>().FirstOrDefault(f => PathEndsWith(f.gameObject, name));
			if (field == null)
				Console.WriteLine("no input field " + name);
			else
			{
				field.text = text;
				field.onEndEdit.Invoke(text);
			}
			Frame();
		}

		/// <summary>Presses keys for one frame.</summary>
		public static void Key(params KeyCode[] pressed)
		{
			keys.UnionWith(pressed);
			Frame();
		}

		public static void Wait(float seconds)
		{
			for (int i = Math.Max(1, (int)Math.Round(seconds / FrameTime)); i > 0; i--)
				Frame();
		}

		public static void Show()
		{
			foreach (Component c in Active<Component>())
			{
				string text = c is Text t ? t.text : c is TextMesh m ? m.text : c is InputField f ? f.text : null;
				if (text != null)
					Console.WriteLine(Path(c.gameObject) + ": " + text.Replace("\n", "\\n"));
			}
			Frame();
		}
	}
}
