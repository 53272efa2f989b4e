/*
 * Represents one purchasable character in the sliding character store. Awake instantiates the item
 * interface under this object, wires its play, buy and gamble callbacks back here and hides its
 * buttons. Initialize then sets locked or purchased graphics from isPurchased, registers the kit
 * in CharactersStore.characterKits and sets the egg price from remote settings by rarity. Buying
 * for eggs checks EggsStorage against that price, then saves ownership to the character's file,
 * updates the matching CharactersList entry, spends the eggs and blinks the mesh. Select and
 * Deselect swap the buttons and the animations.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Gambling;

public class CharactersStoreKit : MonoBehaviour, INTERFACE_SlidingStoreItem
{	
	/// <summary>
	/// Starts as the inspector value, and Purchase sets it true. ShowProperGraphics and
	/// ShowProperButtons read it to choose locked or purchased visuals.
	/// </summary>
	public bool isPurchased;

	public Gambling.ConcreteResultType gamblingConcreteResult;

	public Gambling.ChickenRarityType rarity;
	
	/// <summary>
	/// Read only by OnDrawGizmos, which draws a red outline around the selected kit.
	/// </summary>
	bool isSelected;
	
	public Animation shrinkGrowAnimation;
	
	public Animation characterTurnAnimation;

	public GameObject itemInterfacePrefab;
	
	public CharacterStoreItemInterface itemInterfaceComponent;
	
	public AbstractAvatar avatarPrefab;

	public MeshRenderer itemMesh;

	public Material lockedMaterial;
	public Material defaultMaterial;
	public Material highlightMaterial;

	/// <summary>
	/// Egg cost, set by PriceLabelAssign during Initialize. It stays 0 until then.
	/// </summary>
	private int price;
	
	#region messages
	public void OnPurchaseForEggsButton()
	{		
		PlayButtonSound();
		
		// Equal counts are enough: with 150 eggs and a price of 150, the purchase goes ahead.
		if( EggsStorage.instance.GetEggs() >= price )
		{
			PurchaseForEggs();
		}
		else
		{
			OnNotEnoughtEggs();
		}
	}
	
	void PurchaseForEggs()
	{
		// Purchase runs before the eggs are spent, so ownership is saved and CharactersList is
		// updated first. The blink starts last.
		GamblingSerializableProbability.Evaluate();
		Purchase();
		SpendEggs();
		PlayPurchasingSound();

		StartCoroutine( Coroutine_BlinkCharacterMesh() );
	}

	IEnumerator Coroutine_BlinkCharacterMesh()
	{
		// Six steps 0.1 s apart alternate the highlight and default materials, starting with
		// highlight, so the mesh flashes three times. The loop ends on the default material.
		int _timesLeft = 3 * 2;
		bool _material = true;

		while( _timesLeft > 0 )
		{
			if( _material )
			{
				itemMesh.material = highlightMaterial;
			}
			else
			{
				itemMesh.material = defaultMaterial;
			}

			_material = !_material;
			_timesLeft --;
			
			yield return new WaitForSeconds( 0.1f );
		}

		itemMesh.material = defaultMaterial;

		yield return null;
	}
	
	void SpendEggs()
	{
		EggsStorage.instance.SpendEggs( price );
		
		UpdateEggsLabel();
	}
	
	void PlayButtonSound()
	{
		AudioController.instance.PlayUIButtonClick();
	}
	#endregion messages
	
	#region purchasing
	/// <summary>
	/// Writes ownership to disk before updating CharactersList, which relies on
	/// CharactersList.instance existing. It then swaps the locked buttons and tap hint for the
	/// purchased buttons.
	/// </summary>
	public void Purchase()
	{
		isPurchased = true;
		
		Save();
		
		UpdateInfoInCharactersList();
		
		itemInterfaceComponent.HideButtons();
		itemInterfaceComponent.HideTapAnimated();
		itemInterfaceComponent.ShowPurchasedButtons();
		
		ShowPurchasedGraphics();
	}
	
	void Save()
	{
		// Only the purchase flag is written. The file name comes from CharactersFiles for this
		// kit's gambling result.
		CharacterSerializableData _charData = new CharacterSerializableData();
		_charData._isPurchased = true;
		CharacterSerializableData.Save( _charData, CharactersFiles.GetFilenameByConcreteResultType( gamblingConcreteResult ) );
	}
	
	void UpdateEggsLabel()
	{
		EggsUILabel.instance.UpdateLabel();
	}
	
	void OnNotEnoughtEggs()
	{
		CharactersStore.instance.OnNotEnoughtEggs();
	}
	
	void PlayPurchasingSound()
	{
		AudioController.instance.PlayPurchasingCharacter();
	}
	#endregion purchasing
	
	#region play button
	public void OnPlayButton()
	{
		ProcessSoundOnPlayButton();
		
		CreateAvatarMessage();
		LoadNextScene();
	}
	
	void ProcessSoundOnPlayButton()
	{
		if( AudioController.instance != null )
		{
			AudioController.instance.PlayUIButtonClick();
			AudioController.instance.StopCharacterStoreMusic();
		}
	}
	
	void CreateAvatarMessage()
	{
		// Passes the sliding store's current index along with the prefab and result type.
		// CharactersStore.ApplyBookmark later uses the result type to scroll back to this
		// character.
		AvatarMessage.CreateMessage( avatarPrefab, SlidingStore.instance.GetCurrentIndex(), gamblingConcreteResult );
	}
	
	void LoadNextScene()
	{				
		LoadLevelUsingLevelSummaryMessage();
	}
	
	bool IsTutorialWatched()
	{
		StatisticsSerializableData _data = PlayerStatistics.GetData();
		
		if( _data != null )
			return _data.IsTutorialWatched();
		
		Debug.Log( "*Statistics not found*" );

		return true;
	}
	
	void LoadLevelUsingLevelSummaryMessage()
	{	
		// Without a LevelSummaryMessage, the play button only plays the click, stops the music and
		// creates the avatar message. No scene switch is requested.
		if( LevelSummaryMessage.instance != null )
		{				
			TransitionController.Instance.SwitchScene( Scenes.Gameplay );
		}
	}

	void ShowTutorial()
	{
		TransitionController.Instance.SwitchScene( Scenes.Tutorial );
	}

	#endregion play button
	
	#region gamble button
	public void OnGambleButton()
	{
		CharactersStore.instance.OnGambleButton();
	}

	#endregion gamble button
	
	void Awake()
	{
		// The interface must exist before its callbacks are wired and its buttons hidden, so these
		// three steps keep this order.
		InstantiateItemInterface();
		HandleItemInterfaceCallbacks();
		
		itemInterfaceComponent.HideButtons();
	}
	
	void InstantiateItemInterface()
	{
		// Parented to this kit and placed at its local origin, so the buttons follow the kit's
		// transform.
		GameObject obj = Instantiate( itemInterfacePrefab, gameObject.transform );
		obj.transform.localPosition = Vector3.zero;
		
		itemInterfaceComponent = obj.GetComponent< CharacterStoreItemInterface >();
	}
	
	void HandleItemInterfaceCallbacks()
	{
		itemInterfaceComponent.onPlayButton = OnPlayButton;
		itemInterfaceComponent.onPurchaseForEggsButton = OnPurchaseForEggsButton;
		itemInterfaceComponent.onGambleButton = OnGambleButton;
	}


	/// <summary>
	/// Relies on itemInterfaceComponent from Awake, and on CharactersStore.instance for
	/// registration.
	/// </summary>
	public void Initialize()
	{
		ShowProperGraphics();
		RegisterInStoreList();

		CoinsPriceAssign();
	}
	
	void CoinsPriceAssign()
	{
		PriceLabelAssign();
	}



	void PriceLabelAssign()
	{
		price = GetPriceDependRarity();

		itemInterfaceComponent.PriceLabelAssign( price.ToString() );
	}

	/// <summary>
	/// Any remote value that is 0 is replaced by a default: 200 for epic, 150 for rare and 100 for
	/// regular. A value can be 0 because it was returned that way or because an earlier GetInt
	/// threw and skipped it. For example, a remote rare price of 120 is kept, while a missing epic
	/// price gives 200. A rarity outside the three cases yields 0.
	/// </summary>
	int GetPriceDependRarity()
	{
		int _priceEpicChick = 0;
		int _priceRareChick = 0;
		int _priceRegularChick = 0;

		try
		{
			_priceEpicChick = RemoteSettings.GetInt( "priceOfEpicChicken" );
			_priceRareChick = RemoteSettings.GetInt( "priceOfRareChicken" );
			_priceRegularChick = RemoteSettings.GetInt( "priceOfRegularChicken" );
		}
		catch( System.Exception ex )
		{
			Debug.Log( ex );
		}

		if( _priceEpicChick == 0 )
		{
			_priceEpicChick = 200;
		}
		if( _priceRareChick == 0 )
		{
			_priceRareChick = 150;
		}
		if( _priceRegularChick == 0 )
		{
			_priceRegularChick = 100;
		}

		switch( rarity )
		{
			case ChickenRarityType.Epic: return _priceEpicChick;
			case ChickenRarityType.Rare: return _priceRareChick;
			case ChickenRarityType.Regular: return _priceRegularChick;
		}



		return 0;
	}
	
	void RegisterInStoreList()
	{
		CharactersStore.instance.characterKits.Add( this );
	}
	
	void ProcessSavedData()
	{
		if( !isPurchased )
		{
			CharacterSerializableData _data = CharacterSerializableData.Load( CharactersFiles.GetFilenameByConcreteResultType( gamblingConcreteResult ) );
			
			if( _data == null )
			{
				_data = new CharacterSerializableData();
				_data._isPurchased = false;
			}
			else
			{
				isPurchased = _data._isPurchased;
			}
		}
	}
	
	/// <summary>
	/// The saved file takes precedence over the field. A file saying not purchased returns false
	/// even if isPurchased is true, and the field is used only when Load returns null.
	/// </summary>
	public bool IsPurchased()
	{
		CharacterSerializableData _data = CharacterSerializableData.Load( CharactersFiles.GetFilenameByConcreteResultType( gamblingConcreteResult ) );
		
		if( _data != null )
			return _data._isPurchased;
		else
			return isPurchased;
	}
	
	void ShowProperGraphics()
	{
		if( isPurchased )
		{
			ShowPurchasedGraphics();
		}
		else
		{
			ShowLockedGraphics();
		}
	}
	
	void ShowPurchasedGraphics()
	{
		itemInterfaceComponent.HideTapAnimated();

		itemMesh.material = defaultMaterial;
	}
	
	void ShowLockedGraphics()
	{		
		itemInterfaceComponent.ShowTapAnimated();

		itemMesh.material = lockedMaterial;
	}
	
	void AddCharacterToGambleListOfCharacters()
	{
		if( CharactersList.instance != null )
		{
			UpdateInfoInCharactersList();
		}
	}
	
	/// <summary>
	/// Adds a new CharacterItem when none matches this result type, and otherwise updates the
	/// existing entry's ownership and file name. Repeated calls therefore keep one entry per type.
	/// </summary>
	void UpdateInfoInCharactersList()
	{
		Gambling.CharacterItem _chItem = CharactersList.instance.GetCharacterItemByConcreteType( gamblingConcreteResult );
		
		string _filename = CharactersFiles.GetFilenameByConcreteResultType( gamblingConcreteResult );

		if( _chItem == null )
			CharactersList.instance.listOfCharacters.Add( new Gambling.CharacterItem( gamblingConcreteResult, isPurchased, rarity, _filename ) );
		else
		{
			_chItem.isOwned = isPurchased;
			_chItem.filename = _filename;
		}
	}
	
	#region actions on selecting/deselecting
	/// <summary>
	/// Shows buy or play buttons according to ownership, plays the grow animation and starts the
	/// turning animation. Deselect reverses each step.
	/// </summary>
	public void Select()
	{
		ShowProperButtons();
		
		Grow();
		PlayTurningAnimation();
		
		isSelected = true;
	}
	
	void ShowProperButtons()
	{
		if( isPurchased )
		{
			itemInterfaceComponent.ShowPurchasedButtons();
		}
		else
		{
			itemInterfaceComponent.ShowLockedButtons();
		}
	}
	
	void Grow()
	{
		shrinkGrowAnimation.Play( "130_grow" );
	}
	
	void PlayTurningAnimation()
	{
		characterTurnAnimation.Play( "turning" );
	}
	
	public void Deselect()
	{
		itemInterfaceComponent.HideButtons();
		
		Shrink();
		StopTurningAnimation();
		
		isSelected = false;
	}
	
	void Shrink()
	{
		shrinkGrowAnimation.Play( "130_shrink" );
	}
	
	void StopTurningAnimation()
	{
		characterTurnAnimation.Stop();
	}
	
	public void SetID( int id )	{ }
	#endregion actions on selecting/deselecting
	
	void OnDrawGizmos()
	{
		// Draws an editor outline sized at five times the world scale. The selected kit also gets
		// a slightly larger red cube.
		Gizmos.DrawWireCube( transform.position, transform.lossyScale * 5f );
		
		if( isSelected )
		{
			Gizmos.color = Color.red;
			Gizmos.DrawWireCube( transform.position, transform.lossyScale * 5.1f );
		}
	}
}
