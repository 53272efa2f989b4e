/*
 * Shows the cup reward popup. Awake hides its parts, and Start reveals the icon, message and close
 * button at about 0.3, 0.5 and 0.9 seconds. Closing starts the fade-out animation and raises
 * onDestroy at once, so the owner continues before the fade ends. The object is destroyed only
 * when OnFadedOut is called.
 */
using UnityEngine;
using System.Collections;

public class RewardingCupPopup : MonoBehaviour, IDestroyingDelegate
{
	public UnityEngine.UI.Image cupSprite;
	public Sprite[] cupSprites; 
	public Animation cupAnimationComponent; 
	public GameObject animatedIconObject;
	public GameObject messageLabelObject; 
	public GameObject closeButtonObject; 

	/// <summary>
	/// Makes closing happen once, even when both the button and Escape fire.
	/// </summary>
	private bool isButtonPressed = false;
	public Callback onDestroy { get; set ; }

	/// <summary>
	/// The index must lie within cupSprites; the debrief passes the progress bar's next cup index.
	/// </summary>
	public void SetCupSprite(int _cupSpriteIndex)
	{
		cupSprite.sprite = cupSprites [_cupSpriteIndex]; 
	}

	public void OnCloseButton()
	{
		if (!isButtonPressed)
		{
			isButtonPressed = true;
			Popdown ();
			if (onDestroy != null)
			{
				onDestroy(); 
			}
		}
	}
		
	void Popdown()
	{
		cupAnimationComponent.Play ("RewardingCupFadeout"); 
	}

	public void OnFadedOut()
	{
		Debug.Log("OnFadedOut");
		Destroy(gameObject);
	}

	/// <summary>
	/// The scene switches only when a TransitionController exists.
	/// </summary>
	public void OnTryButton()
	{
		PlayButtonClickSound();
		if (TransitionController.Instance != null)
		{
			TransitionController.Instance.SwitchScene(Scenes.GameMode);
		}
	}

	void PlayButtonClickSound()
	{
		if (AudioController.instance != null)
		{
			AudioController.instance.PlayUIButtonClick();
		}
	}

	void Awake()
	{
		HideAllObjects (); 
	}

	void HideAllObjects()
	{
		animatedIconObject.SetActive (false);
		messageLabelObject.SetActive (false);
		closeButtonObject.SetActive (false);
	}

	void Start()
	{
		PlayTransitionInSound();
		StartCoroutine (Coroutine_ShowObjects()); 
	}

	IEnumerator Coroutine_ShowObjects()
	{
		yield return new WaitForSeconds(0.3f);
		animatedIconObject.SetActive (true);
		yield return new WaitForSeconds(0.2f);
		messageLabelObject.SetActive (true);
		yield return new WaitForSeconds(0.4f);
		closeButtonObject.SetActive (true);
		yield return null; 
	}

	void PlayTransitionInSound()
	{
		if (AudioController.instance != null)
		{
			AudioController.instance.PlayTransitionWhoosh();
		}
	}

	void PlayTransitionOutSound()
	{
		if (AudioController.instance != null)
		{
			AudioController.instance.PlayGameplayReplayWhoosh(); 
		}
	}

	void Update()
	{
		CloseByEscape();
	}

	void CloseByEscape()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnCloseButton();
		}
	}
}
