/*
 * Builds and reveals the prize inside a present. Initialize stores the result, hides both result
 * banners and spawns the matching character model under pivotForPresent. Action later detaches the
 * present, triggers its turning animation, plays a sound for the result type and starts a timed
 * reveal. A new character gets a particle burst and its banner. A duplicate shows the punch helper
 * and its banner, then sends ten eggs flying and adds them to EggsStorage.
 */
using UnityEngine;
using System.Collections;

public class GamblePresent : MonoBehaviour 
{

	[Header("Characters prefabs")]
	public GameObject characterClassic;
	public GameObject characterPale;
	public GameObject characterZelda;
	public GameObject characterHuman;
	public GameObject characterSuperman;
	public GameObject characterCop;
	public GameObject characterBlondy;
	public GameObject characterDumb;
	public GameObject characterHypno;
	public GameObject characterBatman;
	public GameObject characterDevil;
	public GameObject characterDrakula;
	public GameObject characterGreenish;
	public GameObject characterKid;
	public GameObject characterPinhead;
	public GameObject characterPinky;
	public GameObject characterPumpkin;
	public GameObject characterRambo;
	public GameObject characterRotten;
	public GameObject characterUfo;

	[Header("Misc")]
	public GameObject graphicsNewCharacter;
	public GameObject graphicsDuplicate;

	Gambling.CommonResultType commonResultType;
	Gambling.ConcreteResultType concreteResultType;
	public Animator animatorComponent;
	public Transform pivotForPresent;
	public Transform eggSpawningPoint;

	/// <summary>
	/// Must be called before Action, because the reveal reads the stored result types.
	/// </summary>
	public void Initialize(Gambling.CommonResultType _commonType, Gambling.ConcreteResultType _concreteResultType)
	{
		commonResultType = _commonType;
		concreteResultType = _concreteResultType;

		// The banners are hidden first so they stay off until the reveal.
		HideElements();
		InstantiateModel();
	}

	void HideElements()
	{
		graphicsNewCharacter.SetActive(false);
		graphicsDuplicate.SetActive(false);
	}

	void InstantiateModel()
	{
		// The model gets zero position, zero rotation and unit scale relative to the pivot, so it
		// sits in the present whatever the prefab's own transform.
		GameObject _prefab = Instantiate(GetProperPrefab(concreteResultType), pivotForPresent);
		_prefab.transform.localPosition = Vector3.zero;
		_prefab.transform.localEulerAngles = Vector3.zero;
		_prefab.transform.localScale = new Vector3(1, 1, 1);
	}

	/// <summary>
	/// Maps each ConcreteResultType to its inspector-assigned prefab; an unmatched value returns
	/// null.
	/// </summary>
	GameObject GetProperPrefab(Gambling.ConcreteResultType _concreteResultType)
	{
		switch (concreteResultType) 
		{
			case Gambling.ConcreteResultType.ChickenClassic:
				return characterClassic;
			case Gambling.ConcreteResultType.ChickenPale:
				return characterPale;
			case Gambling.ConcreteResultType.ChickenZelda:
				return characterZelda;
			case Gambling.ConcreteResultType.ChickenHuman:
				return characterHuman;
			case Gambling.ConcreteResultType.ChickenSuperman:
				return characterSuperman;
			case Gambling.ConcreteResultType.ChickenCop:
				return characterCop;
			case Gambling.ConcreteResultType.ChickenBlondy:
				return characterBlondy;
			case Gambling.ConcreteResultType.ChickenDumb:
				return characterDumb;
			case Gambling.ConcreteResultType.ChickenHypno:
				return characterHypno;
			case Gambling.ConcreteResultType.ChickenBatman:
				return characterBatman;
			case Gambling.ConcreteResultType.ChickenDevil:
				return characterDevil;
			case Gambling.ConcreteResultType.ChickenDrakula:
				return characterDrakula;
			case Gambling.ConcreteResultType.ChickenGreenish:
				return characterGreenish;
			case Gambling.ConcreteResultType.ChickenKid:
				return characterKid;
			case Gambling.ConcreteResultType.ChickenPinhead:
				return characterPinhead;
			case Gambling.ConcreteResultType.ChickenPinky:
				return characterPinky;
			case Gambling.ConcreteResultType.ChickenPumpkin:
				return characterPumpkin;
			case Gambling.ConcreteResultType.ChickenRambo:
				return characterRambo;
			case Gambling.ConcreteResultType.ChickenRotten:
				return characterRotten;
			case Gambling.ConcreteResultType.ChickenUfo:
				return characterUfo;
		}
		return null;
	}

