// Stand-in for the UnityEngine engine API (not Unity's code): MonoBehaviour — script messages
// found by reflection, coroutines (Coroutine, WaitForSeconds) and Invoke by method name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }

		// Calls the named method (any access level) after `time` scaled seconds.
		public void Invoke(string methodName, float time)
		{
			MethodInfo m = Method(GetType(), methodName, null);
			if (m == null) Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
			else EngineHost.invokes.Add(new EngineHost.InvokeCall { owner = this, name = methodName, method = m, at = Time.now + time });
		}
		public void CancelInvoke() { EngineHost.invokes.RemoveAll(c => ReferenceEquals(c.owner, this)); }

		internal override void EngineAwake() { Send("Awake"); }
		internal override void EngineEnable() { Send("OnEnable"); }
		internal override void EngineDisable() { Send("OnDisable"); }
		internal override void EngineDestroy() { Send("OnDestroy"); }

		// Calls the script's message if it declares one.
		internal void Send(string message, Type argType = null, object arg = null)
		{
			MethodInfo m = Method(GetType(), message, argType);
			if (m != null) Call(m, argType == null ? null : new[] { arg });
		}

		internal void Call(MethodInfo m, object[] args)
		{
			m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// The most derived declaration, public or not, up to (excluding) MonoBehaviour.
		static MethodInfo Method(Type type, string name, Type argType)
		{
			var key = (type, name, argType);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			Type[] args = argType == null ? Type.EmptyTypes : new[] { argType };
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}
	}

	// A running coroutine and the time its last WaitForSeconds waits until.
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double waitUntil;
		internal int lastFrame;
		internal bool done;

		internal Coroutine() { }

		// Runs to the next yield.
		internal void Step()
		{
			waitUntil = 0;
			if (!routine.MoveNext()) done = true;
			else if (routine.Current is WaitForSeconds w) waitUntil = Time.now + w.seconds;
		}

		internal bool Ready
		{
			get { return lastFrame < Time.frames && Time.now >= waitUntil - 1e-6; }
		}
	}

	// Waits the given scaled seconds.
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
