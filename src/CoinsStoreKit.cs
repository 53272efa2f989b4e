/*
 * Represents one coin pack in the sliding coins store. Initialize hides the description and buy
 * button and writes the pack's price from BillingManager into both price labels. Select shows the
 * description and buy button and plays the grow animation, and Deselect undoes them. The buy
 * button asks BillingManager to purchase the matching pack, but only while billing is connected
 * and no purchase popup is open.
 */
using UnityEngine;

public class CoinsStoreKit : MonoBehaviour, INTERFACE_SlidingStoreItem 
{
	public CoinPack coinpack;
	public new string name;

	public Animation animatedPopupObject;
	
	public Animation animatedGrowObject;

	public GameObject objOfPurchaseButton;
	public Button3D componentOfPurchaseButton;

	public TextMesh priceLabel;
	public TextMesh placeLabelPressed;

	public GameObject animatedDescriptionObject;
	
	private int _id;
	

	#region turn on/off
	public void Select()
	{
		ShowDescription();
		Grow();
		ShowPurchaseButton();
	}

	void ShowDescription()
	{
		animatedDescriptionObject.SetActive( true );
	}
	
	public void Deselect()
	{
		Shrink();
		HidePurchaseButton();
		HideDescription();
	}
	#endregion turn on/off


	public void Initialize()
	{
		HideDescription();
		HidePurchaseButton();
		
		AssignPrice();
	}
	
	void HideDescription()
	{
		animatedDescriptionObject.SetActive( false );
	}
	
	void AssignPrice()
	{
		// Without a BillingManager, the labels keep their existing text.
		if( CylaLin.BillingManager.instance == null )
		{
			return;
		}
		
		string _cost = string.Empty;
		
		if( CylaLin.BillingManager.instance.IsConnected() )
		{
			switch( coinpack )
			{
			case CoinPack.Smallest:
				_cost = CylaLin.BillingManager.instance.priceOfCoinpackSmallest.ToString();
				break;
			case CoinPack.Small:
				_cost = CylaLin.BillingManager.instance.priceOfCoinpackSmall.ToString();
				break;
			case CoinPack.Middle:
				_cost = CylaLin.BillingManager.instance.priceOfCoinpackMiddle.ToString();
				break;
			case CoinPack.Big:
				_cost = CylaLin.BillingManager.instance.priceOfCoinpackBig.ToString();
				break;
			case CoinPack.Large:
				_cost = CylaLin.BillingManager.instance.priceOfCoinpackLarge.ToString();
				break;
			}
			
			// When connected, the pack price is followed by a space and the currency code; for
			// example, a price of 1.99 with code EUR gives "1.99 EUR". A disconnected manager
			// shows OOPS! instead.
			_cost = _cost + " " + CylaLin.BillingManager.instance.currencyCode;
		}
		else
		{
			_cost = "OOPS!";
		}

		priceLabel.text = _cost;
		// The pressed-state label gets the same text, so both button states show the same price.
		placeLabelPressed.text = _cost;
	}
	
	public void SetID( int id )
	{
		_id = id;
	}

	public void OnPurchaseButton()
	{
		// A tap is ignored while a purchase popup is open.
		if( PurchasingProcessPopup.instance == null )
		{
			PlayButtonSound();

			PurchaseCoinpack();
		}
	}

	void PlayButtonSound()
	{
		AudioController.instance.PlayUIButtonClick();
	}

	void PurchaseCoinpack()
	{
		// When billing is disconnected, the tap only plays the click sound.
		if( CylaLin.BillingManager.instance.IsConnected() )
		{
			switch( coinpack )
			{
				case CoinPack.Smallest: CylaLin.BillingManager.instance.PurchaseCoinpackSmallest();
					break;
				case CoinPack.Small: CylaLin.BillingManager.instance.PurchaseCoinpackSmall();
					break;
				case CoinPack.Middle: CylaLin.BillingManager.instance.PurchaseCoinpackMiddle();
					break;
				case CoinPack.Big: CylaLin.BillingManager.instance.PurhcaseCoinpackBig();
					break;
				case CoinPack.Large: CylaLin.BillingManager.instance.PurchaseCoinPackLarge();
					break;
			}
		}
	}

	void PurchaseInEditor()
	{
		// coins
		switch( coinpack )
		{
		case CoinPack.Smallest: CylaLin.BillingManager.instance.PurchaseCoinpackSmallest();
			break;
		case CoinPack.Small: CylaLin.BillingManager.instance.PurchaseCoinpackSmall();
			break;
		case CoinPack.Middle: CylaLin.BillingManager.instance.PurchaseCoinpackMiddle();
			break;
		case CoinPack.Big: CylaLin.BillingManager.instance.PurhcaseCoinpackBig();
			break;
		case CoinPack.Large: CylaLin.BillingManager.instance.PurchaseCoinPackLarge();
			break;
		}
	}

	void ShowPurchaseButton()
	{
		objOfPurchaseButton.SetActive( true );
	}

	void HidePurchaseButton()
	{
		objOfPurchaseButton.SetActive( false );
	}

	void AnimatePopup()
	{
		animatedPopupObject.Play( "popup_long" );
	}

	void Grow()
	{
		animatedGrowObject.Play( "120_grow" );
	}
	void Shrink()
	{
		animatedGrowObject.Play( "120_shrink" );
	}

	void OnDrawGizmos()
	{
		Vector3 _itemSize = new Vector3( 3f, 3f, 3f );

		// Draws an editor outline of a 3-unit cube, raised by half its height so it sits on the
		// kit's origin.
		Gizmos.DrawWireCube( transform.position + Vector3.up * _itemSize.y / 2, _itemSize );
	}
}
