/*
 * Carries the last won character type across scene loads. Create builds a new object holding the
 * value; the first such object survives loads, and later ones are destroyed in Awake.
 */
using UnityEngine;

public class GambleMessage : MonoBehaviour 
{
	public static GambleMessage instance;
	public Gambling.ConcreteResultType lastWinnedCharacter;

	void Awake()
	{
		Singleton();
	}

	void Singleton()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(this.gameObject);
			
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}

	public static void Create(Gambling.ConcreteResultType _lastWinnedCharacter)
	{
		GameObject _object = new GameObject("Gamble message");
		GambleMessage _component = _object.AddComponent<GambleMessage>();
		_component.lastWinnedCharacter = _lastWinnedCharacter;
	}
}
