using UnityEngine;

/// <summary>
/// Carries the chosen game mode through the screens.
/// </summary>
public class GameModeMessage : MonoBehaviour
{
	public static GameModeMessage instance;

	public GameMode currentGameMode;

	void Awake()
	{
		Singleton();
	}

	/// <summary>
	/// The first instance survives scene loads; any later instance is destroyed at once.
	/// </summary>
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
}
