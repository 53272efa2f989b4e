// Stand-in for Unity's Rigidbody: forces add to the velocities, nothing is simulated.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }

		public void AddForce(Vector3 _force)
		{
			velocity += _force;
		}

		public void AddTorque(Vector3 _torque)
		{
			angularVelocity += _torque;
		}
	}
}
