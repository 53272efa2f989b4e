/*
 * Loads a scene by the name of its Scenes value. The first instance survives scene loads and is
 * returned by Instance; any later one is destroyed at once in Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TransitionController : MonoBehaviour
{
	static TransitionController instance;

	public static TransitionController Instance
	{
		get
		{
			return instance;
		}
	}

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

	/// <summary>
	/// Each scene is named as its Scenes value.
	/// </summary>
	public void SwitchScene(Scenes _scene)
	{
		SceneManager.LoadScene(_scene.ToString());
	}
}
