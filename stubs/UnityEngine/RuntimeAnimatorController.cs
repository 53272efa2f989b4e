// Stand-in for Unity's RuntimeAnimatorController: only the clips that an Animator's triggers play.
namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
	}
}
