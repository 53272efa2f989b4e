// Stand-in for Unity's UnityEvent: listeners added at run time (not copied by Instantiate, as in Unity).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	[Serializable]
	public class UnityEvent
	{
		[NonSerialized] List<UnityAction> listeners = new();

		public void AddListener(UnityAction _call)
		{
			listeners.Add(_call);
		}

		public void RemoveAllListeners()
		{
			listeners.Clear();
		}

		public void Invoke()
		{
			foreach (UnityAction _call in listeners.ToArray())
			{
				_call();
			}
		}
	}
}
