// Stand-in for Unity's AudioSource: nothing sounds; what it plays and stops is logged.
using System;

namespace UnityEngine
{
	public class AudioSource : Component
	{
		[NonSerialized] bool playing;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }

		public bool isPlaying
		{
			get { return playing; }
		}

		public void Play()
		{
			if (clip != null)
			{
				playing = true;
				Debug.Log("play " + clip.name);
			}
		}

		public void Stop()
		{
			if (clip != null)
			{
				Debug.Log("stop " + clip.name);
			}
			playing = false;
		}

		public void PlayOneShot(AudioClip _clip)
		{
			if (_clip != null)
			{
				Debug.Log("play " + _clip.name);
			}
		}
	}
}
