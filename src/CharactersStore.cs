/*
 * Runs the character store scene. Awake hides the animated coin counter and back button, and Start
 * reveals them on a short timer, starts the store music and scrolls the sliding store to a
 * character named by a leftover GambleMessage or AvatarMessage before destroying those messages.
 * The coin label reads from CoinsStorage and creates it if it is missing. Each CharactersStoreKit
 * registers itself in characterKits and forwards its gamble and not-enough-eggs events here
 * through the static instance. Exits by the home button, Escape, gamble or coins store pick the
 * next scene from GameModeMessage and PassableStoreBookmark and stop the store music.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharactersStore : MonoBehaviour 
{
	/// <summary>
	/// Set by the first instance to wake, and later instances leave it unchanged. Kits register and
	/// report through it, so it has to be set before any kit calls Initialize.
	/// </summary>
	public static CharactersStore instance;

	public TextMesh coinsUI;

	public GameObject animatedBackButtonObject;
	public GameObject animatedCoinsObject;

	public AlignObjectWithTextMesh coinsTextAligner;

	public GameObject eggsLabelObject;

	public GameObject buttonsManager;
	public GameObject swipesManager;

	public List<CharactersStoreKit> characterKits;

	/// <summary>
	/// Turns off both input managers so buttons and swipes stop responding. EnableControl turns
	/// them back on.
	/// </summary>
	public void DisableControl()
	{
		buttonsManager.SetActive( false );
		swipesManager.SetActive( false );
	}

	public void EnableControl()
	{
		buttonsManager.SetActive( true );
		swipesManager.SetActive( true );
	}

	void Awake()
	{
		// Hidden here so ShowUI_Coroutine can switch them on in sequence after Start.
		animatedBackButtonObject.SetActive( false );
		animatedCoinsObject.SetActive( false );

		Singleton();
	}

	void Singleton()
	{
		if( instance == null )
			instance = this;
	}

	void Start()
	{
		ProcessAudioOnCharacterStoreStart();
		// ApplyBookmark reads AvatarMessage.instance, so it must run before DestroyAvatarMessage
		// removes that message. Swapping the two lines would skip the scroll to the avatar's
		// character.
		ApplyBookmark();
		DestroyAvatarMessage();

		StartCoroutine( ShowUI_Coroutine() );

		UpdateCoinsUI();

		SendAnalytics();

		EveryplayStopRecording();
	}

	void CheckBillingManager()
	{
		if( !CylaLin.BillingManager.instance.IsConnected() )
		{
			CylaLin.BillingManager.instance.TryReconnect();
		}
	}

	void SendAnalytics()
	{
		AnalyticsManager.SendAnalyticsNavigation( "Characters Store" );
	}

	void EveryplayStopRecording()
	{
		EveryplayManager.EveryplayStopRecording();
	}


	void ProcessAudioOnCharacterStoreStart()
	{
		if( AudioController.instance != null )
		{
			AudioController.instance.PlayTransitionWhoosh();
			AudioController.instance.PlayCharacterStoreMusic();
		}
	}

	void ApplyBookmark()
	{
		if( GambleMessage.instance != null )
		{
			// The gamble message is used once and destroyed here, while the avatar message is
			// destroyed separately in DestroyAvatarMessage.
			SlidingStore.instance.GoToIndex( GetStoreIndexOfCharacter( GambleMessage.instance.lastWinnedCharacter ) );
			Destroy( GambleMessage.instance.gameObject );
		}

		// If both messages exist, this index is applied second and wins.
		if( AvatarMessage.instance != null )
		{
			SlidingStore.instance.GoToIndex( GetStoreIndexOfCharacter( AvatarMessage.instance.character ) );
		}
	}

	/// <summary>
	/// Searches the sorted list for the first entry with the given gambling result. When nothing
	/// matches it returns 0, so a character missing from the list lands the store on its first
	/// item.
	/// </summary>
	int GetStoreIndexOfCharacter( Gambling.ConcreteResultType _character )
	{
		for( int i = 0; i < CharactersStorage.instance.sortedCharactersList.Count; i ++ )
			if( CharactersStorage.instance.sortedCharactersList[ i ].gamblingConcreteResult == _character )
				return i;

		return 0;
	}

	void DestroyAvatarMessage()
	{
		if( AvatarMessage.instance != null )
		{
			Destroy( AvatarMessage.instance.gameObject );
		}
	}

	/// <summary>
	/// Creates CoinsStorage when it is missing, so the following GetCoins call has an instance to
	/// read from.
	/// </summary>
	int ReadCoinsData()
	{
		int result = 0;
		if( CoinsStorage.instance != null )
		{
			result = CoinsStorage.instance.GetCoins();
		}
		else
		{
			CoinsStorage.Create();
			result = CoinsStorage.instance.GetCoins();
		}
		return result;
	}

	public void UpdateCoinsUI()
	{
		int _coins = ReadCoinsData();
		coinsUI.text = _coins.ToString();
		// Align runs after the text is set, so it works from the new value.
		coinsTextAligner.Align();
	}

	void AlignCoinsText()
	{
		coinsTextAligner.Align();
	}

	public void OnNotEnoughtEggs()
	{
		StartCoroutine( Coroutine_NotEnoughtEggs() );
	}

	IEnumerator Coroutine_NotEnoughtEggs()
	{
		// Six toggles 0.1 s apart give three off/on blinks over about 0.6 s when the label starts
		// visible. The final SetActive(true) leaves the label shown whatever its starting state.
		int _times = 3 * 2;
	
		for( int i = 0; i < _times; i ++ )
		{
			eggsLabelObject.SetActive( !eggsLabelObject.activeInHierarchy );
			yield return new WaitForSeconds( 0.1f );
		}

		eggsLabelObject.SetActive( true );

		yield return null;
	}

	public void OnGambleButton()
	{
		Debug.Log( "going to gamble" );
		ButtonClickSound();
		TransitionController.Instance.SwitchScene( Scenes.Gamble );
		ProcessSoundOnExit();
	}

	/// <summary>
	/// Also reached from the Escape key through Update.
	/// </summary>
	public void OnHomeButton()
	{
		LoadStoreUsingGameModeMessage();
		ProcessSoundOnExit();
	}
	public void OnCoinsButton()
	{
		GoToCoinsStore();
	}

	void GoToCoinsStore()
	{
		ButtonClickSound();

		StopCharactersStoreMusic();

		// Leaves a message naming this store, so the coins store's back button returns to
		// CharactersStore.
		CoinsStoreMessage.CreateMessage( CoinsStoreEntry.CharactersStore );

		TransitionController.Instance.SwitchScene( Scenes.CoinsStore );
	}

	void ButtonClickSound()
	{
		if( AudioController.instance != null )
		{
			AudioController.instance.PlayUIButtonClick();
		}
	}

	void StopCharactersStoreMusic()
	{
		AudioController.instance.StopCharacterStoreMusic();
	}

	void ProcessSoundOnExit()
	{
		if( AudioController.instance != null )
		{
			AudioController.instance.PlayUIButtonClick();
			AudioController.instance.StopCharacterStoreMusic();
		}
	}

	/// <summary>
	/// With no GameModeMessage the player goes to game mode selection. If a message exists but its
	/// mode is neither Passable nor Endless, no scene switch is requested.
	/// </summary>
	void LoadStoreUsingGameModeMessage()
	{
		if( GameModeMessage.instance != null )
		{
			if( GameModeMessage.instance.currentGameMode == GameMode.Passable )
			{
				OpenPassableLevelsStore();
			}
			else if( GameModeMessage.instance.currentGameMode == GameMode.Endless )
			{
				TransitionController.Instance.SwitchScene( Scenes.ArcadeLevelsStore );
			}
		}
		else
		{
			TransitionController.Instance.SwitchScene( Scenes.GameMode );
		}
	}

	/// <summary>
	/// PassableStoreBookmark.isHardMode chooses between the hardcore and easy level stores. Without
	/// a bookmark the method falls back to game mode selection.
	/// </summary>
	void OpenPassableLevelsStore()
	{
		if( PassableStoreBookmark.instance != null )
		{
			if( PassableStoreBookmark.instance.isHardMode )
			{
				TransitionController.Instance.SwitchScene( Scenes.HardcoreLevelsStore );
				return;
			}
			
			TransitionController.Instance.SwitchScene( Scenes.EasyLevelsStore );
			return;
		}
		
		TransitionController.Instance.SwitchScene( Scenes.GameMode );
	}
	#region char actions
	public void OnSwipeSound()
	{
		AudioController.instance.PlaySwipe();
	}
	#endregion char actions

	/// <summary>
	/// The coins appear 0.2 s after Start, and the back button follows 0.3 s later, about 0.5 s in.
	/// </summary>
	IEnumerator ShowUI_Coroutine()
	{
		yield return new WaitForSeconds( 0.2f );

		ShowCoins();

		yield return new WaitForSeconds( 0.3f );

		ShowBackButton();

		yield return null;
	}

	void ShowBackButton()
	{
		animatedBackButtonObject.SetActive( true );
	}

	void ShowCoins()
	{
		animatedCoinsObject.SetActive( true );
	}

	void Update()
	{
		BackByEscapeButton();
	}

	void BackByEscapeButton()
	{
		if( Input.GetKeyDown( KeyCode.Escape ) )
		{
			OnHomeButton();
		}
	}
}
