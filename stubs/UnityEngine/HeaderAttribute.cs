// Stand-in for Unity's HeaderAttribute: an inspector heading over fields; does nothing.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string _header)
		{
		}
	}
}
