using UnityEngine;

/// <summary>
/// Carries the summary of the level just played into the debrief.
/// </summary>
public class LevelSummaryMessage : MonoBehaviour
{
	public static LevelSummaryMessage instance;

	public LevelSummary summary;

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
