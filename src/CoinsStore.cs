/*
 * Runs the coins store scene. Awake keeps the first instance, copies the entry point from any
 * CoinsStoreMessage and destroys the message. Start fills the coin label from CoinsStorage, plays
 * music and sends a navigation event. The back button and Escape return to the scene named by that
 * entry, falling back to GameModeMessage or game mode selection, and are ignored while a
 * PurchasingProcessPopup exists. Two buttons feed a rolling eight-character code that grants
 * coins, eggs or the no-ads purchase when it matches one of three patterns.
 */
using UnityEngine;

public class CoinsStore : MonoBehaviour 
{
	public static CoinsStore instance;

	public AlignWithTextMeshTwoPoint eggsAlignmentComponent;
	public TextMesh coinsLabel;

	public ScreenInputManager screenInputManager;

	/// <summary>
	/// Holds the most recent button presses. CheckCheatcode trims it to eight characters, and a
	/// successful match clears it.
	/// </summary>
	public string cheatcode;

	/// <summary>
	/// Stays None when no message arrived, which sends the back button to
	/// LoadSceneUsingGameModeMessage.
	/// </summary>
	CoinsStoreEntry entry = CoinsStoreEntry.None;

	void Awake()
	{
		Singleton();
		// The entry must be read here, before DestroyEntryMessage removes the message.
		ProcessEntryMessage();

		DestroyEntryMessage();

	}

	/// <summary>
	/// A second store object destroys itself at once, so instance keeps pointing at the first.
	/// </summary>
	void Singleton()
	{
		if( instance == null )
			instance = this;
		else
			DestroyImmediate( gameObject );
	}

	void ProcessEntryMessage()
	{
		if( CoinsStoreMessage.instance != null )
		{
			entry = CoinsStoreMessage.instance.entry;
		}
	}

	void DestroyEntryMessage()
	{
		if( CoinsStoreMessage.instance != null )
		{
			Destroy( CoinsStoreMessage.instance.gameObject );
		}
	}

	void Start()
	{
		UpdateCoinsLabelValue();

		PlayMusic();

		SendAnalytics();
	}

	void PlayMusic()
	{
		if( AudioController.instance != null )
			AudioController.instance.PlayTutorialMusic();
	}

	/// <summary>
	/// Does nothing when CoinsStorage is absent, so the label keeps its previous text.
	/// </summary>
	public void UpdateCoinsLabelValue()
	{
		if( CoinsStorage.instance != null )
		{		
			coinsLabel.text = CoinsStorage.instance.GetCoins().ToString();
			eggsAlignmentComponent.Align();
		}
	}

	void SendAnalytics()
	{
		AnalyticsManager.SendAnalyticsNavigation( "Coins store" );
	}

	public void PlaySwipeSound()
	{
		if( AudioController.instance != null )
		{
			AudioController.instance.PlayCoinsStoreSwipe();
		}
	}

	public void OnBackButton()
	{
		// The back button is blocked while a purchase popup is open.
		if( PurchasingProcessPopup.instance == null )
		{
			StopStoreMusic();
			PlayButtonSound();


			LoadSceneUsingEntryMessage();
		}
	}

	void PlayButtonSound()
	{
		AudioController.instance.PlayUIButtonClick();
	}

	void StopStoreMusic()
	{
		if( AudioController.instance != null )
		{
			AudioController.instance.StopTutorialMusic();
		}
	}

	void LoadSceneUsingEntryMessage()
	{
		switch( entry )
		{
			case CoinsStoreEntry.ArcadeLevelsStore:
				TransitionController.Instance.SwitchScene( Scenes.ArcadeLevelsStore );
				break;
			case CoinsStoreEntry.HardcoreLevelsStore:
				TransitionController.Instance.SwitchScene( Scenes.HardcoreLevelsStore );
				break;
			case CoinsStoreEntry.PassableLevelsStore:
				TransitionController.Instance.SwitchScene( Scenes.EasyLevelsStore );
				break;
			case CoinsStoreEntry.CharactersStore:
				TransitionController.Instance.SwitchScene( Scenes.CharactersStore );
				break;
			case CoinsStoreEntry.Gamble:
				TransitionController.Instance.SwitchScene( Scenes.Gamble );
				break;
			default:
				LoadSceneUsingGameModeMessage();
				break;
		}
	}

	void LoadSceneUsingGameModeMessage()
	{
		if( GameModeMessage.instance != null )
		{
			// Modes other than Endless and Passable request no scene switch.
			switch( GameModeMessage.instance.currentGameMode )
			{
				case GameMode.Endless:
					TransitionController.Instance.SwitchScene( Scenes.ArcadeLevelsStore );
					break;
				case GameMode.Passable:
					TransitionController.Instance.SwitchScene( Scenes.EasyLevelsStore );
					break;
			}
		}
		else
		{
			TransitionController.Instance.SwitchScene( Scenes.GameMode );
		}
	}

	#region cheatcode
	public void OnButtonA()
	{
		AddItemToCheatcode( 'a' );
	}

	public void OnButtonB()
	{
		AddItemToCheatcode( 'b' );
	}

	void AddItemToCheatcode( char _character )
	{
		cheatcode += _character;
	
		CheckCheatcode();
	}

	void CheckCheatcode()
	{
		// Keeps a sliding window of the last eight presses. A ninth press drops the oldest, so a
		// pattern matches regardless of earlier presses. The three checks are independent, and
		// each handler clears the string.
		if( cheatcode.Length > 8 )
		{
			cheatcode = cheatcode.Substring( 1 );	
		}
		
		if( cheatcode == "aabbabab" )
		{
			OnCheatcodeEntered();
		}

		if( cheatcode == "ababaabb" )
		{
			OnAdsCheatEntered();
		}

		if( cheatcode == "bbaababa" )
		{
			OnEggsCheatEntered();
		}
	}

	void OnCheatcodeEntered()
	{
		cheatcode = string.Empty;	

		if( CoinsStorage.instance != null )
		{
			// Adds 5000 to the current balance and saves it before refreshing the label.
			CoinsStorage.instance.SetCoins( CoinsStorage.instance.GetCoins() + 5000 );
			CoinsStorage.instance.Save();

			UpdateCoinsLabelValue();

			AudioController.instance.PlayRewardCoinsEnd();
		}
	}

	void OnAdsCheatEntered()
	{
		cheatcode = string.Empty;

		AdsManager.instance.PurchaseNoAds();

		AudioController.instance.PlayAdvertHardmodeSound();
		
	}

	void OnEggsCheatEntered()
	{
		cheatcode = string.Empty;
		
		if( EggsStorage.instance != null )
		{
			// Adds 1000 eggs, saves the change and refreshes the shared eggs label.
			EggsStorage.instance.AddEggs( 1000 );
			EggsStorage.instance.Save();

			EggsUILabel.instance.UpdateLabel();

			AudioController.instance.PlayRewardCoinsEnd();
		}
	}
	#endregion cheatcode

	void Update()
	{
		BackByEscape();
	}

	void BackByEscape()
	{
		if( Input.GetKeyDown( KeyCode.Escape ) )
		{
			OnBackButton();
		}
	}
}
