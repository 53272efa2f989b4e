/*
 * A popup whose close button calls onDestroy, if set, before destroying itself.
 */
using UnityEngine;

public class RateUsPopup : MonoBehaviour, IDestroyingDelegate
{
	public Callback onDestroy { get; set; }

	public void OnCloseButton()
	{
		if (onDestroy != null)
		{
			onDestroy();
		}
		Destroy(gameObject);
	}
}
