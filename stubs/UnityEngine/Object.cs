// Stand-in for Unity's Object: a name, == null once destroyed, Instantiate, Destroy, DontDestroyOnLoad.
using System;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		/// <summary>
		/// Unity throws a MissingReferenceException when the name of a destroyed object is read or
		/// set. Here the name still works after destruction.
		/// </summary>
		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		static bool IsNull(Object _object)
		{
			return ReferenceEquals(_object, null) || _object.destroyed;
		}

		public static bool operator ==(Object _a, Object _b)
		{
			bool _aNull = IsNull(_a);
			bool _bNull = IsNull(_b);
			if (_aNull || _bNull)
			{
				return _aNull && _bNull;
			}
			return ReferenceEquals(_a, _b);
		}

		public static bool operator !=(Object _a, Object _b)
		{
			return !(_a == _b);
		}

		public static implicit operator bool(Object _object)
		{
			return !IsNull(_object);
		}

		public override bool Equals(object _other)
		{
			if (_other == null)
			{
				return destroyed;
			}
			return _other is Object _o && this == _o;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return destroyed ? "null" : name + " (" + GetType().FullName + ")";
		}

		public static Object Instantiate(Object _original)
		{
			return Copy(_original, null, true, false, Vector3.zero);
		}

		public static Object Instantiate(Object _original, Transform _parent)
		{
			return Copy(_original, _parent, false, false, Vector3.zero);
		}

		public static Object Instantiate(Object _original, Transform _parent, bool _instantiateInWorldSpace)
		{
			return Copy(_original, _parent, _instantiateInWorldSpace, false, Vector3.zero);
		}

		public static Object Instantiate(Object _original, Vector3 _position, Quaternion _rotation)
		{
			return Copy(_original, null, true, true, _position);
		}

		public static T Instantiate<T>(T _original) where T : Object
		{
			return (T)Instantiate((Object)_original);
		}

		public static T Instantiate<T>(T _original, Transform _parent) where T : Object
		{
			return (T)Instantiate((Object)_original, _parent);
		}

		public static T Instantiate<T>(T _original, Transform _parent, bool _instantiateInWorldSpace) where T : Object
		{
			return (T)Instantiate((Object)_original, _parent, _instantiateInWorldSpace);
		}

		public static T Instantiate<T>(T _original, Vector3 _position, Quaternion _rotation) where T : Object
		{
			return (T)Instantiate((Object)_original, _position, _rotation);
		}

		// At a position, the copy's angles become zero (Quaternion.identity is the only rotation here).
		static Object Copy(Object _original, Transform _parent, bool _worldStays, bool _atPosition, Vector3 _position)
		{
			if (IsNull(_original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject _source = _original as GameObject;
			if (_original is Component _component)
			{
				_source = _component.gameObject;
			}
			if (_source == null)
			{
				Object _asset = (Object)_original.MemberwiseClone();
				_asset.name = _original.name + "(Clone)";
				return _asset;
			}
			var _map = Cloner.CloneTree(_source);
			GameObject _copy = (GameObject)_map[_source];
			_copy.name = _source.name + "(Clone)";
			Vector3 _world = _atPosition ? _position : _source.transform.position;
			_copy.transform.SetParent(_parent, false);
			if (_atPosition || _worldStays)
			{
				_copy.transform.position = _world;
			}
			if (_atPosition)
			{
				_copy.transform.localEulerAngles = Vector3.zero;
			}
			if (!Engine.building && _copy.activeInHierarchy)
			{
				Engine.Wake(_copy);
			}
			return _map[_original];
		}

		public static void Destroy(Object _object)
		{
			if (!IsNull(_object))
			{
				Engine.pendingDestroy.Add(_object);
			}
		}

		public static void DestroyImmediate(Object _object)
		{
			Engine.DestroyNow(_object);
		}

		// Only a root object is kept through scene loads, as in Unity.
		public static void DontDestroyOnLoad(Object _target)
		{
			GameObject _object = _target as GameObject;
			if (_target is Component _component)
			{
				_object = _component.gameObject;
			}
			if (_object != null)
			{
				// Unity logs a warning when this is called on an object that is not a root. Here
				// the flag is set without a warning.
				_object.kept = true;
			}
		}
	}
}
