using UnityEngine;

/// <summary>
/// The result of the round just played, left by the gameplay screen for the debrief.
/// </summary>
public class GameplayData : MonoBehaviour
{
	public static GameplayData instance;

	public int score;
	public int highScore;
	public int negativeAmountOfTaps;

	void Awake()
	{
		Singleton();
	}

	void Singleton()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}

	public int GetScore()
	{
		return score;
	}

	public int GetHighScore()
	{
		return highScore;
	}

	public int GetNegativeAmountOfTaps()
	{
		return negativeAmountOfTaps;
	}

	/// <summary>
	/// Keeps the larger of the stored high score and this one.
	/// </summary>
	public void SetHighScore(int _value)
	{
		if (_value > highScore)
		{
			highScore = _value;
		}
	}
}
