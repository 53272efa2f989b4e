// Stand-in for Unity's SerializeField: a private field so marked is copied and filled as a public one.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
