// Stand-in for Unity's Animation: clips by name; playing one replaces the one playing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Component
	{
		List<AnimationClip> clips = new();
		List<string> clipNames = new();
		[NonSerialized] ClipPlayback playback;

		public bool isPlaying
		{
			get { return playback != null && !playback.stopped; }
		}

		public bool IsPlaying(string _name)
		{
			return isPlaying && clipNames[clips.IndexOf(playback.clip)] == _name;
		}

		public void AddClip(AnimationClip _clip, string _newName)
		{
			clips.Add(_clip);
			clipNames.Add(_newName);
		}

		/// <summary>
		/// Plays the first clip added, whereas Unity's Play() plays the default clip.
		/// </summary>
		public bool Play()
		{
			return clipNames.Count > 0 && Play(clipNames[0]);
		}

		// Nothing plays on an inactive object.
		public bool Play(string _animation)
		{
			int _index = clipNames.IndexOf(_animation);
			if (_index < 0 || !gameObject.activeInHierarchy)
			{
				return false;
			}
			playback = ClipPlayback.Play(this, clips[_index], playback);
			return true;
		}

		public void Stop()
		{
			if (playback != null)
			{
				playback.stopped = true;
			}
		}
	}
}
