// Stands in for Unity's Transform (not Unity's code): a position relative to the parent, a scale
// and plain Euler angles. A parent's rotation and scale do not carry to its children.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent { get { return parentTransform; } }
		public int childCount { get { return children.Count; } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Transform GetChild(int index) { return children[index]; }

		// Keeps the world position, as Unity's SetParent does by default.
		public void SetParent(Transform newParent)
		{
			Vector3 world = position;
			if (parentTransform != null) parentTransform.children.Remove(this);
			else Host.roots.Remove(gameObject);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			else if (!gameObject.prefab) Host.roots.Add(gameObject);
			position = world;
		}

		public void Rotate(Vector3 eulers) { eulerAngles = eulerAngles + eulers; }

		public void Translate(float x, float y, float z) { position = position + new Vector3(x, y, z); }
	}
}
