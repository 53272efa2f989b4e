// Stand-in for Unity's serializer: fills a new component's serialized fields, and copies a
// hierarchy for Instantiate with the references into it pointing at the copy.
// Serialized fields of a script: public or [SerializeField], not static, readonly, [NonSerialized]
// or a delegate. The stand-in's own components (namespace UnityEngine) copy all their fields
// but the [NonSerialized] ones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		/// <summary>
		/// Nesting of [Serializable] class fields stops after 7 levels here, while Unity's
		/// serializer allows up to 10.
		/// </summary>
		const int MaxDepth = 7;

		static bool IsBuiltIn(Type _type)
		{
			return _type.Namespace != null && _type.Namespace.StartsWith("UnityEngine");
		}

		static bool IsBase(Type _type)
		{
			return _type == null || _type == typeof(object) || _type == typeof(Object) || _type == typeof(Component) || _type == typeof(MonoBehaviour);
		}

		static bool IsList(Type _type)
		{
			return _type.IsGenericType && _type.GetGenericTypeDefinition() == typeof(List<>);
		}

		static bool IsSerializableClass(Type _type)
		{
			return _type.IsClass && !_type.IsAbstract && _type != typeof(string) && !typeof(Object).IsAssignableFrom(_type)
				&& !typeof(Delegate).IsAssignableFrom(_type) && _type.IsDefined(typeof(SerializableAttribute), false);
		}

		static bool IsSerializedType(Type _type)
		{
			if (_type.IsArray)
			{
				_type = _type.GetElementType();
			}
			else if (IsList(_type))
			{
				_type = _type.GetGenericArguments()[0];
			}
			if (_type.IsArray || IsList(_type) || typeof(Delegate).IsAssignableFrom(_type))
			{
				return false;
			}
			return _type.IsPrimitive || _type.IsEnum || _type == typeof(string) || typeof(Object).IsAssignableFrom(_type)
				|| (_type.IsValueType && IsBuiltIn(_type)) || _type.IsDefined(typeof(SerializableAttribute), false);
		}

		static bool IsNotSerialized(FieldInfo _field)
		{
			return _field.IsDefined(typeof(NonSerializedAttribute), false);
		}

		static bool IsSerializedField(FieldInfo _field)
		{
			return !_field.IsInitOnly && !IsNotSerialized(_field) && (_field.IsPublic || _field.IsDefined(typeof(SerializeField), false))
				&& IsSerializedType(_field.FieldType);
		}

		static object New(Type _type)
		{
			if (_type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				return Activator.CreateInstance(_type, true);
			}
			return RuntimeHelpers.GetUninitializedObject(_type);
		}

		// A null string becomes "", an array or List empty, a [Serializable] class a new instance.
		internal static void Fill(object _target, int _depth)
		{
			for (Type _type = _target.GetType(); !IsBase(_type) && !IsBuiltIn(_type); _type = _type.BaseType)
			{
				foreach (FieldInfo _field in _type.GetFields(Fields))
				{
					if (!IsSerializedField(_field) || _field.GetValue(_target) != null)
					{
						continue;
					}
					Type _fieldType = _field.FieldType;
					object _value = null;
					if (_fieldType == typeof(string))
					{
						_value = "";
					}
					else if (_fieldType.IsArray)
					{
						_value = Array.CreateInstance(_fieldType.GetElementType(), 0);
					}
					else if (IsList(_fieldType))
					{
						_value = Activator.CreateInstance(_fieldType);
					}
					else if (IsSerializableClass(_fieldType) && _depth < MaxDepth)
					{
						_value = New(_fieldType);
						Fill(_value, _depth + 1);
					}
					if (_value != null)
					{
						_field.SetValue(_target, _value);
					}
				}
			}
		}

		// Makes the copy of the hierarchy (objects, components, fields) and returns the map from
		// each original GameObject and Component to its copy. The copy is left at the root.
		internal static Dictionary<Object, Object> CloneTree(GameObject _source)
		{
			var _map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var _components = new List<Component>();
			CloneObject(_source, null, _map, _components);
			foreach (Component _component in _components)
			{
				CopyFields(_component, _map[_component], _map, 0);
			}
			return _map;
		}

		static void CloneObject(GameObject _source, Transform _parent, Dictionary<Object, Object> _map, List<Component> _components)
		{
			GameObject _copy = new GameObject(_source.name);
			_copy.active = _source.active;
			_map[_source] = _copy;
			if (_parent != null)
			{
				_copy.transform.parentTransform = _parent;
				_parent.children.Add(_copy.transform);
			}
			foreach (Component _component in _source.components)
			{
				bool _plainTransform = _component is Transform && !(_component is RectTransform);
				_map[_component] = _plainTransform ? _copy.transform : _copy.Add(_component.GetType());
				_components.Add(_component);
			}
			foreach (Transform _child in _source.transform.children)
			{
				CloneObject(_child.gameObject, _copy.transform, _map, _components);
			}
		}

		static void CopyFields(object _source, object _target, Dictionary<Object, Object> _map, int _depth)
		{
			for (Type _type = _source.GetType(); !IsBase(_type); _type = _type.BaseType)
			{
				bool _builtIn = IsBuiltIn(_type);
				foreach (FieldInfo _field in _type.GetFields(Fields))
				{
					if (IsNotSerialized(_field) || (!_builtIn && !IsSerializedField(_field)))
					{
						continue;
					}
					object _value = _field.GetValue(_source);
					if (_value != null || _builtIn)
					{
						_field.SetValue(_target, CopyValue(_value, _map, _depth));
					}
				}
			}
		}

		static object CopyValue(object _value, Dictionary<Object, Object> _map, int _depth)
		{
			if (_value == null)
			{
				return null;
			}
			if (_value is Object _object)
			{
				return _map.TryGetValue(_object, out Object _copy) ? _copy : _object;
			}
			// The copy takes the value's runtime type, so a derived [Serializable] object held in
			// a field declared as its base stays derived. Unity's serializer, without
			// [SerializeReference], rebuilds it as the declared type.
			Type _type = _value.GetType();
			if (_type.IsArray)
			{
				Array _array = (Array)_value;
				Array _newArray = Array.CreateInstance(_type.GetElementType(), _array.Length);
				for (int i = 0; i < _array.Length; i++)
				{
					_newArray.SetValue(CopyValue(_array.GetValue(i), _map, _depth), i);
				}
				return _newArray;
			}
			if (IsList(_type))
			{
				IList _newList = (IList)Activator.CreateInstance(_type);
				foreach (object _item in (IList)_value)
				{
					_newList.Add(CopyValue(_item, _map, _depth));
				}
				return _newList;
			}
			if (IsSerializableClass(_type) && _depth < MaxDepth)
			{
				object _newObject = New(_type);
				Fill(_newObject, _depth + 1);
				CopyFields(_value, _newObject, _map, _depth + 1);
				return _newObject;
			}
			return _value;
		}
	}
}
