// Stand-in for Unity's Vector2: x, y, the arithmetic the scripts use, and conversions to and from Vector3.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float _x, float _y)
		{
			x = _x;
			y = _y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public static Vector2 operator +(Vector2 _a, Vector2 _b) { return new Vector2(_a.x + _b.x, _a.y + _b.y); }
		public static Vector2 operator -(Vector2 _a, Vector2 _b) { return new Vector2(_a.x - _b.x, _a.y - _b.y); }
		public static Vector2 operator *(Vector2 _a, float _d) { return new Vector2(_a.x * _d, _a.y * _d); }
		public static Vector2 operator /(Vector2 _a, float _d) { return new Vector2(_a.x / _d, _a.y / _d); }
		public static bool operator ==(Vector2 _a, Vector2 _b) { return (Vector3)_a == (Vector3)_b; }
		public static bool operator !=(Vector2 _a, Vector2 _b) { return !(_a == _b); }

		public static implicit operator Vector2(Vector3 _v) { return new Vector2(_v.x, _v.y); }
		public static implicit operator Vector3(Vector2 _v) { return new Vector3(_v.x, _v.y, 0f); }

		public override bool Equals(object _other)
		{
			return _other is Vector2 _v && x == _v.x && y == _v.y;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(x, y);
		}
	}
}
