using UnityEngine;

/// <summary>
/// Per-character store item: forwards button taps to assigned delegates and switches which buttons
/// are visible.
/// </summary>
public class CharacterStoreItemInterface : MonoBehaviour {

	#region DELEGATES

	public GameObject 	PurchaseButtonAnimation;
	public GameObject 	gambleButtonAnimation;
	public GameObject 	purchaseForCoinsButton;
	/// <summary>
	/// Tap animation, should be disabled on first cas tap
	/// </summary>
	public GameObject 	tapAnimatedObject;
	/// <summary>
	/// Button to display after hatch, should be animated as well as other buttons
	/// </summary>
	public GameObject 	AcceptButtonAnimation;

	/// <summary>
	/// Mesh to display price on
	/// </summary>
	public TextMesh 	priceText;
	public TextMesh 	coinsPriceLabel;
	public AlignObjectWithTextMesh 	coinsPriceAlignment;

	public CharacterStoreItemInterfaceDelegate onPurchaseForEggsButton;
	public CharacterStoreItemInterfaceDelegate onPlayButton;
	public CharacterStoreItemInterfaceDelegate onGambleButton;
	#endregion

	#region BUTTON HANDLERS

	/// <summary>
	/// Each handler checks for null, so a button with no delegate assigned does nothing.
	/// </summary>
	public void OnPurchaseForEggsButton () {
		if (onPurchaseForEggsButton != null) {
			onPurchaseForEggsButton ();
		}
	}

	public void OnPlayButton () {
		if (onPlayButton != null) {
			onPlayButton ();
		}
	}

	public void OnGambleButton () {
		if (onGambleButton != null) {
			onGambleButton ();
		}
	}

	/// <summary>
	/// Price text assigment
	/// </summary>
	public void PriceLabelAssign (string _price) {
		coinsPriceLabel.text = _price;
		coinsPriceAlignment.Align ();
	}

	/// <summary>
	/// Buttons animations
	/// </summary>
	public void ShowPurchasedButtons () {
		AcceptButtonAnimation.SetActive (true);
		purchaseForCoinsButton.SetActive (false);
		gambleButtonAnimation.SetActive (false);
	}

	/// <summary>
	/// Locked state, the reverse of ShowPurchasedButtons: purchase and gamble buttons show and
	/// accept is hidden.
	/// </summary>
	public void ShowLockedButtons () {
		AcceptButtonAnimation.SetActive (false);
		purchaseForCoinsButton.SetActive (true);
		gambleButtonAnimation.SetActive (true);
	}

	public void HideButtons () {
		AcceptButtonAnimation.SetActive (false);
		purchaseForCoinsButton.SetActive (false);
		gambleButtonAnimation.SetActive (false);
	}

	public void HideTapAnimated () {
		tapAnimatedObject.SetActive (false);
	}

	public void ShowTapAnimated () {
		tapAnimatedObject.SetActive (true);
	}

	#endregion
}
