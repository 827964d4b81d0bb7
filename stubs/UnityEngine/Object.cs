// Stand-in for the UnityEngine engine API (not Unity's code): UnityEngine.Object — names, the
// "destroyed equals null" rule, Destroy (end of frame) and Instantiate (whole-hierarchy clone).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal string objName = "";
		internal bool destroyed;

		public string name
		{
			get { return this is Component c ? c.go.objName : objName; }
			set { if (this is Component c) c.go.objName = value; else objName = value; }
		}

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		public static void Destroy(Object obj) { EngineHost.QueueDestroy(obj); }

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			Transform src = Source(original).transform;
			return (T)Clone(original, parent, src.localPosition, src.localRotation);
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Clone(original, null, position, rotation);
		}

		/// <summary>
		/// Only a GameObject or a component can be cloned in this stub; any other Object, such as a
		/// ScriptableObject or a material, throws here, while Unity can instantiate those as well.
		/// </summary>
		static GameObject Source(Object original)
		{
			if (original is Component c) return c.go;
			if (original is GameObject g) return g;
			throw new ArgumentException("The stand-in only instantiates GameObjects and components.");
		}

		// Builds the copy inactive to the lifecycle, copies fields, places it, then activates it
		// (Awake runs after the fields are set, as with a loaded prefab).
		static Object Clone(Object original, Transform parent, Vector3 localPos, Quaternion localRot)
		{
			GameObject src = Source(original);
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(src, map);
			root.objName = src.objName + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			if (parent != null) root.transform.Attach(parent);
			root.transform.localPos = localPos;
			root.transform.localRot = localRot;
			EngineHost.Refresh(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.objName, src.activeSelf);
			map[src] = go;
			RectTransform st = (RectTransform)src.transform, gt = (RectTransform)go.transform;
			map[st] = gt;
			gt.localPos = st.localPos;
			gt.localRot = st.localRot;
			gt.scale = st.scale;
			gt.size = st.size;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.go = go;
				go.components.Add(nc);
				if (c is Behaviour b) ((Behaviour)nc).enabledFlag = b.enabledFlag;
				map[c] = nc;
			}
			foreach (Transform child in st.children)
				CloneTree(child.go, map).transform.Attach(gt);
			return go;
		}

		// Copies what Unity serializes: public and [SerializeField] instance fields of copyable types.
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Copyable(f.FieldType))
						f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static bool Copyable(Type t)
		{
			// Every value type counts as copyable here, including custom structs without
			// [Serializable], which Unity's serializer skips and so would not copy onto the clone.
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Copyable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Copyable(t.GetGenericArguments()[0]);
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly
				&& !typeof(Delegate).IsAssignableFrom(t);
		}

		// References into the cloned hierarchy are remapped; [Serializable] classes are copied deeply.
		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Array a)
			{
				Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
				return na;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				var nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) nl.Add(CopyValue(e, map));
				return nl;
			}
			Type t = v.GetType();
			object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, copy, map);
			return copy;
		}
	}
}
