// Stand-in for Unity's GameObject: components, activity, SendMessage and Find.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new();
		internal bool active = true;
		internal bool kept;
		Transform ownTransform;

		public GameObject(string _name)
		{
			name = _name;
			ownTransform = new Transform();
			ownTransform.gameObject = this;
			components.Add(ownTransform);
			Engine.objects.Add(this);
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform _t = ownTransform; _t != null; _t = _t.parentTransform)
				{
					if (!_t.gameObject.active || _t.gameObject.destroyed)
					{
						return false;
					}
				}
				return true;
			}
		}

		public void SetActive(bool _value)
		{
			bool _was = activeInHierarchy;
			active = _value;
			// Unity sends OnEnable or OnDisable when activity changes. Neither is sent here; only
			// Awake runs, the first time an object becomes active.
			Engine.ActivityChanged(this, _was);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// Awake runs at once when the object is active, except while Engine builds a scene.
		public Component AddComponent(Type _type)
		{
			Component _component = Add(_type);
			if (_component is MonoBehaviour _behaviour && !Engine.building && activeInHierarchy)
			{
				Engine.AwakeNow(_behaviour);
			}
			return _component;
		}

		internal Component Add(Type _type)
		{
			if (_type == typeof(RectTransform))
			{
				return ReplaceTransform();
			}
			Component _component = (Component)Activator.CreateInstance(_type, true);
			_component.gameObject = this;
			components.Add(_component);
			Cloner.Fill(_component, 0);
			Engine.Register(_component);
			return _component;
		}

		RectTransform ReplaceTransform()
		{
			if (ownTransform is RectTransform _existing)
			{
				return _existing;
			}
			Transform _old = ownTransform;
			RectTransform _new = new RectTransform();
			_new.gameObject = this;
			_new.localPosition = _old.localPosition;
			_new.localEulerAngles = _old.localEulerAngles;
			_new.localScale = _old.localScale;
			_new.parentTransform = _old.parentTransform;
			_new.children = _old.children;
			if (_old.parentTransform != null)
			{
				List<Transform> _siblings = _old.parentTransform.children;
				_siblings[_siblings.IndexOf(_old)] = _new;
			}
			foreach (Transform _child in _new.children)
			{
				_child.parentTransform = _new;
			}
			components[0] = _new;
			_old.destroyed = true;
			ownTransform = _new;
			return _new;
		}

		public T GetComponent<T>()
		{
			foreach (Component _component in components)
			{
				if (_component is T _match)
				{
					return _match;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> _list = new();
			foreach (Component _component in components)
			{
				if (_component is T _match)
				{
					_list.Add(_match);
				}
			}
			return _list.ToArray();
		}

		public void SendMessage(string _methodName)
		{
			Send(_methodName, false, null);
		}

		public void SendMessage(string _methodName, object _value)
		{
			Send(_methodName, true, _value);
		}

		// As in Unity, an inactive object gets no messages; a method of no parameters also takes a message with a value.
		void Send(string _methodName, bool _hasValue, object _value)
		{
			if (!activeInHierarchy)
			{
				return;
			}
			// Unity's SendMessage logs an error when no component has the method, since it
			// requires a receiver by default. Here a missing receiver is silently ignored.
			foreach (Component _component in components.ToArray())
			{
				if (!(_component is MonoBehaviour) || _component.destroyed)
				{
					continue;
				}
				MethodInfo _method = _hasValue ? Engine.FindMethod(_component.GetType(), _methodName, 1, _value) : null;
				if (_method == null)
				{
					_method = Engine.FindMethod(_component.GetType(), _methodName, 0, null);
				}
				if (_method != null)
				{
					Engine.Invoke(_method, _component, _method.GetParameters().Length == 0 ? null : new object[] { _value });
				}
			}
		}

		// "a/b/c" is a path of names from a root object; a bare name is found anywhere. Active objects only.
		public static GameObject Find(string _name)
		{
			string _path = _name.Trim('/');
			foreach (GameObject _object in Engine.objects)
			{
				if (_object.activeInHierarchy && (_path.Contains('/') ? PathOf(_object.transform) : _object.name) == _path)
				{
					return _object;
				}
			}
			return null;
		}

		static string PathOf(Transform _transform)
		{
			return _transform.parentTransform == null ? _transform.gameObject.name : PathOf(_transform.parentTransform) + "/" + _transform.gameObject.name;
		}
	}
}
