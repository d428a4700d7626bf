// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform): only the
// members the game's scripts and its start call, doing their plain work. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum HideFlags { None, DontSave }

	public class Object
	{
		public string name;
		public HideFlags hideFlags;
		internal bool destroyed;

		static bool Dead(Object o) { return o is null || o.destroyed; }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static T Instantiate<T>(T original) where T : Object
		{
			// Only a GameObject can be passed here. A component throws InvalidCastException, while
			// Unity's Instantiate copies the component's GameObject and returns the copied
			// component.
			return (T)(Object)Engine.Clone((GameObject)(Object)original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Clone((GameObject)original);
			copy.transform.position = position;
			return copy;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) { Engine.destroyQueue.Add(obj); }

		/// <summary>
		/// A component argument throws here, while Unity keeps the component's GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, kept, asset;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform, where Unity's constructor gives a plain
			// Transform.
			Attach(typeof(RectTransform));
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal Component Attach(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			Component component = Attach(typeof(T));
			Engine.Added(component);
			return (T)component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(); }

		public void SetActive(bool value) { activeSelf = value; }

		/// <summary>Active level objects whose name, or path, is the one asked for.</summary>
		public static GameObject Find(string name)
		{
			return Engine.Live().FirstOrDefault(g => g.activeInHierarchy && Engine.PathEndsWith(g, name));
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		/// <summary>The object itself always; a child whose own active flag is off is skipped with its subtree.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(gameObject, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found)
		{
			found.AddRange(go.components.OfType<T>());
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf)
					Collect(child.gameObject, found);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; !(t is null); t = t.parent)
			{
				T component = t.GetComponent<T>();
				if (component != null)
					return component;
			}
			return default(T);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
	}

	public class Transform : Component, IEnumerable
	{
		/// <summary>
		/// This is a plain field per object, so moving a parent leaves its children's position
		/// unchanged. In Unity, position is in world space and follows the parent.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }

		public void SetParent(Transform newParent)
		{
			if (!(parentTransform is null))
				parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (!(newParent is null))
				newParent.children.Add(this);
		}

		/// <summary>A path of child names, "a/b/c".</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
				if ((t = t.children.FirstOrDefault(c => c.gameObject.name == part)) is null)
					return null;
			return t;
		}

		public void Rotate(float x, float y, float z) { eulerAngles += new Vector3(x, y, z); }

		/// <summary>Over a copy, so callers may destroy or move children while iterating.</summary>
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}
}
