using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Popup shown while a purchase runs: spins an icon every frame, then on success shows an icon,
/// plays a sound, fades out and destroys itself.
/// </summary>
public class PurchasingProcessPopup : MonoBehaviour {

	public static PurchasingProcessPopup instance;			//singleton

	public GameObject spinnerIconObject;			//object logo to rotate
	public GameObject successAnimatedIcon;			//icon in the popup

	public Animator animatorComponent;
	#region INTERFACE

	/// <summary>
	/// Displays icon with success result and then hide and then destroy it.
	/// </summary>
	public void DisplaySuccess () {
		StartCoroutine (Coroutine_Success ());
	}

	/// <summary>
	/// Timeline: 0.5 s wait, success icon and sound, 1.5 s hold, "close" trigger, 0.7 s for the
	/// fade, then teardown; about 2.7 s in all.
	/// </summary>
	IEnumerator Coroutine_Success () {

		yield return new WaitForSeconds (0.5f);
		ShowSuccessIcon ();
		PlayPurchasingSuccessSound ();
		yield return new WaitForSeconds (1.5f);
		AnimateFadeOut ();
		// Destroy only after the fade has had time to play, or the close animation is cut off.
		yield return new WaitForSeconds (0.7f);
		EnableParentWindowControl ();
		DestroyPopup ();

		yield return null;

	}

	void ShowSuccessIcon () {
		successAnimatedIcon.SetActive (true);
	}

	void PlayPurchasingSuccessSound () {
		AudioController.instance.PlayCashPurchasingSuccess ();
	}

	void AnimateFadeOut () {
		animatorComponent.SetTrigger ("close");
	}

	/// <summary>
	/// Public so the popup can be torn down without the success sequence; it restores window
	/// control itself.
	/// </summary>
	public void DestroyPopup () {
		EnableParentWindowControl ();			//enables all user controllers
		Destroy (gameObject);					//destroying popup
	}

	#endregion

	#region POPUP BLOCKING AND ENABLING WINDOW CONTROL METHODS

	void EnableParentWindowControl () {
		EnableCharactersStoreControl ();
	}

	void EnableCharactersStoreControl () {
	}

	#endregion

	#region COMPONENT LIFECYCLE
	void Awake () {
		Singleton ();
	}

	/// <summary>
	/// A second popup destroys itself at once, so only the first one spins and reports success.
	/// </summary>
	void Singleton () {
		if (instance == null) {
			instance = this;
		} else {
			DestroyImmediate (gameObject);
		}
	}



	// Use this for initialization
	void Start () {
		HideSuccessIcon ();
		DisableParentWindowControl ();
	}

	void DisableParentWindowControl () {
		DisableCharactersStoreControl ();
	}

	void DisableCharactersStoreControl () {
	}

	void HideSuccessIcon () {
		successAnimatedIcon.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
		RotateSpinner ();
	}

	void RotateSpinner () {
		// Minus 300 degrees per second scaled by frame time, so the spin rate does not depend on
		// frame rate.
		spinnerIconObject.transform.Rotate (0f, 0f, -Time.deltaTime * 300);
	}
	#endregion
}
