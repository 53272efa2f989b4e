// Stand-in for Unity's player loop, scene loading and object bookkeeping; the host drives it
// (Reset, RegisterScene, LoadScene, Frame, PressKey, RootObjects, CurrentScene).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// Times compare with this margin, so that 15 frames of 1/30 s count as 0.5 s.
		internal const float Epsilon = 0.0001f;

		internal static List<GameObject> objects = new();
		internal static List<MonoBehaviour> behaviours = new();
		internal static List<MonoBehaviour> pendingStart = new();
		internal static List<Animator> pendingEntry = new();
		internal static List<Coroutine> coroutines = new();
		internal static List<ClipPlayback> playbacks = new();
		internal static List<Object> pendingDestroy = new();
		internal static HashSet<KeyCode> pressedKeys = new();
		internal static HashSet<KeyCode> downKeys = new();
		internal static bool building;
		internal static int frameCount;
		static List<string> sceneNames = new();
		static List<Action> sceneBuilders = new();
		static string pendingScene;
		static Dictionary<(Type, string), MethodInfo> methods = new();

		public static string CurrentScene { get; private set; }

		public static void Reset()
		{
			foreach (GameObject _root in RootObjects())
			{
				DestroyNow(_root);
			}
			objects.Clear();
			behaviours.Clear();
			pendingStart.Clear();
			pendingEntry.Clear();
			coroutines.Clear();
			playbacks.Clear();
			pendingDestroy.Clear();
			pressedKeys.Clear();
			downKeys.Clear();
			sceneNames.Clear();
			sceneBuilders.Clear();
			pendingScene = null;
			CurrentScene = null;
			building = false;
			frameCount = 0;
		}

		public static void RegisterScene(string _name, Action _build)
		{
			sceneNames.Add(_name);
			sceneBuilders.Add(_build);
		}

		public static void LoadScene(string _name)
		{
			int _index = sceneNames.IndexOf(_name);
			if (_index < 0)
			{
				throw new ArgumentException("Unknown scene: " + _name);
			}
			pendingScene = null;
			foreach (GameObject _root in RootObjects())
			{
				if (!_root.kept)
				{
					DestroyNow(_root);
				}
			}
			Prune();
			CurrentScene = _name;
			Debug.Log("scene " + _name);
			building = true;
			try
			{
				sceneBuilders[_index]();
			}
			finally
			{
				building = false;
			}
			foreach (MonoBehaviour _behaviour in behaviours.ToArray())
			{
				if (!_behaviour.awoken && _behaviour.Live)
				{
					AwakeNow(_behaviour);
				}
			}
		}

		public static void Frame()
		{
			frameCount++;
			downKeys = pressedKeys;
			pressedKeys = new HashSet<KeyCode>();
			Animator[] _entries = pendingEntry.ToArray();
			foreach (MonoBehaviour _behaviour in pendingStart.ToArray())
			{
				if (_behaviour.Live)
				{
					pendingStart.Remove(_behaviour);
					_behaviour.started = true;
					Call(_behaviour, "Start");
				}
			}
			foreach (Animator _animator in _entries)
			{
				if (_animator.Live)
				{
					pendingEntry.Remove(_animator);
					_animator.Enter();
				}
			}
			// Only Update is called in the frame loop. Unity also calls LateUpdate and
			// FixedUpdate, but this stub never calls them.
			foreach (MonoBehaviour _behaviour in behaviours.ToArray())
			{
				if (_behaviour.started && _behaviour.Live)
				{
					Call(_behaviour, "Update");
				}
			}
			foreach (Coroutine _coroutine in coroutines.ToArray())
			{
				if (IsDue(_coroutine))
				{
					Step(_coroutine);
				}
			}
			foreach (ClipPlayback _playback in playbacks.ToArray())
			{
				_playback.Advance();
			}
			foreach (Object _object in pendingDestroy.ToArray())
			{
				DestroyNow(_object);
			}
			pendingDestroy.Clear();
			downKeys.Clear();
			Prune();
			if (pendingScene != null)
			{
				string _scene = pendingScene;
				pendingScene = null;
				LoadScene(_scene);
			}
		}

		public static void PressKey(KeyCode _key)
		{
			pressedKeys.Add(_key);
		}

		public static List<GameObject> RootObjects()
		{
			List<GameObject> _roots = new();
			foreach (GameObject _object in objects)
			{
				if (!_object.destroyed && _object.transform.parentTransform == null)
				{
					_roots.Add(_object);
				}
			}
			return _roots;
		}

		static void Prune()
		{
			objects.RemoveAll(_o => _o.destroyed);
			behaviours.RemoveAll(_b => _b.destroyed);
			pendingStart.RemoveAll(_b => _b.destroyed);
			pendingEntry.RemoveAll(_a => _a.destroyed);
			coroutines.RemoveAll(_c => _c.done);
			playbacks.RemoveAll(_p => _p.stopped);
		}

		internal static int SceneIndex(string _name)
		{
			return sceneNames.IndexOf(_name);
		}

		internal static void RequestLoad(string _name)
		{
			if (sceneNames.Contains(_name))
			{
				pendingScene = _name;
			}
			else
			{
				Debug.Log("Scene '" + _name + "' couldn't be loaded because it has not been added to the build settings");
			}
		}

		internal static void RequestLoad(int _index)
		{
			RequestLoad(_index >= 0 && _index < sceneNames.Count ? sceneNames[_index] : "#" + _index);
		}

		internal static void Register(Component _component)
		{
			if (_component is MonoBehaviour _behaviour)
			{
				behaviours.Add(_behaviour);
			}
			if (_component is Animator _animator)
			{
				pendingEntry.Add(_animator);
			}
		}

		internal static void AwakeNow(MonoBehaviour _behaviour)
		{
			_behaviour.awoken = true;
			pendingStart.Add(_behaviour);
			Call(_behaviour, "Awake");
		}

		// Awakes the components of an object and its children that are active and not awoken yet.
		internal static void Wake(GameObject _root)
		{
			List<MonoBehaviour> _list = new();
			Collect(_root.transform, _list);
			foreach (MonoBehaviour _behaviour in _list)
			{
				if (!_behaviour.awoken && _behaviour.Live)
				{
					AwakeNow(_behaviour);
				}
			}
		}

		static void Collect(Transform _transform, List<MonoBehaviour> _list)
		{
			_list.AddRange(_transform.gameObject.GetComponents<MonoBehaviour>());
			foreach (Transform _child in _transform.children.ToArray())
			{
				Collect(_child, _list);
			}
		}

		// Becoming active awakes; becoming inactive stops coroutines and clips (as Unity does).
		internal static void ActivityChanged(GameObject _object, bool _wasActive)
		{
			bool _active = _object.activeInHierarchy;
			if (_active && !_wasActive && !building)
			{
				Wake(_object);
			}
			if (_wasActive && !_active)
			{
				foreach (Coroutine _coroutine in coroutines)
				{
					if (!_coroutine.owner.Live)
					{
						_coroutine.done = true;
					}
				}
				foreach (ClipPlayback _playback in playbacks)
				{
					if (!_playback.owner.Live)
					{
						_playback.stopped = true;
					}
				}
			}
		}

		internal static void DestroyNow(Object _object)
		{
			// Unity logs an error when asked to destroy a Transform. Here a Transform is skipped
			// silently.
			if (_object == null || _object is Transform)
			{
				return;
			}
			if (_object is GameObject _gameObject)
			{
				Transform _parent = _gameObject.transform.parentTransform;
				if (_parent != null)
				{
					_parent.children.Remove(_gameObject.transform);
				}
				// Unity calls OnDisable and OnDestroy on the scripts of a destroyed object. This
				// stub only marks them destroyed and sends neither.
				Kill(_gameObject);
			}
			else if (_object is Component _component)
			{
				_component.gameObject.components.Remove(_component);
			}
			_object.destroyed = true;
		}

		static void Kill(GameObject _object)
		{
			_object.destroyed = true;
			foreach (Component _component in _object.components)
			{
				_component.destroyed = true;
			}
			foreach (Transform _child in _object.transform.children)
			{
				Kill(_child.gameObject);
			}
		}

		// An inactive or destroyed object can't start coroutines (Unity logs this and returns null).
		internal static Coroutine StartCoroutine(MonoBehaviour _owner, IEnumerator _routine)
		{
			if (!_owner.Live)
			{
				Debug.Log("Coroutine couldn't be started because the the game object '" + _owner.name + "' is inactive!");
				return null;
			}
			Coroutine _coroutine = new Coroutine();
			_coroutine.owner = _owner;
			_coroutine.routine = _routine;
			coroutines.Add(_coroutine);
			Step(_coroutine);
			return _coroutine;
		}

		static bool IsDue(Coroutine _coroutine)
		{
			if (_coroutine.done || _coroutine.steppedAt >= frameCount)
			{
				return false;
			}
			if (!_coroutine.owner.Live)
			{
				_coroutine.done = true;
				return false;
			}
			if (_coroutine.waitFor != null && !_coroutine.waitFor.done)
			{
				return false;
			}
			return Time.time + Epsilon >= _coroutine.resumeAt;
		}

		static void Step(Coroutine _coroutine)
		{
			_coroutine.steppedAt = frameCount;
			_coroutine.resumeAt = 0f;
			_coroutine.waitFor = null;
			bool _more = false;
			try
			{
				_more = _coroutine.routine.MoveNext();
			}
			catch (Exception _exception)
			{
				LogException(_exception);
			}
			if (!_more || _coroutine.done)
			{
				_coroutine.done = true;
				return;
			}
			object _yielded = _coroutine.routine.Current;
			if (_yielded is WaitForSeconds _wait)
			{
				_coroutine.resumeAt = Time.time + _wait.seconds;
			}
			else if (_yielded is Coroutine _other)
			{
				_coroutine.waitFor = _other;
			}
			else if (_yielded is IEnumerator _nested)
			{
				_coroutine.waitFor = StartCoroutine(_coroutine.owner, _nested);
			}
		}

		static void Call(MonoBehaviour _behaviour, string _name)
		{
			MethodInfo _method = FindMethod(_behaviour.GetType(), _name, 0, null);
			if (_method != null)
			{
				Invoke(_method, _behaviour, null);
			}
		}

		// A method of that name declared in the class or its bases, any access, taking that many
		// parameters (one: accepting _value).
		internal static MethodInfo FindMethod(Type _type, string _name, int _parameters, object _value)
		{
			if (_parameters == 0 && methods.TryGetValue((_type, _name), out MethodInfo _cached))
			{
				return _cached;
			}
			MethodInfo _found = null;
			for (Type _t = _type; _found == null && _t != null && _t != typeof(MonoBehaviour); _t = _t.BaseType)
			{
				foreach (MethodInfo _method in _t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] _infos = _method.GetParameters();
					if (_method.Name != _name || _infos.Length != _parameters || _method.ContainsGenericParameters)
					{
						continue;
					}
					if (_parameters == 1 && (_value == null ? _infos[0].ParameterType.IsValueType : !_infos[0].ParameterType.IsInstanceOfType(_value)))
					{
						continue;
					}
					_found = _method;
					break;
				}
			}
			if (_parameters == 0)
			{
				methods[(_type, _name)] = _found;
			}
			return _found;
		}

		// As in Unity, an exception in a script's callback is logged and the frame goes on.
		internal static void Invoke(MethodInfo _method, object _target, object[] _arguments)
		{
			try
			{
				_method.Invoke(_target, _arguments);
			}
			catch (TargetInvocationException _exception)
			{
				LogException(_exception.InnerException);
			}
		}

		static void LogException(Exception _exception)
		{
			Debug.Log(_exception.GetType().Name + ": " + _exception.Message + Environment.NewLine + _exception.StackTrace);
		}
	}
}
