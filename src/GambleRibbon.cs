/*
 * Shows the button that leads to the gambling scene. Awake hides it, and Start shows it again 0.2
 * s later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GambleRibbon : MonoBehaviour
{
	public static GambleRibbon instance;
	public GameObject gambleButtonObject;
	public GameObject buttonsManagerObject;

	public void OnGambleButton()
	{
		// The press is ignored while a NavigationPopup instance exists. Otherwise the buttons
		// manager is disabled, the scene switch starts and the gameplay ambient sound stops.
		if (IsNavigationPopupActive() == false)
		{
			DisableControl();
			GoToGamble();
			StopGameplayAmbient();
		}
	}

	bool IsNavigationPopupActive()
	{
		if (NavigationPopup.instance != null)
		{
			return true;
		}
		return false;
	}

	void GoToGamble()
	{
		TransitionController.Instance.SwitchScene(Scenes.Gamble);
	}

	void DisableControl()
	{
		buttonsManagerObject.SetActive(false);
	}

	void StopGameplayAmbient()
	{
		AudioController.instance.StopGameplayAmbient();
	}

	void Awake()
	{
		Singleton();
		HideButtons();
	}

	/// <summary>
	/// A second copy destroys itself at once; the kept instance is not carried across scene loads.
	/// </summary>
	void Singleton()
	{
		if (instance == null)
		{
			instance = this;
		}
		else 
		{
			DestroyImmediate(gameObject);
		}
	}

	void HideButtons()
	{
		gambleButtonObject.SetActive(false);
	}

	void ShowButtons()
	{
		gambleButtonObject.SetActive(true);
	}

	void Start() 
	{
		StartCoroutine(Coroutine_ShowButton());
	}

	IEnumerator Coroutine_ShowButton()
	{
		yield return new WaitForSeconds(0.2f);
		ShowButtons();
		yield return null;
	}
}
