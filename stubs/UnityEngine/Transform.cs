// Stand-in for Unity's Transform (UnityEngine); not the engine, just enough to run the scripts.
// World placement: parent position + parent rotation about z * (parent scale * local); only z rotation is modelled.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform _parent;

		internal Transform()
		{
		}

		public Vector3 localPosition { get; set; }

		private Vector3 _localEulerAngles;

		// Kept in [0, 360) as Unity reads them back from its rotation.
		public Vector3 localEulerAngles
		{
			get { return _localEulerAngles; }
			set { _localEulerAngles = new Vector3(Mathf.Repeat(value.x, 360f), Mathf.Repeat(value.y, 360f), Mathf.Repeat(value.z, 360f)); }
		}

		public Vector3 localScale { get; set; } = Vector3.one;

		internal Vector3 lossyScale
		{
			get { return ReferenceEquals(_parent, null) ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 eulerAngles
		{
			get
			{
				Vector3 e = localEulerAngles;
				if (!ReferenceEquals(_parent, null))
				{
					e.z = Mathf.Repeat(e.z + _parent.eulerAngles.z, 360f);
				}
				return e;
			}
			set
			{
				Vector3 e = value;
				if (!ReferenceEquals(_parent, null))
				{
					e.z -= _parent.eulerAngles.z;
				}
				localEulerAngles = e;
			}
		}

		public Vector3 position
		{
			get { return ReferenceEquals(_parent, null) ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = ReferenceEquals(_parent, null) ? value : _parent.InverseTransformPoint(value); }
		}

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		internal void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (ReferenceEquals(newParent, _parent))
			{
				return;
			}
			Vector3 worldPosition = position;
			Vector3 worldScale = lossyScale;
			Vector3 worldEuler = eulerAngles;
			if (!ReferenceEquals(_parent, null))
			{
				_parent.children.Remove(this);
			}
			_parent = newParent;
			if (!ReferenceEquals(newParent, null))
			{
				newParent.children.Add(this);
			}
			if (worldPositionStays)
			{
				position = worldPosition;
				eulerAngles = worldEuler;
				Vector3 parentScale = ReferenceEquals(_parent, null) ? Vector3.one : _parent.lossyScale;
				localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
			}
			gameObject.RefreshActivation();
		}

		private static float Divide(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		private Vector3 TransformPoint(Vector3 local)
		{
			return position + RotateZ(Vector3.Scale(lossyScale, local), eulerAngles.z);
		}

		private Vector3 InverseTransformPoint(Vector3 world)
		{
			Vector3 p = RotateZ(world - position, -eulerAngles.z);
			Vector3 s = lossyScale;
			return new Vector3(Divide(p.x, s.x), Divide(p.y, s.y), Divide(p.z, s.z));
		}

		private static Vector3 RotateZ(Vector3 v, float degrees)
		{
			if (degrees == 0f)
			{
				return v;
			}
			float r = degrees * Mathf.Deg2Rad;
			float c = Mathf.Cos(r);
			float s = Mathf.Sin(r);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		// Moves along the object's own axes (Space.Self).
		public void Translate(Vector3 translation)
		{
			position += RotateZ(translation, eulerAngles.z);
		}

		/// <summary>
		/// Adds to the Euler angles directly, which matches Unity's quaternion rotation only when
		/// turning about a single principal axis.
		/// </summary>
		public void Rotate(Vector3 axis, float angle)
		{
			localEulerAngles += axis.normalized * angle;
		}
	}
}
