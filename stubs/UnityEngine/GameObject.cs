// Stand-in for the UnityEngine engine API (not Unity's code): GameObject — components,
// activation (which drives Awake/OnEnable/OnDisable) and component lookup.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeFlag = true;
		// The activeInHierarchy the lifecycle last acted on.
		internal bool activeCached;
		readonly RectTransform tr;

		public GameObject(string name) : this(name, true)
		{
			activeCached = true;
		}

		// Engine-internal: a new root object in the current scene, not yet seen by the lifecycle.
		internal GameObject(string name, bool active)
		{
			objName = name;
			activeFlag = active;
			tr = new RectTransform();
			tr.go = this;
			components.Add(tr);
			EngineHost.roots.Add(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy { get { return activeFlag && (tr.parentT == null || tr.parentT.go.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			activeFlag = value;
			EngineHost.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type)
		{
			var comp = (Component)Activator.CreateInstance(type, true);
			comp.go = this;
			components.Add(comp);
			if (activeCached && comp is Behaviour b) EngineHost.Wake(b);
			return comp;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}

		// Depth-first, parent before children, in child order.
		internal void Collect<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components)
				if (c is T t) list.Add(t);
			foreach (Transform child in tr.children)
				child.go.Collect(list, includeInactive);
		}
	}
}
