// Stand-in for the UnityEngine engine API (not Unity's code): Collider, BoxCollider, Rigidbody,
// Collision, and a plain overlap pass that sends the trigger and collision messages.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
	}

	// Axis-aligned box at transform.position + center; localScale and rotation are ignored.
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	// Bodies are not simulated; the flags are kept.
	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	// What OnCollisionEnter receives: the other object.
	public class Collision
	{
		readonly Collider other;

		internal Collision(Collider other) { this.other = other; }

		public GameObject gameObject { get { return other.gameObject; } }
	}

	// Run by EngineHost.Frame after LateUpdate.
	internal static class PhysicsPass
	{
		struct Contact
		{
			public BoxCollider a, b;
			public bool trigger;
		}

		static List<Contact> contacts = new List<Contact>();

		internal static void Clear() { contacts.Clear(); }

		internal static void Step()
		{
			List<BoxCollider> boxes = EngineHost.FindAll<BoxCollider>();
			var now = new List<Contact>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
					if (Overlap(boxes[i], boxes[j]) && !SameBody(boxes[i], boxes[j]))
						now.Add(new Contact { a = boxes[i], b = boxes[j], trigger = boxes[i].isTrigger || boxes[j].isTrigger });

			var old = contacts;
			contacts = new List<Contact>();
			foreach (Contact c in old)
			{
				int k = now.FindIndex(n => Same(n, c));
				if (k >= 0) { contacts.Add(c); now.RemoveAt(k); }
				else if (c.trigger)
				{
					Send(c.a, "OnTriggerExit", c.b);
					Send(c.b, "OnTriggerExit", c.a);
				}
			}
			foreach (Contact c in now)
			{
				contacts.Add(c);
				if (c.trigger)
				{
					Send(c.a, "OnTriggerEnter", c.b);
					Send(c.b, "OnTriggerEnter", c.a);
				}
				else
				{
					Send(c.a, "OnCollisionEnter", c.b);
					Send(c.b, "OnCollisionEnter", c.a);
				}
			}
		}

		static bool Same(Contact x, Contact y)
		{
			return (ReferenceEquals(x.a, y.a) && ReferenceEquals(x.b, y.b)) || (ReferenceEquals(x.a, y.b) && ReferenceEquals(x.b, y.a));
		}

		static bool Overlap(BoxCollider p, BoxCollider q)
		{
			Vector3 d = (p.transform.position + p.center) - (q.transform.position + q.center);
			return Mathf.Abs(d.x) * 2 < Mathf.Abs(p.size.x) + Mathf.Abs(q.size.x)
				&& Mathf.Abs(d.y) * 2 < Mathf.Abs(p.size.y) + Mathf.Abs(q.size.y)
				&& Mathf.Abs(d.z) * 2 < Mathf.Abs(p.size.z) + Mathf.Abs(q.size.z);
		}

		// Colliders of one object, or under one Rigidbody, do not touch each other (as in Unity).
		static bool SameBody(Collider p, Collider q)
		{
			if (ReferenceEquals(p.go, q.go)) return true;
			Rigidbody rp = Body(p), rq = Body(q);
			return rp != null && ReferenceEquals(rp, rq);
		}

		static Rigidbody Body(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.parentT)
			{
				Rigidbody r = t.go.GetComponent<Rigidbody>();
				if (r != null) return r;
			}
			return null;
		}

		// To the MonoBehaviours on the collider's own object (disabled ones too, as in Unity).
		static void Send(Collider to, string message, Collider other)
		{
			if (to.destroyed || to.go.destroyed) return;
			bool collision = message == "OnCollisionEnter";
			foreach (Component c in to.go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed)
				{
					if (collision) mb.Send(message, typeof(Collision), new Collision(other));
					else mb.Send(message, typeof(Collider), other);
				}
		}
	}
}
