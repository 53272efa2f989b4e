/*
 * Keeps one audio controller alive across scene loads and gives the game one public method per
 * sound or music track. The first controller to wake takes the static instance and is kept through
 * loads; any later one destroys its own object at once. Sound methods pass their clip to
 * soundSource as one-shots. Music methods set musicSource's clip and loop it. Stop methods act
 * only when their own clip is on the music source and playing.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds on soundSource and its music, looped, on musicSource.
/// </summary>
public class AudioController : MonoBehaviour
{
	/// <summary>
	/// Set by the first controller to wake; later ones leave it unchanged.
	/// </summary>
	public static AudioController instance;

	public AudioSource soundSource;
	public AudioSource musicSource;

	/// <summary>
	/// The headers only group the clips in the inspector.
	/// </summary>
	[Header("Sounds")]
	public AudioClip advertHardmodeSound;
	public AudioClip cashPurchasingSuccess;
	public AudioClip coinCollecting;
	public AudioClip coinsStoreSwipe;
	public AudioClip cupRewarding;
	public AudioClip debriefingPassableLitePopup;
	public AudioClip flagProgressTransition;
	public AudioClip gambleMachineVoice;
	public AudioClip gamblingCoolPresent;
	public AudioClip gamblingMachineProcessing;
	public AudioClip gamblingPresentDuplicate;
	public AudioClip gamblingPresentOpening;
	public AudioClip gamblingPunch;
	public AudioClip gamblingPunchCoin;
	public AudioClip gameplayReplayWhoosh;
	public AudioClip newHighscore;
	public AudioClip purchasingCharacter;
	public AudioClip rewardCoinsEnd;
	public AudioClip rewardCoinsIncrease;
	public AudioClip swipe;
	public AudioClip transitionWhoosh;
	public AudioClip travelingCoinsSpawn;
	public AudioClip travelingEggImpact;
	public AudioClip travelingEggsSpawn;
	public AudioClip uiButtonClick;
	public AudioClip uiTransitionWhoosh;

	[Header("Music")]
	public AudioClip characterStoreMusic;
	public AudioClip gamblingMusic;
	public AudioClip tutorialMusic;
	public AudioClip gameplayAmbient;

	void Awake()
	{
		Singleton();
	}

	void Singleton()
	{
		if (instance == null)
		{
			instance = this;
			// DontDestroyOnLoad keeps the first controller and its object through scene loads.
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			// DestroyImmediate removes the duplicate's whole object during its own Awake.
			DestroyImmediate(gameObject);
		}
	}

	void PlaySound(AudioClip _clip)
	{
		// One-shots overlap one another and leave soundSource's clip unchanged, so one sound does
		// not cut off another.
		soundSource.PlayOneShot(_clip);
	}

	void PlayMusic(AudioClip _clip)
	{
		// Replacing the clip and calling Play starts the track from the beginning, so calling this
		// while the same track is playing restarts it.
		musicSource.clip = _clip;
		musicSource.loop = true;
		musicSource.Play();
	}

	/// <summary>
	/// Stops the music only while this clip is the one playing.
	/// </summary>
	void StopMusic(AudioClip _clip)
	{
		// If another track has started since, it keeps playing, because its clip differs.
		if (musicSource.clip == _clip && musicSource.isPlaying)
		{
			musicSource.Stop();
		}
	}

	public void PlayAdvertHardmodeSound()
	{
		PlaySound(advertHardmodeSound);
	}

	public void PlayCashPurchasingSuccess()
	{
		PlaySound(cashPurchasingSuccess);
	}

	public void PlayCharacterStoreMusic()
	{
		PlayMusic(characterStoreMusic);
	}

	public void PlayCoinCollecting()
	{
		PlaySound(coinCollecting);
	}

	public void PlayCoinsStoreSwipe()
	{
		PlaySound(coinsStoreSwipe);
	}

	public void PlayCupRewarding()
	{
		PlaySound(cupRewarding);
	}

	public void PlayDebriefingPassableLitePopup()
	{
		PlaySound(debriefingPassableLitePopup);
	}

	public void PlayFlagProgressTransition()
	{
		PlaySound(flagProgressTransition);
	}

	public void PlayGambleMachineVoice()
	{
		PlaySound(gambleMachineVoice);
	}

	public void PlayGamblingCoolPresent()
	{
		PlaySound(gamblingCoolPresent);
	}

	public void PlayGamblingMachineProcessing()
	{
		PlaySound(gamblingMachineProcessing);
	}

	public void PlayGamblingMusic()
	{
		PlayMusic(gamblingMusic);
	}

	public void PlayGamblingPresentDuplicate()
	{
		PlaySound(gamblingPresentDuplicate);
	}

	public void PlayGamblingPresentOpening()
	{
		PlaySound(gamblingPresentOpening);
	}

	public void PlayGamblingPunch()
	{
		PlaySound(gamblingPunch);
	}

	public void PlayGamblingPunchCoin()
	{
		PlaySound(gamblingPunchCoin);
	}

	public void PlayGameplayReplayWhoosh()
	{
		PlaySound(gameplayReplayWhoosh);
	}

	public void PlayNewHighscore()
	{
		PlaySound(newHighscore);
	}

	public void PlayPurchasingCharacter()
	{
		PlaySound(purchasingCharacter);
	}

	public void PlayRewardCoinsEnd()
	{
		PlaySound(rewardCoinsEnd);
	}

	public void PlayRewardCoinsIncrease()
	{
		PlaySound(rewardCoinsIncrease);
	}

	public void PlaySwipe()
	{
		PlaySound(swipe);
	}

	public void PlayTransitionWhoosh()
	{
		PlaySound(transitionWhoosh);
	}

	public void PlayTravelingCoinsSpawn()
	{
		PlaySound(travelingCoinsSpawn);
	}

	public void PlayTravelingEggImpact()
	{
		PlaySound(travelingEggImpact);
	}

	public void PlayTravelingEggsSpawn()
	{
		PlaySound(travelingEggsSpawn);
	}

	public void PlayTutorialMusic()
	{
		PlayMusic(tutorialMusic);
	}

	public void PlayUIButtonClick()
	{
		PlaySound(uiButtonClick);
	}

	public void PlayUITransitionWhoosh()
	{
		PlaySound(uiTransitionWhoosh);
	}

	public void StopCharacterStoreMusic()
	{
		StopMusic(characterStoreMusic);
	}

	public void StopGamblingMusic()
	{
		StopMusic(gamblingMusic);
	}

	public void StopGameplayAmbient()
	{
		StopMusic(gameplayAmbient);
	}

	public void StopTutorialMusic()
	{
		StopMusic(tutorialMusic);
	}
}
