/*
 * Moves a chicken toward a target transform using two states. While Idle, once the target's x
 * differs from its own, it waits delay seconds and then switches to Chasing and triggers the chase
 * animation. While Chasing, it moves toward the target at 8 units per second, and within 0.1 units
 * it snaps onto the target and returns to Idle.
 */
using UnityEngine;
using System.Collections;
using Gambling;

public class CoinsStoreChicken : MonoBehaviour 
{
	enum State{ Chasing, Idle} State state = State.Idle;

	bool isPreparingToGo = false;

	public float delay;

	public Animator animatorComponent;
	public Transform target;

	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		Behaviour();
	
	}

	void Behaviour()
	{
		switch( state )
		{
			case State.Chasing:
				Chase();
				break;
			case State.Idle:
				Targeting();
				break;
		}
	}

	void Chase()
	{
		if( target.position.x != transform.position.x )
		{
			Vector3 _dir = target.position - transform.position;
			
			transform.Translate( _dir.normalized * Time.deltaTime * 8, Space.World );
			
			Catching();
		}
	}

	void Catching()
	{
		if( Vector3.Distance( target.position, transform.position ) < 0.1f )
		{
			transform.position = target.position;

			SetIdleState();
		}
	}

	void SetIdleState()
	{
		animatorComponent.SetTrigger( "idle" );

		state = State.Idle;
	}

	void Targeting()
	{
		// isPreparingToGo stops a new PrepareToGo from starting each frame while one is already
		// waiting.
		if( target.position.x != transform.position.x && !isPreparingToGo )
		{
			StartCoroutine( PrepareToGo() );
		}
	}

	void SetChasingState()
	{
		animatorComponent.SetTrigger( "chase" );

		state = State.Chasing;
	}

	IEnumerator PrepareToGo()
	{
		isPreparingToGo = true;

		yield return new WaitForSeconds( delay );

		SetChasingState();

		yield return null;

		isPreparingToGo = false;
	}

	public void ChangeTarget()
	{
		Debug.Log( "change target" );
	}
}
