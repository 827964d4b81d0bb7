// Stand-in for the Unity engine's player loop (not Unity's code, not Unity API): the host side of
// the stand-in. The host registers scenes, runs frames and acts as the player (buttons, tilt).
// It also keeps the engine's state: the scene's objects, coroutines, invokes, pending destroys.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal sealed class InvokeCall
		{
			internal MonoBehaviour owner;
			internal string name;
			internal MethodInfo method;
			internal double at;
		}

		// Every line printed by Debug.Log*, Application.* and the SDK stand-in.
		public static readonly List<string> Log = new List<string>();
		public static bool QuitRequested;

		// The current scene's root objects, in hierarchy order.
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeCall> invokes = new List<InvokeCall>();
		static readonly List<Object> toDestroy = new List<Object>();
		internal static int currentScene = -1, pendingScene = -1;

		// Drops every object (without their OnDisable/OnDestroy), the scene list, log, time, tilt, quit flag.
		public static void Reset()
		{
			foreach (GameObject go in roots) MarkDestroyed(go);
			roots.Clear();
			scenes.Clear();
			ClearSceneState();
			currentScene = pendingScene = -1;
			Log.Clear();
			Time.now = Time.unscaledNow = 0;
			Time.frames = 0;
			Time.scale = 1f;
			Input.acceleration = Vector3.zero;
			QuitRequested = false;
		}

		// The build index is the order of adding.
		public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

		// Loads at once: the old scene's objects are destroyed, then the scene's build method runs.
		public static void LoadScene(int index)
		{
			pendingScene = -1;
			while (roots.Count > 0) DestroyNow(roots[0]);
			ClearSceneState();
			currentScene = index;
			scenes[index].build();
		}

		// What a scene leaves running: coroutines, invokes, pending destroys, contacts.
		static void ClearSceneState()
		{
			coroutines.Clear();
			invokes.Clear();
			toDestroy.Clear();
			PhysicsPass.Clear();
		}

		// One frame of 1/30 s: Start, Update, coroutines, invokes, LateUpdate, physics, destroys, scene load.
		public static void Frame()
		{
			Time.frames++;
			Time.now += Time.Frame * Time.scale;
			Time.unscaledNow += Time.Frame;
			foreach (MonoBehaviour mb in Running())
				if (!mb.started && Live(mb))
				{
					mb.started = true;
					mb.Send("Start");
				}
			foreach (MonoBehaviour mb in Running())
				if (mb.started && Live(mb)) mb.Send("Update");
			RunCoroutines();
			RunInvokes();
			foreach (MonoBehaviour mb in Running())
				if (mb.started && Live(mb)) mb.Send("LateUpdate");
			PhysicsPass.Step();
			RunDestroys();
			if (pendingScene >= 0) LoadScene(pendingScene);
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++) Frame();
		}

		// ceil(seconds * 30) frames, whatever the time scale.
		public static void RunSeconds(float seconds) { RunFrames((int)Math.Ceiling(seconds * 30.0 - 1e-4)); }

		// Presses the n-th (0-based) Button of that name that is active, enabled and interactable.
		public static bool Click(string name, int n = 0)
		{
			List<Button> hits = FindAll<Button>().FindAll(b => b.name == name && b.enabled && b.interactable);
			if (n < 0 || n >= hits.Count) return false;
			hits[n].onClick.Invoke();
			return true;
		}

		public static bool PointerDown(string name) { return Pointer(name, EventTriggerType.PointerDown); }
		public static bool PointerUp(string name) { return Pointer(name, EventTriggerType.PointerUp); }

		static bool Pointer(string name, EventTriggerType type)
		{
			EventTrigger trigger = Find<EventTrigger>(name);
			if (trigger == null) return false;
			foreach (EventTrigger.Entry e in trigger.triggers.ToArray())
				if (e.eventID == type) e.callback.Invoke(new PointerEventData());
			return true;
		}

		// Sets the value of the active, interactable Dropdown of that name.
		public static bool Select(string name, int value)
		{
			Dropdown d = FindAll<Dropdown>().Find(x => x.name == name && x.enabled && x.interactable);
			if (d == null) return false;
			d.value = value;
			return true;
		}

		public static void SetTilt(float x) { Input.acceleration = new Vector3(x, 0, 0); }

		public static void Print(string line)
		{
			Console.WriteLine(line);
			Log.Add(line);
		}

		// Components on the scene's live objects (active in hierarchy unless includeInactive), in hierarchy order.
		public static List<T> FindAll<T>(bool includeInactive = false) where T : Component
		{
			var list = new List<T>();
			foreach (GameObject go in roots.ToArray()) go.Collect(list, includeInactive);
			return list;
		}

		// The first active (and, for a Behaviour, enabled) component of that type on an object of that name.
		public static T Find<T>(string name) where T : Component
		{
			return FindAll<T>().Find(c => c.name == name && (!(c is Behaviour b) || b.enabled));
		}

		// ---- engine internals ----

		static bool Live(Behaviour b) { return !b.destroyed && b.isActiveAndEnabled; }

		static List<MonoBehaviour> Running() { return FindAll<MonoBehaviour>().FindAll(mb => mb.enabled); }

		// Brings the lifecycle in line with activeInHierarchy for go and its children:
		// Awake (once) and OnEnable on activation, OnDisable (and coroutines stopped) on deactivation.
		internal static void Refresh(GameObject go)
		{
			if (go.destroyed) return;
			bool now = go.activeInHierarchy;
			if (now != go.activeCached)
			{
				go.activeCached = now;
				foreach (Component c in go.components.ToArray())
				{
					if (go.activeCached != now) break;
					if (!(c is Behaviour b) || b.destroyed) continue;
					if (now) Wake(b);
					else
					{
						Disable(b);
						if (b is MonoBehaviour mb) StopCoroutines(mb);
					}
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.go);
		}

		// Awake if not yet, then OnEnable if enabled.
		internal static void Wake(Behaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				b.EngineAwake();
			}
			if (!b.destroyed && b.enabledFlag && !b.enableCalled && b.go.activeCached)
			{
				b.enableCalled = true;
				b.EngineEnable();
			}
		}

		static void Disable(Behaviour b)
		{
			if (!b.enableCalled) return;
			b.enableCalled = false;
			b.EngineDisable();
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!b.awoken || !b.go.activeCached) return;
			if (b.enabledFlag) Wake(b);
			else Disable(b);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, System.Collections.IEnumerator routine)
		{
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine, lastFrame = Time.frames };
			coroutines.Add(co);
			co.Step();
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines)
				if (ReferenceEquals(co.owner, owner)) co.done = true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.owner.destroyed) co.done = true;
				if (!co.done && co.Ready)
				{
					co.lastFrame = Time.frames;
					co.Step();
				}
			}
			coroutines.RemoveAll(co => co.done);
		}

		static void RunInvokes()
		{
			foreach (InvokeCall call in invokes.ToArray())
			{
				if (!invokes.Contains(call)) continue;
				if (call.owner.destroyed) { invokes.Remove(call); continue; }
				if (Time.now < call.at - 1e-6) continue;
				invokes.Remove(call);
				call.owner.Call(call.method, null);
			}
		}

		internal static void QueueDestroy(Object obj)
		{
			if (!Object.IsNull(obj)) toDestroy.Add(obj);
		}

		static void RunDestroys()
		{
			while (toDestroy.Count > 0)
			{
				Object obj = toDestroy[0];
				toDestroy.RemoveAt(0);
				if (obj.destroyed) continue;
				if (obj is GameObject go) DestroyNow(go);
				else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				else if (obj is Component c)
				{
					Kill(c);
					c.go.components.Remove(c);
				}
				else obj.destroyed = true;
			}
		}

		// OnDisable and OnDestroy for the object and its children, then it leaves the hierarchy.
		static void DestroyNow(GameObject go)
		{
			Kill(go);
			Transform t = go.transform;
			if (t.parentT != null) t.parentT.children.Remove(t);
			else roots.Remove(go);
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Component c in go.components.ToArray()) Kill(c);
			foreach (Transform child in go.transform.children.ToArray()) Kill(child.go);
			go.destroyed = true;
			go.activeCached = false;
		}

		static void Kill(Component c)
		{
			if (c.destroyed) return;
			if (c is Behaviour b)
			{
				Disable(b);
				if (b.awoken) b.EngineDestroy();
			}
			c.destroyed = true;
		}

		static void MarkDestroyed(GameObject go)
		{
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed(child.go);
			go.destroyed = true;
		}
	}
}
