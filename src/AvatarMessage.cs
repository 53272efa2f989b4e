/*
 * Keeps an avatar prefab, an index and a character result alive across scene loads. CreateMessage
 * builds a new object that holds these values. The first such component becomes the static
 * instance and survives scene changes, and any later one is removed when it wakes.
 */
using UnityEngine;

public class AvatarMessage : MonoBehaviour {

	public static AvatarMessage instance;

	public AbstractAvatar avatarPrefab;
	public int index;
	public Gambling.ConcreteResultType character;

	void Awake () {
		Singleton ();
	}

	void Singleton () {
		// The first component to wake takes the instance; any later one destroys its whole
		// GameObject at once.
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			DestroyImmediate (gameObject);
		}
	}
	#region INTERFACE

	public static void CreateMessage (AbstractAvatar _avatar, int _index, Gambling.ConcreteResultType _character) {
		GameObject container = new GameObject ("Avatar message");
		AvatarMessage script = container.AddComponent <AvatarMessage> ();
		script.avatarPrefab = _avatar;
		script.index = _index;
		script.character = _character;
	}

	#endregion

}
