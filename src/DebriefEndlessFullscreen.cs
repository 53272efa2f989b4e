/*
 * Drives the debrief screen shown after a round. On Start it turns the round's scores into a list
 * of cup progress tasks and plays them one at a time as spawned progress bars. Afterwards it hands
 * control back through either the rate prompt or the button reveal. Each bar calls back here when
 * it finishes; a bar that reaches its cup first opens a reward popup, grants coins and plays a
 * coin burst, and the chain resumes when that popup closes. indexOfProgressionTasks and
 * cupProgressbarObject carry the position in that chain between callbacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI; 

public class DebriefEndlessFullscreen : MonoBehaviour
{
	public enum RibbonSetting
	{
		Progression,
		Default 
	}

	public AlignWithTextMeshTwoPoint eggsAlignmentComponent; 

	[Header ("Alignment Objects")]
	public GameObject scoreRibbonObject; 
	public GameObject newRecordLabel; 

	public GameObject audioControllerPrefab;
	public static DebriefEndlessFullscreen instance;

	public CanvasTravelingObjectSpawner travelingCoinsSpawner;
	public GameObject cupProgressBarPrefab; 
	public GameObject transitionWithLogo; 
	public GameObject everyplayReplayButton;
	public TextMesh highscoreText;
	public AlignWithTextMeshTwoPoint scoreAlignComponent;
	public Animation highscoreAnimation;
	public GameObject coinsAnimation;
	public GameObject navigationPopupPrefab; 
	public SpriteRenderer spriteOfRedTape; 

	[Header ("Debugging")]
	public int debugCurrentScore; 
	public int debugNewScore; 
	public bool debugRateUs = false; 

	[Header ("Info Adverts")]
	public GameObject prefabOfRateUsPopup; 

	public GameObject rewardingCupPopupPrefab; 
		
	/// <summary>
	/// Built in ProcessProgression and walked in order; it stays null when the tap check fails,
	/// since progression is then skipped.
	/// </summary>
	List<CupProgressBarTask> progressionTasks; 
	bool isRewardingCupsAwaits = false; 
	int indexOfProgressionTasks = 0; 
	/// <summary>
	/// Balance shown in the coin label during the coin burst, read just before the 100-coin reward
	/// is added.
	/// </summary>
	int playerCoinsAmount = 0; 
	GameObject cupProgressbarObject; 

	public List<Animation> buttons;
	public GameObject buttonsManager;
	/// <summary>
	/// Set only once the buttons start appearing; it gates the Escape shortcut.
	/// </summary>
	bool isBackButtonEnabled;

	/// <summary>
	/// Hides the highscore, coin and button objects before Start so that coroutines can reveal them
	/// later.
	/// </summary>
	void Awake()
	{
		Singleton();
		HideAll();
	}

	/// <summary>
	/// Keeps the first instance; later instances do not replace it.
	/// </summary>
	void Singleton()
	{
		if (instance == null)
		{
			instance = this; 
		}
	}

	void HideAll()
	{
		highscoreAnimation.gameObject.SetActive(false);
		coinsAnimation.SetActive(false);
		foreach (Animation b in buttons)
		{
			b.gameObject.SetActive(false);
		}
	}

	void Start()
	{
		ProcessRoundResults(); 
		SendAnalytics();
		FixAudioController();
	}

	/// <summary>
	/// With GameplayData the real scores drive everything; otherwise progression runs on
	/// debugCurrentScore and debugNewScore and a fixed label is shown.
	/// </summary>
	void ProcessRoundResults()
	{
		if (GameplayData.instance != null)
		{
			ProcessScores (); 
		}
		else 
		{
			ProcessProgression(); 
			ProcessDebugScores ();
		}
	}

	void ProcessScores()
	{
		if (GameplayData.instance != null)
		{
			// Progression, saving and posting run only when the round passes the tap check; the
			// high score label shows, and control returns, in both cases.
			if (IsHacked () == false)
			{
				// Reads the stored high score as the old score, so it has to run before
				// SetHighScore is called with this round's score.
				ProcessProgression (); 
				GameplayData.instance.SetHighScore (GameplayData.instance.GetScore ());
				SaveHighscore ();
				PostHighscore ();
			}
			else
			{
				// No tasks are built on this path, so control is handed back straight away.
				ReturnControlToPlayer ();
			}
			SetHighScore (GameplayData.instance.GetHighScore ().ToString());
			ShowNewHighscoreDebrief();
		}
	}

	void ProcessProgression()
	{
		int oldScore; 
		int newScore; 

		if (GameplayData.instance != null)
		{
			oldScore = GameplayData.instance.GetHighScore ();
			newScore = GameplayData.instance.GetScore (); 
		}
		else
		{
			oldScore = debugCurrentScore; 
			newScore = debugNewScore; 
		}

		progressionTasks = CompileProgressionTasks (oldScore, newScore); 
		if (progressionTasks.Count > 0)
		{
			RunScenarioRewardingCups (); 
		}
		else
		{
			RunScenarioAllCupsCollected (); 
		}
	}

	/// <summary>
	/// Emits one full task per cup crossed, then one partial task for the points past the last
	/// reached cup unless that cup is the final one. With currentCup 1 and newCup 3 it gives
	/// (cups[1], cups[2]) and (cups[2], cups[3]), each with score end minus start. If cups has more
	/// than four entries and newScore is above cups[3], it adds cups[3] to cups[4] with score
	/// newScore minus cups[3]. An empty list leads to the all-cups scenario.
	/// </summary>
	List<CupProgressBarTask> CompileProgressionTasks(int _oldScore, int _newScore)
	{
		int currentCup = ArcadeCupSequence.GetCupForHighscore (_oldScore); 
		int newCup = ArcadeCupSequence.GetCupForHighscore (_newScore); 
		Debug.Log ("currentCup: " + currentCup); 
		Debug.Log ("newCup: " + newCup); 
		List<CupProgressBarTask> progressTasks = new List<CupProgressBarTask> (); 
		if (newCup > currentCup)
		{
			isRewardingCupsAwaits = true; 
			int amount = newCup - currentCup; 
			for (int i = 1; i < amount + 1; i++)
			{
				int cupIndex = currentCup + i; 
				int start = ArcadeCupSequence.cups[cupIndex-1];
				int end   = ArcadeCupSequence.cups[cupIndex];
				// Score equals end minus start, so the bar is filled exactly to end and reports an
				// achievement.
				progressTasks.Add(new CupProgressBarTask(start, end, end - start));
			}
		}
		if ((ArcadeCupSequence.cups.Length - 1) > ArcadeCupSequence.GetCupForHighscore (_newScore))
		{
			int restScore = _newScore - ArcadeCupSequence.cups [newCup]; 
			if (restScore > 0)
			{
				int start = ArcadeCupSequence.cups [newCup];
				int end = ArcadeCupSequence.cups [newCup + 1];
				progressTasks.Add (new CupProgressBarTask (start, end, restScore));
			}
		}
		return progressTasks; 
	}

	void RunScenarioRewardingCups()
	{
		// The buttons manager stays off while bars play and comes back through
		// ReturnControlToPlayer.
		SetupAlignment (RibbonSetting.Progression); 
		DisableDebriefControl ();
		PlayProgressTasks (); 
	}

	void RunScenarioAllCupsCollected()
	{
		SetupAlignment (RibbonSetting.Default);
		ReturnControlToPlayer (); 
		Debug.Log ("All Cups debriefing");
	}

	void PlayProgressTasks()
	{
		StartCoroutine (CoroutineStartProgressTasks ()); 
	}

	/// <summary>
	/// Waits half a second before the first bar; later bars are spawned directly from the
	/// completion callbacks.
	/// </summary>
	IEnumerator CoroutineStartProgressTasks()
	{
		yield return new WaitForSeconds (0.5f);
		SpawnProgressionPrefab (); 
		yield return null; 
	}

	void SpawnProgressionPrefab()
	{
		CupProgressBarTask task = progressionTasks [indexOfProgressionTasks]; 
		GameObject _obj = Instantiate (cupProgressBarPrefab, Vector3.zero, Quaternion.identity); 
		DebriefingArcadeCupProgressbar _comp = _obj.GetComponent<DebriefingArcadeCupProgressbar> ();
		_comp.onProgressComplete = OnProgressBarComplete; 
		_comp.onProgressCompleteWithAchievement = OnProgressBarCompleteWithAchievement; 
		// The target passed is start plus score, so full tasks fill to end and the partial task
		// stops short of it.
		_comp.Initialize (task.start, task.end, (task.start + task.score)); 
		cupProgressbarObject = _obj; 
	}

	/// <summary>
	/// Advances to the next task or, after the last, hands control back. A bar finished without
	/// reward is not destroyed here, while a rewarded bar was destroyed on popup close. Unity's
	/// null check is therefore true only when the final bar went through the reward popup, and only
	/// then does the ribbon return to the default layout.
	/// </summary>
	void OnProgressBarComplete()
	{
		if (indexOfProgressionTasks < (progressionTasks.Count - 1))
		{
			indexOfProgressionTasks += 1; 
			SpawnProgressionPrefab (); 
		}
		else
		{
			ReturnControlToPlayer (); 
		}
		Debug.Log (cupProgressbarObject); 
		if (cupProgressbarObject == null)
		{
			SetupAlignment (RibbonSetting.Default);
		}
	}

	/// <summary>
	/// When the rate popup shows, controls return later through OnAdvertClosed.
	/// </summary>
	void ReturnControlToPlayer()
	{
		if (IsRateAppConditions ())
		{
			ShowRateUsPopup ();
		}
		else
		{
			EnableDebriefControl ();
			ShowButtons (); 
		}
	}
	void OnProgressBarCompleteWithAchievement()
	{
		SpawnRewardingCupPopup (); 
	}

	void SpawnRewardingCupPopup()
	{
		RewardCoinsToSavedData ();
		// cupProgressbarObject must still exist at this point, because it is destroyed only when
		// the popup closes.
		int _cupSpriteIndex = cupProgressbarObject.GetComponent<DebriefingArcadeCupProgressbar> ().GetIndexOfNextCupSprite ();  
		GameObject _obj = Instantiate (rewardingCupPopupPrefab, Vector3.zero, Quaternion.identity);
		IDestroyingDelegate _del = _obj.GetComponent<IDestroyingDelegate> (); 
		_del.onDestroy = OnRewardingCupPopupClosed; 
		RewardingCupPopup _pop = _obj.GetComponent<RewardingCupPopup> (); 
		_pop.SetCupSprite (_cupSpriteIndex);
	}

	/// <summary>
	/// Coins are added and saved immediately, while the on-screen label catches up during the coin
	/// burst.
	/// </summary>
	void RewardCoinsToSavedData()
	{
		if (CoinsStorage.instance != null)
		{
			ReadCoinsDataToFakeValue(); 
			CoinsStorage.instance.AddCoins (100); 
			CoinsStorage.instance.Save(); 
		}
	}

	void ReadCoinsDataToFakeValue()
	{
		playerCoinsAmount = CoinsStorage.instance.GetCoins (); 
	}

	/// <summary>
	/// RewardingCupPopup raises onDestroy as soon as close is pressed, so the bar is removed and
	/// the chain continues while the popup is still fading.
	/// </summary>
	void OnRewardingCupPopupClosed()
	{
		if (cupProgressbarObject != null)
		{
			DestroyImmediate (cupProgressbarObject); 
		}
		SpawnCanvasCoins ();
		OnProgressBarComplete (); 
	}

	void PostHighscore()
	{
		if (ServicesManager.instance != null)
		{
			ServicesManager.instance.PostHighscore (GameplayData.instance.GetHighScore ());
		}
	}



	void ProcessDebugScores()
	{
		SetHighScore ("26");
		ShowNewHighscoreDebrief ();
	}

	void FixAudioController()
	{
		if (AudioController.instance == null)
		{
			Instantiate (audioControllerPrefab, Vector3.zero, Quaternion.identity);
		}
	}

	void SendAnalytics()
	{
		AnalyticsManager.SendAnalyticsNavigation("Debrief Arcade Fullscreen");
	}



	/// <summary>
	/// Flags the round when the absolute negative tap count is smaller than the score. For example,
	/// score 30 with -25 taps gives 25 &lt; 30 and returns true, while -30 or -40 taps return
	/// false.
	/// </summary>
	bool IsHacked()
	{
		int negativeAmountOfTaps = Mathf.Abs(GameplayData.instance.GetNegativeAmountOfTaps());
		if (negativeAmountOfTaps < GameplayData.instance.GetScore())
		{
			Debug.Log("HACKED");
			return true;
		}
		return false;
	}

	/// <summary>
	/// Writes only when a level summary is present: it loads the file named by the summary,
	/// replaces highscore as text and saves it back.
	/// </summary>
	void SaveHighscore()
	{
		if (LevelSummaryMessage.instance != null)
		{
			EndlessLevelSerializableData _leveldata = EndlessLevelSerializableData.Load(LevelSummaryMessage.instance.summary.filename);
			_leveldata.highscore = GameplayData.instance.GetHighScore().ToString();
			EndlessLevelSerializableData.Save(_leveldata, LevelSummaryMessage.instance.summary.filename);
		}
	}

	public void SpawnCanvasCoins()
	{
		AudioController.instance.PlayTravelingCoinsSpawn();
		travelingCoinsSpawner.onFinished = OnCanvasCoinFinished;
		// Twenty objects are spawned; each onFinished call adds 5 to the label, which matches the
		// 100 coins granted if it fires once per object.
		travelingCoinsSpawner.SpawnObjectsCircular(20, 150f);
	}

	void OnCanvasCoinFinished()
	{
		playerCoinsAmount += 5;
		DebriefingCoinsLabel.instance.coinsLabel.text = playerCoinsAmount.ToString();
		AudioController.instance.PlayCoinCollecting();
		eggsAlignmentComponent.Align ();
	}

	public void SetHighScore(string value)
	{
		// The text is set first because the tape width and the alignment both depend on its
		// length.
		highscoreText.text = value;
		FitTapeToScoreLength (highscoreText.text.Length);
		scoreAlignComponent.Align();
	}

	/// <summary>
	/// Widths cover one to four characters; any other length keeps the current tape width.
	/// </summary>
	void FitTapeToScoreLength(int _length)
	{
		switch (_length) 
		{
		case 1:
			SetRedTapeLength (6.35f);
			break; 
		case 2:
			SetRedTapeLength (7.39f);
			break; 
		case 3:
			SetRedTapeLength (8.21f);
			break; 
		case 4:
			SetRedTapeLength (9.36f);
			break; 
		}
	}

	void SetRedTapeLength(float _length)
	{
		spriteOfRedTape.size = new Vector2 (_length, 
			spriteOfRedTape.size.y);
	}

	public void ShowNewHighscoreDebrief()
	{
		StartCoroutine(ShowHighscore_Coroutine());
	}

	void ShowLogoTransition()
	{
		Instantiate (transitionWithLogo, Camera.main.transform, false);
	}

	IEnumerator ShowHighscore_Coroutine()
	{
		highscoreAnimation.gameObject.SetActive(true);
		PlayNewHighscoreSound();
		yield return new WaitForSeconds(0.2f);	
		// The coin animation follows the highscore reveal by 0.2 seconds.
		coinsAnimation.SetActive(true);
		yield return null;
	}



	/// <summary>
	/// debugRateUs forces the prompt. Otherwise the high score must exceed 15, the app must be
	/// unrated, and launches must be more than RateAppShownAt plus one; RateAppShownAt 3, for
	/// example, needs at least 5 launches. Missing statistics mean no prompt.
	/// </summary>
	bool IsRateAppConditions()
	{
		if (debugRateUs)
		{
			return true; 
		}
		if (IsPlayerAchievedHighscore ())
		{
			StatisticsSerializableData _data = PlayerStatistics.GetData(); 
			if (_data != null)
			{
				if (!_data.IsAppRated)
				{
					if (_data.GetAmountOfLaunches () > (_data.RateAppShownAt + 1))
					{
						return true; 
					}
				}
			}
		}
		return false; 
	}
	bool IsPlayerAchievedHighscore()
	{
		if (GameplayData.instance != null)
		{
			Debug.Log (GameplayData.instance.GetHighScore ()); 
			if (GameplayData.instance.GetHighScore () > 15)
			{
				return true; 
			}
		}
		return false; 
	}

	void ShowRateUsPopup()
	{
		DisableDebriefControl (); 
		StartCoroutine (Coroutine_RateUsPopup ()); 
	}

	IEnumerator Coroutine_RateUsPopup()
	{
		yield return new WaitForSeconds (0.5f);
		GameObject _obj = Instantiate (prefabOfRateUsPopup, Vector3.zero, Quaternion.identity); 
		// Controls come back through OnAdvertClosed only when the popup exposes
		// IDestroyingDelegate.
		IDestroyingDelegate _delegate = _obj.GetComponent<IDestroyingDelegate> (); 
		if (_delegate != null)
		{
			_delegate.onDestroy = OnAdvertClosed; 
		}
		yield return null; 
	}

	void OnAdvertClosed()
	{
		EnableDebriefControl ();
		ShowButtons (); 
	}	



	void DisableDebriefControl()
	{
		buttonsManager.SetActive (false); 
	}

	void EnableDebriefControl()
	{
		buttonsManager.SetActive (true); 
	}



	void ShowButtons()
	{
		StartCoroutine(Coroutine_ShowButtons());
	}

	/// <summary>
	/// Escape is enabled after 0.2 seconds, and then each button appears 0.1 seconds after the
	/// previous one.
	/// </summary>
	IEnumerator Coroutine_ShowButtons()
	{
		yield return new WaitForSeconds(0.2f);
		isBackButtonEnabled = true;
		PlayButtonsPopupSound();
		ShowEveryplayButton();
		foreach (Animation b in buttons)
		{
			b.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.1f);
		}
		yield return null;
	}


	void ShowEveryplayButton()
	{
		if (Everyplay.IsRecording())
		{
			everyplayReplayButton.SetActive(true);
		}
	}

	/// <summary>
	/// Without GameplayData the current scene is reloaded instead of switching to gameplay.
	/// </summary>
	public void OnReplay()
	{
		if (GameplayData.instance != null)
		{
			PlayButtonSound();
			TransitionController.Instance.SwitchScene(Scenes.Gameplay);
		}
		else 
		{
			Debug.Log("test scene");
			Application.LoadLevel(Application.loadedLevel); 
		}
	}

	public void OnCharacters()
	{
		PlayButtonSound();
		TransitionController.Instance.SwitchScene(Scenes.CharactersStore);
	}

	public void OnLeaders()
	{
		PlayButtonSound();
		OpenLeaderboard();
	}

	void OpenLeaderboard()
	{
		ServicesManager.instance.ShowLeaderboards();
	}
	public void OnNavigation()
	{
		PlayButtonSound(); 
		// Controls stay off until the navigation popup reports its destruction.
		DisableDebriefControl ();

		GameObject _obj = Instantiate (navigationPopupPrefab, Vector3.zero, Quaternion.identity);
		IDestroyingDelegate _del = _obj.GetComponent<IDestroyingDelegate>(); 
		_del.onDestroy = OnNavigationClosed;
	}

	void OnNavigationClosed()
	{
		EnableDebriefControl(); 
	}

	public void OnMainMenu()
	{
		TransitionController.Instance.SwitchScene(Scenes.GameMode);
	}

	public void OnCoinsStore()
	{
		PlayButtonSound();
		TransitionController.Instance.SwitchScene(Scenes.CoinsStore);
	}

	public void OnLevels()
	{
		TransitionController.Instance.SwitchScene(Scenes.ArcadeLevelsStore);
	}

	void PlayTransitionSound()
	{
		if (AudioController.instance != null)
		{
			AudioController.instance.PlayUITransitionWhoosh();
		}
	}

	void PlayButtonSound()
	{
		AudioController.instance.PlayUIButtonClick();
	}



	void PlayButtonsPopupSound()
	{
		if (AudioController.instance != null)
		{
			AudioController.instance.PlayDebriefingPassableLitePopup();
		}
	}

	void PlayNewHighscoreSound()
	{
		if (AudioController.instance != null)
		{
			AudioController.instance.PlayNewHighscore();
		}
	}

	void Update()
	{
		ExitByEscape();
	}

	/// <summary>
	/// Progression sets higher ribbon and label positions than Default; the ribbon uses its local
	/// position and the label its world position.
	/// </summary>
	void SetupAlignment(RibbonSetting _setting)
	{
		switch (_setting)
		{
		case RibbonSetting.Default:
			scoreRibbonObject.transform.localPosition = new Vector3 (0.0f, 0.2f, -0.92f);
			newRecordLabel.transform.position = new Vector3 (0.0f, 1.83f, 4.93f); 
			break;
		case RibbonSetting.Progression:
			scoreRibbonObject.transform.localPosition = new Vector3 (0.0f, 0.75f, -0.92f);
			newRecordLabel.transform.position = new Vector3 (0.0f, 2.38f, 4.93f); 
			break; 
		}
	}

	/// <summary>
	/// Escape leads to the levels store only after the buttons begin showing, and only while no
	/// settings ribbon or navigation popup exists.
	/// </summary>
	void ExitByEscape()
	{
		if 
		(
			Input.GetKeyDown (KeyCode.Escape) &&
			isBackButtonEnabled &&
			SettingsRibbon.instance == null &&
			NavigationPopup.instance == null
		)
		{
			OnLevels ();
		}
	}
}
