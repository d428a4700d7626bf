// Stand-in for the Unity engine's UI components and events: only the members the game's scripts
// and its start call. Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> calls = new List<Delegate>();

		/// <summary>A copy whose listeners bound to an engine object are bound to what remap gives for it.</summary>
		internal UnityEventBase Copy(Func<object, object> remap)
		{
			UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType());
			foreach (Delegate call in calls)
				copy.calls.Add(call.Target is Object ? Delegate.CreateDelegate(call.GetType(), remap(call.Target), call.Method) : call);
			return copy;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(Action call) { calls.Add(call); }

		public void Invoke() { foreach (Action call in calls.ToList()) call(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(Action<T0> call) { calls.Add(call); }

		public void Invoke(T0 arg) { foreach (Action<T0> call in calls.ToList()) call(arg); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Image : Graphic
	{
		public float fillAmount = 1f;
	}

	public class RawImage : Graphic
	{
		public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class InputField : Behaviour
	{
		public string text = string.Empty;
		public UnityEvent<string> onEndEdit = new UnityEvent<string>();
	}
}
