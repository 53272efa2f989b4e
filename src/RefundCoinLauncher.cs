/*
 * Launches a refunded coin on Start. It registers the coin with GamblingAnimation for later
 * cleanup, pushes it with a random velocity scaled by multiplier, then adds a fixed spin.
 */
using UnityEngine;

public class RefundCoinLauncher : MonoBehaviour 
{
	public Vector3 velocity;
	public Rigidbody rigidbodyComponent;

	public float multiplier;
 
	void Start() 
	{
		AddToList();
		RandomizeVelocity();
		rigidbodyComponent.AddForce(velocity * multiplier);
		AddTorque();
	}

	void AddToList()
	{
		GamblingAnimation.instance.refundedCoins.Add(this.gameObject);
	}
	
	void RandomizeVelocity()
	{
		// Before scaling, x is in ±1.2, y in 1 to 1.5 and z in 0.5 to 1.5; OnDrawGizmos draws this
		// vector.
		velocity = new Vector3(Random.Range(-1.2f, 1.2f), Random.Range(1f, 1.5f), Random.Range(0.5f, 1.5f));
	}

	void AddTorque()
	{
		//Lets add some spinning
		Vector3 torque = new Vector3(45, 45, 45);
		rigidbodyComponent.AddTorque(torque);
	}

	void Update() 
	{

	}

	void OnDrawGizmos() 
	{
		Gizmos.DrawLine(this.transform.position, this.transform.position + velocity);
	}
}
