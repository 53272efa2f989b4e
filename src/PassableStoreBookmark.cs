using UnityEngine;

/// <summary>
/// Remembers which passable levels store, easy or hard, the player came from.
/// </summary>
public class PassableStoreBookmark : MonoBehaviour
{
	public static PassableStoreBookmark instance;

	public bool isHardMode;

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
