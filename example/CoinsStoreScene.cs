/*
 * Builds the coins store screen: the store with its coins label and its A, B and Back button
 * objects, a sliding store root that lists five coin pack kits, and a chicken that chases a target
 * moved on each swipe. Each swipe first plays the store's sound and then moves the target. The
 * chicken is pointed at the target object itself, not at the per-pack points. The purchasing popup
 * prefab is handed to the billing manager through its static instance.
 */
using UnityEngine;

/// <summary>
/// The CoinsStore scene: the store with its labels and A/B/back buttons, five coin packs under the sliding store,
/// the chicken with the target it chases, and the billing's purchasing popup prefab.
/// </summary>
public static class CoinsStoreScene
{
	public static void Build( Host _host )
	{
		CoinsStore _store = _host.Add<CoinsStore>( "CoinsStore", null );
		_store.coinsLabel = _host.Label( "Coins", _store.gameObject );
		_store.eggsAlignmentComponent = _store.coinsLabel.gameObject.AddComponent<AlignWithTextMeshTwoPoint>();
		_store.eggsAlignmentComponent.textMesh = _store.coinsLabel;
		// Both icons are siblings of the coins label, under the store.
		_store.eggsAlignmentComponent.leftObject = _host.Create( "LeftIcon", _store.gameObject ).transform;
		_store.eggsAlignmentComponent.rightObject = _host.Create( "RightIcon", _store.gameObject ).transform;

		// These buttons get no components; a tap on one reaches the CoinsStore script on their
		// parent, because Host.Tap walks up the parents.
		foreach( string _button in new string[] { "A", "B", "Back" } )
		{
			_host.Create( _button, _store.gameObject );
		}

		EggsUILabel _eggs = _host.CanvasLabel( "Eggs", _store.gameObject ).gameObject.AddComponent<EggsUILabel>();
		_eggs.label = _eggs.GetComponent<UnityEngine.UI.Text>();

		SlidingStore _sliding = _host.Add<SlidingStore>( "Store", null );
		_sliding.items = new SlidingStoreItem[ 5 ];

		CoinsStoreChickenTarget _target = _host.Add<CoinsStoreChickenTarget>( "ChickenTarget", null );
		_target.store = _sliding;
		_target.targets = new Transform[ 5 ];
		GameObject _targets = _host.Create( "Targets", null );

		for( int i = 0; i < 5; i ++ )
		{
			CoinsStoreKit _kit = Kit( _host, _sliding.gameObject, (CoinPack)i );
			_kit.transform.localPosition = new Vector3( i * 5f, 0f, 0f );
			// Each sliding store entry names a live kit under the sliding store and points at it,
			// not at an inactive prefab.
			_sliding.items[ i ] = new SlidingStoreItem();
			_sliding.items[ i ].name = _kit.gameObject.name;
			_sliding.items[ i ].prefab = _kit.gameObject;

			// Four units a pack: the chicken's steps of 8/30 reach each target exactly.
			_target.targets[ i ] = _host.Create( _kit.gameObject.name, _targets ).transform;
			_target.targets[ i ].localPosition = new Vector3( i * 4f, 0f, 0f );
		}

		_sliding.onSwipe.AddListener( _store.PlaySwipeSound );
		// Listeners run in the order they were added, so the swipe sound plays before the target
		// changes.
		_sliding.onSwipe.AddListener( _target.ChangeTarget );

		CoinsStoreChicken _chicken = _host.Add<CoinsStoreChicken>( "CoinsStoreChicken", null );
		_chicken.delay = 0.3f;
		// The chicken follows the ChickenTarget object, not the pack targets directly.
		_chicken.target = _target.transform;
		_chicken.animatorComponent = _host.AddAnimator( _chicken.gameObject, _host.Clip( "chase", 0.5f, null ), _host.Clip( "idle", 1f, null ) );

		// Host adds a BillingManager in its constructor, before any scene is loaded; this line
		// needs that manager's instance to be set by then.
		CylaLin.BillingManager.instance.purchasingProcessPopupPrefab = PopupPrefab( _host );
	}

	static CoinsStoreKit Kit( Host _host, GameObject _parent, CoinPack _pack )
	{
		CoinsStoreKit _kit = _host.Add<CoinsStoreKit>( _pack.ToString(), _parent );
		_kit.coinpack = _pack;
		_kit.name = _pack.ToString();
		// One Animation with three clips serves as both the grow animation and the popup
		// animation.
		_kit.animatedGrowObject = _host.AddAnimation( _kit.gameObject, "120_grow", "120_shrink", "popup_long" );
		_kit.animatedPopupObject = _kit.animatedGrowObject;
		_kit.objOfPurchaseButton = _host.Create( "Purchase", _kit.gameObject );
		_kit.componentOfPurchaseButton = _kit.objOfPurchaseButton.AddComponent<Button3D>();
		_kit.priceLabel = _host.Label( "Price", _kit.gameObject );
		// The pressed price label sits on the purchase button, while the plain price label sits on
		// the kit.
		_kit.placeLabelPressed = _host.Label( "PricePressed", _kit.objOfPurchaseButton );
		_kit.animatedDescriptionObject = _host.Create( "Description", _kit.gameObject );
		return _kit;
	}

	static GameObject PopupPrefab( Host _host )
	{
		PurchasingProcessPopup _popup = _host.Prefab( "PurchasingProcessPopup" ).AddComponent<PurchasingProcessPopup>();
		_popup.spinnerIconObject = _host.Create( "Spinner", _popup.gameObject );
		_popup.successAnimatedIcon = _host.Create( "Success", _popup.gameObject );
		// The close clip lasts 0.7 seconds and fires no event at its end.
		_popup.animatorComponent = _host.AddAnimator( _popup.gameObject, _host.Clip( "close", 0.7f, null ) );
		return _popup.gameObject;
	}
}
