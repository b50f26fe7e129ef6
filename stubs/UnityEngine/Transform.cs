// A stand-in for the Unity engine: the Transform, with local pose, world pose and the parent/child hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		[NonSerialized] Transform parentTransform;

		public Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		/// <summary>Not inherited by children.</summary>
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>World position: the parent's position plus the parent's rotation times the local position.</summary>
		public Vector3 position
		{
			get { return parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		/// <summary>Setting it keeps the world pose.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentLocal(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParentLocal(Transform newParent)
		{
			if (!(parentTransform is null)) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (!(newParent is null)) newParent.children.Add(this);
		}

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position, Vector3.up);
		}

		/// <summary>The Unity 4 overload: angle in radians about a world axis through this object's own position.</summary>
		public void RotateAround(Vector3 axis, float angle)
		{
			rotation = Quaternion.AngleAxis(angle * 180f / (float)Math.PI, axis) * rotation;
		}

		/// <summary>Angle in radians about an axis in local space.</summary>
		public void RotateAroundLocal(Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(angle * 180f / (float)Math.PI, axis);
		}

		/// <summary>Moves by v given in local space.</summary>
		public void Translate(Vector3 v)
		{
			position = position + rotation * v;
		}
	}
}
