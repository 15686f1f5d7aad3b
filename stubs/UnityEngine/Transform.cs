// Stand-in for the engine's Transform: local position, rotation and scale under a parent chain,
// world values derived from it, Find by path and enumeration of children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentref;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get => parentref; set => SetParent(value, true); }
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position; Quaternion rot = rotation;
			parentref?.children.Remove(this);
			parentref = p;
			p?.children.Add(this);
			// Here only position and rotation stay; the engine also adjusts localScale to keep the
			// world scale.
			if (worldPositionStays) { position = pos; rotation = rot; }
			World.Activated(gameObject);
		}

		public Vector3 position
		{
			get => parentref == null ? localPosition : parentref.position + parentref.rotation * Vector3.Scale(parentref.lossyScale, localPosition);
			set
			{
				if (parentref == null) { localPosition = value; return; }
				Vector3 l = Quaternion.Inverse(parentref.rotation) * (value - parentref.position), s = parentref.lossyScale;
				localPosition = new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get => parentref == null ? localRotation : parentref.rotation * localRotation;
			set => localRotation = parentref == null ? value : Quaternion.Inverse(parentref.rotation) * value;
		}

		public Vector3 lossyScale => parentref == null ? localScale : Vector3.Scale(parentref.lossyScale, localScale);
		public Vector3 forward => rotation * Vector3.forward;

		// A child by name, or by a path of names separated by '/'.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part && !c.destroyed) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
	}
}
