// Stand-in for Unity's Transform: parent and children; position is the parent's position plus
// localPosition (rotation and scale are not applied to positions).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// TransformPoint here adds the point, scaled by lossyScale, to position and ignores rotation,
	/// and SetParent keeps only the world position; Unity's TransformPoint also rotates the point,
	/// and its SetParent also keeps world rotation and scale.
	/// </summary>
	public class Transform : Component
	{
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new();

		internal Transform()
		{
		}

		public Vector3 localPosition { get; set; }
		public Vector3 localEulerAngles { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 _scale = localScale;
				for (Transform _t = parentTransform; _t != null; _t = _t.parentTransform)
				{
					_scale = new Vector3(_scale.x * _t.localScale.x, _scale.y * _t.localScale.y, _scale.z * _t.localScale.z);
				}
				return _scale;
			}
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int _index)
		{
			return children[_index];
		}

		public void SetParent(Transform _parent)
		{
			SetParent(_parent, true);
		}

		public void SetParent(Transform _parent, bool _worldPositionStays)
		{
			Vector3 _world = position;
			bool _wasActive = gameObject.activeInHierarchy;
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
			}
			parentTransform = _parent;
			if (_parent != null)
			{
				_parent.children.Add(this);
			}
			if (_worldPositionStays)
			{
				position = _world;
			}
			Engine.ActivityChanged(gameObject, _wasActive);
		}

		// Both spaces just add, as rotation is not applied.
		public void Translate(Vector3 _translation, Space _relativeTo)
		{
			localPosition += _translation;
		}

		public void Rotate(float _xAngle, float _yAngle, float _zAngle)
		{
			localEulerAngles += new Vector3(_xAngle, _yAngle, _zAngle);
		}

		public Vector3 TransformPoint(Vector3 _position)
		{
			Vector3 _scale = lossyScale;
			return position + new Vector3(_position.x * _scale.x, _position.y * _scale.y, _position.z * _scale.z);
		}
	}
}
