/*
 * Builds the characters store screen in code: the store object with its buttons, coins label and
 * eggs label, then a sliding store root that holds twenty character kits. The kits go into
 * CharactersStorage in enum order, spaced along x. All of them share one inactive item interface
 * prefab. AlignedIcon and ItemInterfacePrefab are helpers that Build calls before the kit loop.
 */
using UnityEngine;
using Gambling;

/// <summary>
/// The CharactersStore scene: the store with its labels and buttons, and one kit a character under the sliding store.
/// </summary>
public static class CharactersStoreScene
{
	/// <summary>
	/// The kits cycle through these by index modulo three: kit 0 is Regular, 1 Rare, 2 Epic, 3
	/// Regular again, and kit 19 is Rare.
	/// </summary>
	static readonly ChickenRarityType[] rarities = { ChickenRarityType.Regular, ChickenRarityType.Rare, ChickenRarityType.Epic };

	public static void Build( Host _host )
	{
		CharactersStore _store = _host.Add<CharactersStore>( "CharactersStore", null );

		_store.buttonsManager = _host.Create( "Buttons", _store.gameObject );
		_store.animatedBackButtonObject = _host.Create( "Home", _store.buttonsManager );
		_store.animatedCoinsObject = _host.Create( "Coins", _store.buttonsManager );
		_store.coinsUI = _host.Label( "CoinsLabel", _store.animatedCoinsObject );
		_store.coinsTextAligner = AlignedIcon( _host, _store.coinsUI );

		EggsUILabel _eggs = _host.CanvasLabel( "Eggs", _store.gameObject ).gameObject.AddComponent<EggsUILabel>();
		_eggs.label = _eggs.GetComponent<UnityEngine.UI.Text>();
		_store.eggsLabelObject = _eggs.gameObject;

		// The sliding store is a scene root of its own, not a child of the store, so paths to its
		// kits begin with "Store".
		SlidingStore _sliding = _host.Add<SlidingStore>( "Store", null );
		_store.swipesManager = _host.Create( "Swipes", _sliding.gameObject );
		_sliding.onSwipe.AddListener( _store.OnSwipeSound );

		CharactersStorage _storage = _sliding.gameObject.AddComponent<CharactersStorage>();
		_storage.slidingStore = _sliding;
		_storage.storeCharacters = new CharactersStoreKit[ 20 ];

		// The prefab is made once and handed to every kit, so all twenty kits refer to the same
		// object.
		GameObject _interface = ItemInterfacePrefab( _host );

		for( int i = 0; i < 20; i ++ )
		{
			// The index is cast straight to ConcreteResultType, so slot i of the array holds the
			// kit for enum value i.
			_storage.storeCharacters[ i ] = Kit( _host, _sliding.gameObject, (ConcreteResultType)i, rarities[ i % 3 ], _interface );
			// Kits sit five units apart along x: kit 3 at x 15, kit 19 at x 95.
			_storage.storeCharacters[ i ].transform.localPosition = new Vector3( i * 5f, 0f, 0f );
		}
	}

	static AlignObjectWithTextMesh AlignedIcon( Host _host, TextMesh _label )
	{
		// The icon is made under the label's parent, so the label must already have a parent; the
		// alignment offset keeps its default.
		AlignObjectWithTextMesh _align = _label.gameObject.AddComponent<AlignObjectWithTextMesh>();
		_align.textMesh = _label;
		_align.alignedObject = _host.Create( "Icon", _label.transform.parent.gameObject ).transform;
		return _align;
	}

	static GameObject ItemInterfacePrefab( Host _host )
	{
		CharacterStoreItemInterface _interface = _host.Prefab( "Interface" ).AddComponent<CharacterStoreItemInterface>();
		GameObject _root = _interface.gameObject;

		_interface.AcceptButtonAnimation = _host.Create( "Play", _root );
		_interface.purchaseForCoinsButton = _host.Create( "Purchase", _root );
		// The Purchase object serves as both the button and its animation, and below, one TextMesh
		// serves as both the price text and the coins price label.
		_interface.PurchaseButtonAnimation = _interface.purchaseForCoinsButton;
		_interface.gambleButtonAnimation = _host.Create( "Gamble", _root );
		_interface.tapAnimatedObject = _host.Create( "Locked", _root );
		_interface.priceText = _host.Label( "Price", _interface.purchaseForCoinsButton );
		_interface.coinsPriceLabel = _interface.priceText;
		_interface.coinsPriceAlignment = AlignedIcon( _host, _interface.priceText );
		return _root;
	}

	static CharactersStoreKit Kit( Host _host, GameObject _parent, ConcreteResultType _type, ChickenRarityType _rarity, GameObject _interface )
	{
		CharactersStoreKit _kit = _host.Add<CharactersStoreKit>( _type.ToString(), _parent );
		_kit.gamblingConcreteResult = _type;
		// Only ChickenClassic starts owned; every other kit starts not purchased.
		_kit.isPurchased = _type == ConcreteResultType.ChickenClassic;
		_kit.rarity = _rarity;
		_kit.itemInterfacePrefab = _interface;
		_kit.shrinkGrowAnimation = _host.AddAnimation( _kit.gameObject, "130_grow", "130_shrink" );

		GameObject _model = _host.Create( "Model", _kit.gameObject );
		_kit.characterTurnAnimation = _host.AddAnimation( _model, "turning" );
		_kit.itemMesh = _model.AddComponent<MeshRenderer>();
		// Each kit gets its own three placeholder materials, since Material makes a new one on
		// every call.
		_kit.lockedMaterial = _host.Material( "locked" );
		_kit.defaultMaterial = _host.Material( "default" );
		_kit.highlightMaterial = _host.Material( "highlight" );
		return _kit;
	}
}
