// Stand-in for the UnityEngine engine API (not Unity's code): Transform and RectTransform.
// Simplification: world position = parent's world position + localPosition (rotation and scale
// are not composed into positions); world rotation = parent's rotation * localRotation.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 scale = Vector3.one;
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.position + localPos; }
			set { localPos = parentT == null ? value : value - parentT.position; }
		}
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Quaternion rotation
		{
			get { return parentT == null ? localRot : Quaternion.Mul(parentT.rotation, localRot); }
			set { localRot = parentT == null ? value : Quaternion.Mul(Quaternion.Inverse(parentT.rotation), value); }
		}
		public Vector3 localScale { get { return scale; } set { scale = value; } }

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 wp = position;
			Quaternion wr = rotation;
			Attach(p);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
			}
			EngineHost.Refresh(go);
		}

		// Moves this object in the hierarchy (a root is appended to the scene's roots).
		internal void Attach(Transform p)
		{
			if (parentT != null) parentT.children.Remove(this);
			else EngineHost.roots.Remove(go);
			parentT = p;
			if (p != null) p.children.Add(this);
			else EngineHost.roots.Add(go);
		}
	}

	public class RectTransform : Transform
	{
		internal Vector2 size;

		internal RectTransform() { }

		public Vector2 sizeDelta { get { return size; } set { size = value; } }
	}
}
