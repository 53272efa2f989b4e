// Stand-in for Unity's animation playback: one clip playing on an Animation or Animator. Each
// frame it advances by Time.deltaTime; the events it passes are sent to the object with
// SendMessage (those at time 0 on its first frame); at its end it stops.
namespace UnityEngine
{
	internal sealed class ClipPlayback
	{
		internal Component owner;
		internal AnimationClip clip;
		internal float time;
		internal bool advanced;
		internal bool stopped;

		internal static ClipPlayback Play(Component _owner, AnimationClip _clip, ClipPlayback _current)
		{
			if (_current != null)
			{
				_current.stopped = true;
			}
			ClipPlayback _playback = new ClipPlayback();
			_playback.owner = _owner;
			_playback.clip = _clip;
			Engine.playbacks.Add(_playback);
			return _playback;
		}

		internal void Advance()
		{
			if (stopped)
			{
				return;
			}
			if (!owner.Live)
			{
				stopped = true;
				return;
			}
			float _from = time;
			float _to = time + Time.deltaTime;
			bool _end = _to + Engine.Epsilon >= clip.length;
			if (_end)
			{
				_to = clip.length;
			}
			foreach (AnimationEvent _event in clip.eventList.ToArray())
			{
				if (stopped)
				{
					return;
				}
				if ((!advanced || _event.time > _from + Engine.Epsilon) && _event.time <= _to + Engine.Epsilon)
				{
					owner.gameObject.SendMessage(_event.functionName);
				}
			}
			advanced = true;
			time = _to;
			if (_end)
			{
				stopped = true;
			}
		}
	}
}
