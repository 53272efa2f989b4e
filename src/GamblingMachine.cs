/*
 * Wraps the gambling machine's animator in trigger methods behind a static instance. It turns
 * animation callbacks into sounds or into UnityEvent calls for the dropped present, the finished
 * flight and the shown gift. It also limits punching with a short cooldown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class GamblingMachine : MonoBehaviour 
{

	public static GamblingMachine instance;
	/// <summary>
	/// PlayPunched clears this and it is set again 0.3 s later; GambleMaster.OnPunch ignores
	/// punches while it is false.
	/// </summary>
	public bool isPunchAllowed = true;
	public Animator animatorComponent;
	public UnityEvent onPresentDroped;
	public UnityEvent onPresentFlied;
	public UnityEvent onGiftShowed;
	public Transform pivotOfPresent;

	void Awake()
	{
		Singleton();
	}

	void Singleton()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public Transform GetPresentTransform()
	{
		return pivotOfPresent;
	}

	public void PlayIdle()
	{
		animatorComponent.SetTrigger("idle");
	}

	public void PlayPunched()
	{
		isPunchAllowed = false;
		animatorComponent.SetTrigger("punch");
		// Punching is enabled again after 0.3 s, so punches within that window are dropped.
		StartCoroutine(Coroutine_DelayPunching());
	}

	IEnumerator Coroutine_DelayPunching()
	{
		yield return new WaitForSeconds(0.3f);
		isPunchAllowed = true;
		yield return null;
	}

	public void PlayAction()
	{
		animatorComponent.SetTrigger("action");
	}

	public void PlayPresentFlight()
	{
		animatorComponent.SetTrigger("present");
	}

	public void PlayPresentOpen()
	{
		animatorComponent.SetTrigger("opening");
	}


	#region AnimationCallbacks

	/// <summary>
	/// Methods in this region only play sounds or invoke the UnityEvents; several are empty.
	/// </summary>
	public void OnMachineScream()
	{
		AudioController.instance.PlayGambleMachineVoice();
	}

	public void OnMachineScreamWhenOpens()
	{

	}

	public void OnOpeningDoor()
	{

	}

	public void OnTriggerPull()
	{
		AudioController.instance.PlayGamblingMachineProcessing();
	}

	public void OnStartShaking()
	{

	}

	public void OnShakingComplete()
	{
		
	}

	public void OnPresentDroped()
	{
		if (onPresentDroped != null)
		{
			onPresentDroped.Invoke();
		}
	}

	public void OnPresentFlied()
	{
		if (onPresentFlied != null)
		{
			onPresentFlied.Invoke();
		}
	}

	public void OnPresentFlight()
	{

	}

	public void OnPresentOpen()
	{
		AudioController.instance.PlayGamblingPresentOpening();
	}

	public void OnGiftShowed()
	{
		if (onGiftShowed != null)
		{
			onGiftShowed.Invoke();
		}
	}

	#endregion

}
