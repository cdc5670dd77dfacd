// Stand-in for UnityEngine (Unity engine): Transform and RectTransform: the parent/child tree and
// local and world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// World position, rotation and scale are not stored: each read walks up the parent chain, so
	/// moving a parent moves all its children too.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 ownLocalPosition = Vector3.zero;
		Quaternion ownLocalRotation = Quaternion.identity;
		Vector3 ownLocalScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent)
		{
			SetParent(newParent, true);
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == parentTransform)
				return;
			bool before = gameObject.activeInHierarchy;
			Vector3 p = position;
			Quaternion r = rotation;
			SetParentQuietly(newParent);
			// Only world position and rotation are kept here; the local scale stays as it was,
			// unlike Unity, which also changes it to keep the world scale.
			if (worldPositionStays)
			{
				position = p;
				rotation = r;
			}
			EngineHost.ActiveChanged(gameObject, before);
		}

		internal void SetParentQuietly(Transform newParent)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add(this);
		}

		public Transform root
		{
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(children).GetEnumerator();
		}

		public bool IsChildOf(Transform other)
		{
			for (Transform t = this; t != null; t = t.parentTransform)
				if (t == other)
					return true;
			return false;
		}

		public void DetachChildren()
		{
			foreach (Transform child in new List<Transform>(children))
				child.parent = null;
		}

		public Transform Find(string name)
		{
			string[] parts = name.Split(new char[] { '/' }, 2);
			foreach (Transform child in children)
				if (child.name == parts[0] && !child.destroyed)
					return parts.Length == 1 ? child : child.Find(parts[1]);
			return null;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public Vector3 localPosition
		{
			get { return ownLocalPosition; }
			set { ownLocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return ownLocalRotation; }
			set { ownLocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return ownLocalScale; }
			set { ownLocalScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return ownLocalRotation.eulerAngles; }
			set { ownLocalRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? ownLocalPosition : parentTransform.TransformPoint(ownLocalPosition); }
			set { ownLocalPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? ownLocalRotation : parentTransform.rotation * ownLocalRotation; }
			set { ownLocalRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? ownLocalScale : Vector3.Scale(parentTransform.lossyScale, ownLocalScale); }
		}

		public Vector3 forward
		{
			get { return rotation * new Vector3(0, 0, 1); }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 right
		{
			get { return rotation * new Vector3(1, 0, 0); }
		}

		public Vector3 up
		{
			get { return rotation * new Vector3(0, 1, 0); }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = ownLocalPosition + ownLocalRotation * Vector3.Scale(ownLocalScale, point);
			return parentTransform == null ? p : parentTransform.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
			p = Quaternion.Inverse(ownLocalRotation) * (p - ownLocalPosition);
			return new Vector3(Divide(p.x, ownLocalScale.x), Divide(p.y, ownLocalScale.y), Divide(p.z, ownLocalScale.z));
		}

		static float Divide(float a, float b)
		{
			return b == 0 ? 0 : a / b;
		}

		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}

		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle));
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction != Vector3.zero)
				rotation = Quaternion.LookRotation(direction);
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		public Rect rect
		{
			// Only pivot and sizeDelta count, unlike Unity, where stretched anchors add part of
			// the parent's size: sizeDelta (100, 100) with pivot (0.5, 0.5) gives a 100 by 100
			// rect from (-50, -50).
			get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
		}

		internal void TakeOver(Transform old)
		{
			SetParentQuietly(old.parent);
			old.SetParentQuietly(null);
			foreach (Transform child in new List<Transform>(old.children))
				child.SetParentQuietly(this);
			localPosition = old.localPosition;
			localRotation = old.localRotation;
			localScale = old.localScale;
		}
	}
}
