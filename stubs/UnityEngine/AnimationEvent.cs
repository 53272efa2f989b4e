// Stand-in for Unity's AnimationEvent: at time, functionName is sent to the animated object.
namespace UnityEngine
{
	public sealed class AnimationEvent
	{
		public float time { get; set; }
		public string functionName { get; set; }
	}
}
