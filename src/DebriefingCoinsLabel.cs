/*
 * Shows the stored coin balance in a text label, refreshed on Start or by UpdateCoinsLabel, and
 * can count it up in steps. DebriefEndlessFullscreen also writes the label text directly during
 * the coin burst.
 */
using UnityEngine;
using System.Collections;

public class DebriefingCoinsLabel : MonoBehaviour
{
	public static DebriefingCoinsLabel instance;
	public TextMesh coinsLabel; 

	int value = 0; 

	public AlignWithTextMeshTwoPoint plusIconAlign; 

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

	public void OnCoinsButton()
	{
		TransitionController.Instance.SwitchScene(Scenes.CoinsStore); 
	}

	public void AddAnimated(int _value, int _step)
	{
		StartCoroutine (Coroutine_AddingAnimated (_value, _step));
	}

	/// <summary>
	/// Stops on the first step at or past the target, so it can overshoot: from 0 with target 10
	/// and step 3 it shows 3, 6, 9 and then 12.
	/// </summary>
	IEnumerator Coroutine_AddingAnimated(int _value, int _step)
	{
		while (value < _value)
		{
			value += _step;
			coinsLabel.text = value.ToString();
			AudioController.instance.PlayRewardCoinsIncrease();

			yield return new WaitForSeconds(0.1f);
		}
		yield return null; 
	}

	void Start()
	{
		UpdateCoinsLabel();
	}

	public void UpdateCoinsLabel()
	{
		value = ReadCoinsData();
		coinsLabel.text = value.ToString();

		plusIconAlign.Align();
	}

	int ReadCoinsData()
	{
		if (CoinsStorage.instance != null)
		{
			return CoinsStorage.instance.GetCoins();
		}
		return 0; 
	}
	
}
