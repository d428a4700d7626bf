// Stand-in for the Unity engine's services (input, preferences, logging, application, resources,
// coroutine yields) and the plain physics and rendering components the game's scripts call. Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Web;

namespace UnityEngine
{
	public enum KeyCode { A, S, D, UpArrow, DownArrow }

	public enum ForceMode { Acceleration }

	/// <summary>A key the host presses is down, and held, for that frame.</summary>
	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Engine.keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	/// <summary>Kept in memory.</summary>
	public static class PlayerPrefs
	{
		public static string GetString(string key, string defaultValue) { return Engine.prefs.TryGetValue(key, out object v) ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { Engine.prefs[key] = value; }
		public static int GetInt(string key, int defaultValue) { return Engine.prefs.TryGetValue(key, out object v) ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { Engine.prefs[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Application
	{
		/// <summary>At the end of the frame every level object not kept is destroyed and level index is built.</summary>
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.resources.TryGetValue(path, out Object asset) ? asset : null; }
	}

	public class WWW
	{
		/// <summary>UTF-8, with '+' for spaces.</summary>
		public static string EscapeURL(string s) { return HttpUtility.UrlEncode(s); }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "PC"; } }
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	[AttributeUsage(AttributeTargets.Field)]
	public class MultilineAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Engine.Active<Camera>().FirstOrDefault(); }
		}
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class Animator : Behaviour
	{
		/// <summary>Every trigger set, in order.</summary>
		public List<string> triggers = new List<string>();

		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public class Rigidbody : Component
	{
		public float maxAngularVelocity = 7f;
		public Vector3 angularVelocity;

		/// <summary>Acceleration: adds torque x deltaTime, capped at maxAngularVelocity.</summary>
		public void AddRelativeTorque(Vector3 torque, ForceMode mode)
		{
			angularVelocity += torque * Time.deltaTime;
			float speed = Vector3.Distance(angularVelocity, new Vector3());
			if (speed > maxAngularVelocity)
				angularVelocity = angularVelocity * (maxAngularVelocity / speed);
		}
	}

	public class Renderer : Component
	{
		Material own;

		/// <summary>The renderer's own material, made when first read.</summary>
		public Material material { get { return own ?? (own = new Material(null)); } }
	}

	public class Material : Object
	{
		readonly Dictionary<int, float> floats = new Dictionary<int, float>();

		public Material(Shader shader) { }

		public void SetFloat(int nameID, float value) { floats[nameID] = value; }
		public float GetFloat(int nameID) { return floats.TryGetValue(nameID, out float value) ? value : 0f; }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

		/// <summary>Only shaders the host registered exist.</summary>
		public static Shader Find(string name) { return Engine.shaders.Contains(name) ? new Shader { name = name } : null; }

		public static int PropertyToID(string name)
		{
			if (!ids.TryGetValue(name, out int id))
				ids[name] = id = ids.Count + 1;
			return id;
		}
	}
}

namespace UnityEngine.PostProcessing
{
	public static class GraphicsUtils
	{
		public static void Destroy(Object obj) { Object.Destroy(obj); }
	}
}
