// Stand-in for Unity's AnimationClip: a length and its events (kept in time order); it moves nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		internal List<AnimationEvent> eventList = new();

		public float length { get; set; }

		public void AddEvent(AnimationEvent _event)
		{
			int _index = eventList.Count;
			while (_index > 0 && eventList[_index - 1].time > _event.time)
			{
				_index--;
			}
			eventList.Insert(_index, _event);
		}
	}
}
