// Stands in for Unity's Transform: the hierarchy (parent, children) and local and world position, rotation and scale.
// World position = parent's position + parent's world scale * local position (rotation is held, not applied to positions).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 lossyScale { get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.position + Vector3.Scale(m_parent.lossyScale, localPosition); }
			set { localPosition = m_parent == null ? value : Divide(value - m_parent.position, m_parent.lossyScale, localPosition); }
		}
		public Quaternion rotation
		{
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		// As in Unity, a new parent keeps the world position, rotation and scale.
		public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
		internal void SetParent(Transform p, bool keepWorld)
		{
			if (p == m_parent) return;
			bool was = go.activeInHierarchy;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (m_parent != null) m_parent.children.Remove(this); else Engine.roots.Remove(go);
			m_parent = p;
			if (p != null) p.children.Add(this); else Engine.roots.Add(go);
			if (keepWorld)
			{
				position = pos;
				rotation = rot;
				localScale = p == null ? scale : Divide(scale, p.lossyScale, localScale);
			}
			if (was != go.activeInHierarchy) Engine.Activate(go, !was);
		}
		static Vector3 Divide(Vector3 a, Vector3 b, Vector3 keep)
		{
			return new Vector3(b.x != 0 ? a.x / b.x : keep.x, b.y != 0 ? a.y / b.y : keep.y, b.z != 0 ? a.z / b.z : keep.z);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