	public void Action()
	{
		UnlinkFromParent();
		PlayTurningAnimation();
		ShowGraphics();
		PlaySoundDependOnPresent();
	}

	void UnlinkFromParent()
	{
		// Detaching keeps the present where it is while the machine goes on animating;
		// GambleMaster.RestartGambling later destroys it directly.
		this.transform.parent = null;
	}

	void PlayTurningAnimation()
	{
		animatorComponent.SetTrigger("turning");
	}

	void ShowGraphics()
	{
		StartCoroutine(Coroutine_ShowGraphics());
	}

	/// <summary>
	/// Timing: wait 0.2 s, burst particles for a new character only, wait another 0.2 s, then show
	/// the banner. A duplicate adds a third 0.2 s wait, so its eggs launch about 0.6 s after
	/// Action.
	/// </summary>
	IEnumerator Coroutine_ShowGraphics()
	{
		yield return new WaitForSeconds(0.2f);
		
		if (IsPresentCool())
		{
			GamblingAnimation.instance.BurstParticles();
		}

		yield return new WaitForSeconds(0.2f);
		switch (commonResultType) 
		{
			case Gambling.CommonResultType.NewChicken:
				ShowGraphicsNewCharacter(concreteResultType);
				break;
			case Gambling.CommonResultType.Duplicate:
				ShowGraphicsDuplicate(concreteResultType); 
				AudioController.instance.PlayTravelingEggsSpawn();
				yield return new WaitForSeconds(0.2f);
				SpawnEggsForDuplicate();
				break;
		}
		yield return null;
	}

	bool IsPresentCool()
	{
		if (commonResultType == Gambling.CommonResultType.NewChicken)
		{
			return true;
		}
		return false;
	}

	void ShowGraphicsNewCharacter(Gambling.ConcreteResultType _concreteType)
	{
		graphicsNewCharacter.SetActive(true);
	}

	void ShowGraphicsDuplicate(Gambling.ConcreteResultType _concreteType)
	{
		GamblingAnimation.instance.ShowPunchHelper();
		graphicsDuplicate.SetActive(true);
	}

	void SpawnEggsForDuplicate()
	{
		// Ten eggs per duplicate. The spawner animates them from eggSpawningPoint, while the full
		// amount is added to storage and saved at once; GambleMaster's label catches up one egg
		// per finished flight.
		int _value = 10;
		GambleMaster.instance.eggsSpawner.startPoint = eggSpawningPoint;
		GambleMaster.instance.eggsSpawner.SpawnObjectsCircular(_value, 100f);

		if (EggsStorage.instance != null)
		{
			EggsStorage.instance.AddEggs(_value);
			EggsStorage.instance.Save();
		}
	}

	void PlaySoundDependOnPresent()
	{
		// Result types other than Duplicate and NewChicken play no sound.
		switch (commonResultType) 
		{
			case Gambling.CommonResultType.Duplicate:
				PlaySoundOnDuplicate();
				break;
			case Gambling.CommonResultType.NewChicken:
				PlaySoundOnNewCharacter();
				break;
		}
	}

	void PlaySoundOnDuplicate()
	{
		AudioController.instance.PlayGamblingPresentDuplicate();
	}

	void PlaySoundOnNewCharacter()
	{
		AudioController.instance.PlayGamblingCoolPresent();
	}
}
