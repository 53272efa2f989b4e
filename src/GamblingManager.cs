/*
 * Shows the stored coin count when the scene starts and switches to the characters store on back;
 * the coins button only logs.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamblingManager : MonoBehaviour 
{
	public Text coinsLabel;

	void Start()
	{
		UpdateCoins();
	}

	void UpdateCoins()
	{
		coinsLabel.text = CoinsStorage.instance.GetCoins().ToString();
	}

	public void OnBackButton()
	{
		TransitionController.Instance.SwitchScene(Scenes.CharactersStore);
	}

	public void OnCoinsButton()
	{
		Debug.Log("OnCoinsButton");
	}
}
