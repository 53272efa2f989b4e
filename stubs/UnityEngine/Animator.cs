// Stand-in for Unity's Animator: a trigger plays the controller's clip of that name; the clip
// "Entry" plays on the first frame the Animator is active (unless a trigger played first).
using System;

namespace UnityEngine
{
	public class Animator : Component
	{
		[NonSerialized] ClipPlayback playback;

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public void SetTrigger(string _name)
		{
			if (gameObject.activeInHierarchy)
			{
				PlayClip(_name);
			}
		}

		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int _layerIndex)
		{
			return playback == null ? new AnimatorClipInfo[0] : new AnimatorClipInfo[] { new AnimatorClipInfo { clip = playback.clip } };
		}

		internal void Enter()
		{
			if (playback == null)
			{
				PlayClip("Entry");
			}
		}

		void PlayClip(string _name)
		{
			if (runtimeAnimatorController == null)
			{
				return;
			}
			foreach (AnimationClip _clip in runtimeAnimatorController.animationClips)
			{
				if (_clip != null && _clip.name == _name)
				{
					playback = ClipPlayback.Play(this, _clip, playback);
					return;
				}
			}
		}
	}
}
