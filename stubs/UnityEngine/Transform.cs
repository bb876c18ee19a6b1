// Stand-in for the Unity engine API (UnityEngine.Transform, RectTransform), plain: world position = parent's + local; rotation and scale do not propagate.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[SerializeField] Vector3 m_LocalPosition;
		[SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
		[SerializeField] Vector3 m_LocalScale = Vector3.one;
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }

		public Vector3 position
		{
			get => parentT is null ? m_LocalPosition : parentT.position + m_LocalPosition;
			set => m_LocalPosition = parentT is null ? value : value - parentT.position;
		}

		// A zero quaternion (new Quaternion()) is read as no rotation.
		public Quaternion rotation
		{
			get => m_LocalRotation;
			set => m_LocalRotation = value.x == 0 && value.y == 0 && value.z == 0 && value.w == 0 ? Quaternion.identity : value;
		}

		public Vector3 eulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
		public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }

		public Transform parent { get => parentT; set => SetParent(value, true); }
		public Transform root => parentT is null ? this : parentT.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public void SetParent(Transform parent) => SetParent(parent, true);

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			var world = position;
			parentT?.children.RemoveAll(t => ReferenceEquals(t, this));
			parentT = parent;
			parent?.children.Add(this);
			if (worldPositionStays) position = world;
			if (parent is not null && parent.gameObject.isAsset && !gameObject.isAsset) gameObject.MarkAsset();
			else GameObject.Refresh(gameObject);
		}

		public void SetSiblingIndex(int index)
		{
			if (parentT is null) return;
			parentT.children.RemoveAll(t => ReferenceEquals(t, this));
			parentT.children.Insert(System.Math.Clamp(index, 0, parentT.children.Count), this);
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
			position += relativeTo == Space.World ? translation : m_LocalRotation * translation;

		public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = m_LocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

		// AddComponent<RectTransform>() on an object with a plain Transform: the new one takes its place.
		internal void TakeOver(Transform old)
		{
			m_LocalPosition = old.m_LocalPosition;
			m_LocalRotation = old.m_LocalRotation;
			m_LocalScale = old.m_LocalScale;
			parentT = old.parentT;
			if (parentT is not null) parentT.children[parentT.children.FindIndex(t => ReferenceEquals(t, old))] = this;
			children.AddRange(old.children);
			foreach (var c in children) c.parentT = this;
			old.destroyed = true;
		}
	}

	public class RectTransform : Transform
	{
		[SerializeField] Vector2 m_AnchoredPosition, m_OffsetMin;

		public Vector2 anchoredPosition { get => m_AnchoredPosition; set => m_AnchoredPosition = value; }
		public Vector2 offsetMin { get => m_OffsetMin; set => m_OffsetMin = value; }
	}
}
