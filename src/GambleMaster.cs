/*
 * Drives the gambling scene. Start reads the coin and egg labels from storage and registers for
 * the module's result. Each play costs 100 coins; the result then creates a present, sets a coin
 * refund and starts the machine. Public callbacks for the dropped present, the present reaching
 * the camera, the shown gift and the back button move the sequence on with short delays. The state
 * decides what punches and the back button do, and punches in Idle pay back refunded coins one at
 * a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GambleMaster : MonoBehaviour
{
	public static GambleMaster instance;
	public Text labelOfCoins;
	public GameObject prefabOfPresent;
	public AlignWithTextCanvasTwoPoint eggsAlignment;
	GamblePresent presentComponent;
	/// <summary>
	/// In Idle, punches count and back leaves the scene; in Playing, both are ignored; in Present,
	/// back restarts the machine.
	/// </summary>
	State state;
	public int coinsToRefund;
	/// <summary>
	/// Punches left before the next refunded coin. After each coin it is reset to a random 1 to 3.
	/// </summary>
	public int punchesBeforeCoin;
	public int coinsOnUi;
	int eggsOnUi;
	IEnumerator coroutine_gainCoins;
	public CanvasTravelingObjectSpawner eggsSpawner;

	enum State
	{
		Idle,
		Playing,
		Present
	}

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

	void Start()
	{
		// The delegate must be registered before any play, because OnPlayButton only asks the
		// module to process and the outcome comes back through this delegate.
		HandleGamblingModuleResult();
		HandleTravelingEggsCallbacks();
		UpdateCoinsLabel();
		UpdateEggsLabel();
		PlayTransitionSound();
		PlayMusic();
		SendAnalytics();

		EveryplayStopRecording();
	}

	void HandleTravelingEggsCallbacks()
	{
		eggsSpawner.onFinished = OnTravelingEggFinished;
	}

	void OnTravelingEggFinished()
	{
		// The UI count rises by one for each finished traveling egg, while SpawnEggsForDuplicate
		// has already added the full amount to EggsStorage.
		eggsOnUi++;
		EggsUILabel.instance.label.text = eggsOnUi.ToString();

		AudioController.instance.PlayTravelingEggImpact();
	}

	void EveryplayStopRecording()
	{
		EveryplayManager.EveryplayStopRecording();
	}

	void PlayTransitionSound()
	{
		AudioController.instance.PlayTransitionWhoosh();
	}

	void HandleGamblingModuleResult()
	{
		Gambling.GamblingModule.instance.delegateGamblingResult = DelegateGamblingResult;
	}

	void UpdateCoinsLabel()
	{
		if (CoinsStorage.instance != null)
		{
			coinsOnUi = CoinsStorage.instance.GetCoins();
			labelOfCoins.text = coinsOnUi.ToString();

			eggsAlignment.Align();
		}
	}

	void UpdateEggsLabel()
	{
		if (EggsStorage.instance != null)
		{
			eggsOnUi = EggsStorage.instance.GetEggs();
		}
		else
		{
			eggsOnUi = 0;
		}
		EggsUILabel.instance.label.text = eggsOnUi.ToString();
	}

	public void GainCoinsLabel(int _value, int _step)
	{
		coroutine_gainCoins = Coroutine_GainUiCoins(_value, _step);
		StartCoroutine(coroutine_gainCoins);
	}

	/// <summary>
	/// Counts coinsOnUi up by _step every 0.1 s and clamps the last step. Example: 95 on screen,
	/// _value 20, _step 8 gives 103, 111, then 119 clamped to 115, so three ticks and three coin
	/// sounds.
	/// </summary>
	IEnumerator Coroutine_GainUiCoins(int _value, int _step)
	{
		int _target = coinsOnUi + _value;
		while (coinsOnUi < _target)
		{
			coinsOnUi += _step;

			AudioController.instance.PlayRewardCoinsIncrease();

			if (coinsOnUi > _target)
			{
				coinsOnUi = _target;
			}

			labelOfCoins.text = coinsOnUi.ToString();
			eggsAlignment.Align();

			yield return new WaitForSeconds(0.1f);
		}
		yield return null;
	}

	void PlayMusic()
	{
		if (AudioController.instance != null)
		{
			AudioController.instance.PlayGamblingMusic();
		}
	}

	void SendAnalytics()
	{
		AnalyticsManager.SendAnalyticsNavigation("Gambling");
	}

	public void OnPunch()
	{
		HidePunchAdvice();

		// Punches count only while Idle and after GamblingMachine's punch cooldown has enabled
		// them again.
		if (state == State.Idle && GamblingMachine.instance.isPunchAllowed)
		{
			GamblingMachine.instance.PlayPunched();

			SpawnRefundedCoin();
		}
	}

	void SpawnRefundedCoin()
	{
		if (coinsToRefund > 0)
		{
			// With punchesBeforeCoin at 0, this punch pays a coin; otherwise it only counts down.
			// Random.Range on ints excludes its upper bound, so the next coin comes after 1 to 3
			// more punches.
			if (punchesBeforeCoin == 0)
			{
				AudioController.instance.PlayGamblingPunchCoin();

				GamblingAnimation.instance.SpawnRefundedCoin();
				
				AddCoin();
				punchesBeforeCoin = Random.Range(1, 4);
				coinsToRefund--;
			}
			else
			{
				AudioController.instance.PlayGamblingPunch();

				punchesBeforeCoin--;
			}
		}
		else
		{
			AudioController.instance.PlayGamblingPunch();
		}
	}

	void AddCoin()
	{
		if (CoinsStorage.instance != null)
		{
			// Each refunded coin is stored and saved at once, so it is kept even if the scene is
			// left.
			CoinsStorage.instance.SetCoins(CoinsStorage.instance.GetCoins() + 1);
			CoinsStorage.instance.Save();
		}

		UpdateCoinsLabel();
	}

	public void OnPlayButton() //just LOGIC! position/state animation is in GamblingAnimation!!!
	{
		if (IsCoinsEnought())
		{
			Play();
			AudioController.instance.PlayUIButtonClick();
		}
		else
		{
			OnNotEnoughtCoins();
			AudioController.instance.PlayUIButtonClick();
		}
	}

	bool IsCoinsEnought()
	{
		if (CoinsStorage.instance != null)
		{
			// One play costs 100 coins; with no CoinsStorage, playing is never allowed.
			if (CoinsStorage.instance.GetCoins() >= 100)
			{
				return true;
			}
		}

		return false;
	}

	void OnNotEnoughtCoins()
	{
		StartCoroutine(Coroutine_NotEnoughtCoins());
	}

	/// <summary>
	/// Toggles the coin label six times at 0.1 s intervals. Six is an even count, so the label ends
	/// in its starting state, and then the coins store opens.
	/// </summary>
	IEnumerator Coroutine_NotEnoughtCoins()
	{
		int _i = 0;
		while(_i < 6)
		{
			_i++;

			labelOfCoins.gameObject.SetActive(!labelOfCoins.gameObject.activeInHierarchy);

			yield return new WaitForSeconds(0.1f);
		}

		OpenCoinsStore();
		yield return null;
	}

	void OpenCoinsStore()
	{
		StopMusic();
		GenerateCoinsStoreMessage();
		TransitionController.Instance.SwitchScene(Scenes.CoinsStore);
	}

	void GenerateCoinsStoreMessage()
	{
		CoinsStoreMessage.CreateMessage(CoinsStoreEntry.Gamble);
	}

	void Play()
	{
		HidePunchAdvice();
		ProcessPrize();
	}

	void HidePunchAdvice()
	{
		GamblingAnimation.instance.HidePunchHelper();
	}

	void ProcessPrize()
	{
		Gambling.GamblingModule.instance.Process();
	}

	/// <summary>
	/// Called by the gambling module with the draw. Any coin count-up is stopped first so the label
	/// starts from the stored value. Then 100 coins are charged, state becomes Playing, and the
	/// present, the refund and the machine animation are set up.
	/// </summary>
	void DelegateGamblingResult(Gambling.CommonResultType _commonResultType, Gambling.ConcreteResultType _concreteResultType)
	{
		StopIncreasingCoins();
		SpendCoins();
		state = State.Playing;
		InstantiatePresentPrefab(_commonResultType, _concreteResultType);
		ProcessRefund(_commonResultType, _concreteResultType);
		MachineStartAction();
		HidePlayButton();
		HideBackButton();
	}

	void StopIncreasingCoins()
	{
		if (coroutine_gainCoins != null)
		{
			StopCoroutine(coroutine_gainCoins);

			coinsOnUi = CoinsStorage.instance.GetCoins();
			labelOfCoins.text = coinsOnUi.ToString();
			Debug.Log("CONFLICT!");
		}
	}

	void SpendCoins()
	{
		if (CoinsStorage.instance != null)
		{

			int _coins = CoinsStorage.instance.GetCoins();
			_coins = _coins - 100;

			CoinsStorage.instance.SetCoins(_coins);
			CoinsStorage.instance.Save();

			UpdateCoinsLabel();
		}
	}
	void InstantiatePresentPrefab(Gambling.CommonResultType _commonResultType, Gambling.ConcreteResultType _concreteResultType)
	{
		// The present is parented to the machine's pivot and zeroed there, so it follows the
		// machine animation until GamblePresent.Action detaches it.
		GameObject _prefab = Instantiate(prefabOfPresent, GamblingMachine.instance.GetPresentTransform());
		_prefab.transform.localPosition = Vector3.zero;
		_prefab.transform.localEulerAngles = Vector3.zero;

		presentComponent = _prefab.GetComponent<GamblePresent>();
		presentComponent.Initialize(_commonResultType, _concreteResultType);
	}

	void MachineStartAction()
	{
		GamblingMachine.instance.PlayAction();
	}

	void HidePlayButton()
	{
		GamblingAnimation.instance.ButtonPlayHide();
	}

	void HideBackButton()
	{
		GamblingAnimation.instance.ButtonBackHide();
	}

	void ProcessRefund(Gambling.CommonResultType _commonResultType, Gambling.ConcreteResultType _concreteResultType)
	{
		// Only a duplicate refunds coins (15). Any other result clears a refund left over from the
		// previous play.
		coinsToRefund = 0;

		switch (_commonResultType) 
		{
			case Gambling.CommonResultType.Duplicate:
				coinsToRefund = 15;
				break;
		}
	}

	public void OnPresentDroped()
	{
		BringPresentToCamera();
	}

	void BringPresentToCamera()
	{
		StartCoroutine(Coroutine_BringPresentToCamera());
	}

	/// <summary>
	/// Waits 0.5 s after the drop, then fades the machine and starts the present flight.
	/// </summary>
	IEnumerator Coroutine_BringPresentToCamera()
	{
		yield return new WaitForSeconds(0.5f);
		GamblingAnimation.instance.FadeMachineIn();
		GamblingMachine.instance.PlayPresentFlight();
		yield return null;
	}

	public void OnPresentReachedCamera()
	{
		OpenPresent();
		ClearAllRefundedCoins();
	}

	void ClearAllRefundedCoins()
	{
		GamblingAnimation.instance.CleanAllCoins();
	}

	void OpenPresent()
	{
		StartCoroutine(Coroutine_OpenPresent());
	}

	IEnumerator Coroutine_OpenPresent()
	{
		yield return new WaitForSeconds(0.3f);
		GamblingMachine.instance.PlayPresentOpen();
		ActivatePresentObject();
		yield return null;
	}

	void ActivatePresentObject()
	{
		if (presentComponent != null)
		{
			presentComponent.Action();
		}
	}

	public void OnGiftShowed()
	{
		ShowButtonBack();
	}

	void ShowButtonBack()
	{
		state = State.Present;
		GamblingAnimation.instance.ButtonBackShow();
	}

	public void OnBackButton()
	{
		AudioController.instance.PlayUIButtonClick();

		// Playing matches no case, so the back button does nothing then.
		switch (state)
		{
		case State.Idle:
			GoBack();
			break;
		case State.Present:
			RestartGambling();
			break;
		}
	}

	void GoBack()
	{
		StopMusic();
		TransitionController.Instance.SwitchScene(Scenes.CharactersStore);
	}

	void StopMusic()
	{
		if (AudioController.instance != null)
		{
			AudioController.instance.StopGamblingMusic();
		}
	}

	/// <summary>
	/// Returns to Idle so punches count again; a refund left from a duplicate is then paid out by
	/// punching.
	/// </summary>
	void RestartGambling()
	{
		state = State.Idle;
		GamblingMachine.instance.PlayIdle();

		if (presentComponent != null) 
		{
			Destroy(presentComponent.gameObject);
		}

		GamblingAnimation.instance.FadeMachineOut();
		GamblingAnimation.instance.ButtonPlayPopup();
	}
}
