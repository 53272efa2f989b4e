// Stand-in for Unity's ParticleSystem: Emit only counts the particles.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public int emitted;

		public void Emit(int _count)
		{
			emitted += _count;
		}
	}
}
