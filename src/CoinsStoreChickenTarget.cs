/*
 * Moves this object to the targets entry that matches the sliding store's current index, and skips
 * any index outside the store's item range.
 */
using UnityEngine;

public class CoinsStoreChickenTarget : MonoBehaviour 
{
	public SlidingStore store;

	public Transform[] targets;

	public void ChangeTarget()
	{
		int _current = store.GetCurrentIndex();

		if( _current > -1 && _current < store.items.Length )
		{
			transform.position = targets[ _current ].position;
		}
	}

	void Start()
	{
		
	}

	void Update()
	{
		
	}
}
