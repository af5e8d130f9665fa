// Stands in for UnityEngine.Transform and RectTransform: the hierarchy (parent, children), positions
// without rotation, scale, and the UI rectangle's anchored position and size.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position
		{
			// World position here is the sum of the parents' positions and localPosition. Unity
			// also applies each parent's scale and rotation.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			var world = position;
			Engine.ChangeHierarchy(gameObject, () => SetParentRaw(newParent));
			if (worldPositionStays)
			{
				position = world;
			}
		}

		internal void SetParentRaw(Transform newParent)
		{
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
		}

		internal virtual void CopyFrom(Transform other)
		{
			localPosition = other.localPosition;
			localScale = other.localScale;
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(children).GetEnumerator();
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get; set; }

		public Vector2 sizeDelta { get; set; }

		internal override void CopyFrom(Transform other)
		{
			base.CopyFrom(other);
			if (other is RectTransform rect)
			{
				anchoredPosition = rect.anchoredPosition;
				sizeDelta = rect.sizeDelta;
			}
		}
	}
}
