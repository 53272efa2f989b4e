// Stand-in for Unity's AnimatorClipInfo: the clip an Animator plays.
namespace UnityEngine
{
	public struct AnimatorClipInfo
	{
		public AnimationClip clip { get; internal set; }
	}
}
