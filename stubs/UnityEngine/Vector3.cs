// Stand-in for Unity's Vector3: x, y, z with the arithmetic the scripts use.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float _x, float _y, float _z)
		{
			x = _x;
			y = _y;
			z = _z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public Vector3 normalized
		{
			get
			{
				float _length = magnitude;
				return _length > 1E-05f ? this / _length : zero;
			}
		}

		public static float Distance(Vector3 _a, Vector3 _b)
		{
			return (_a - _b).magnitude;
		}

		public static Vector3 operator +(Vector3 _a, Vector3 _b) { return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z); }
		public static Vector3 operator -(Vector3 _a, Vector3 _b) { return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z); }
		public static Vector3 operator -(Vector3 _a) { return new Vector3(-_a.x, -_a.y, -_a.z); }
		public static Vector3 operator *(Vector3 _a, float _d) { return new Vector3(_a.x * _d, _a.y * _d, _a.z * _d); }
		public static Vector3 operator *(float _d, Vector3 _a) { return _a * _d; }
		public static Vector3 operator /(Vector3 _a, float _d) { return new Vector3(_a.x / _d, _a.y / _d, _a.z / _d); }

		// Equal when closer than 1e-5, as in Unity.
		public static bool operator ==(Vector3 _a, Vector3 _b) { return (_a - _b).magnitude < 1E-05f; }
		public static bool operator !=(Vector3 _a, Vector3 _b) { return !(_a == _b); }

		public override bool Equals(object _other)
		{
			return _other is Vector3 _v && x == _v.x && y == _v.y && z == _v.z;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(x, y, z);
		}
	}
}
