// Stand-in for the game services (sign-in, leaderboards). The real service isn't rebuilt here:
// nobody is signed in, so nothing is posted or shown.
using UnityEngine;

public class ServicesManager : MonoBehaviour
{
	public static ServicesManager instance;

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

	public void PostHighscore(int _score)
	{
		Debug.Log("services: nobody is signed in; the highscore " + _score + " would be posted to the leaderboard");
	}

	public void ShowLeaderboards()
	{
		Debug.Log("services: nobody is signed in; the leaderboards would be shown");
	}
}
