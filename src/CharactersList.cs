/*
 * Keeps one character-item list alive across scene loads. The first instance becomes the static
 * instance, survives scene loads and creates an empty list. Any later copy destroys itself in
 * Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharactersList : MonoBehaviour 
{
	public static CharactersList instance;
	public List<Gambling.CharacterItem> listOfCharacters;

	void Awake()
	{
		Debug.Log("CharactersList creation");
		Singleton();	
	}

	void Singleton()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);

			InitializeListOfCharacters();
		}
		else 
		{
			DestroyImmediate(gameObject);
		}
	}

	void InitializeListOfCharacters()
	{
		listOfCharacters = new List<Gambling.CharacterItem>();
	}

	public void ClearListOfCharacters()
	{
		if (listOfCharacters.Count > 0)
		{
			listOfCharacters.Clear();
		}
	}

	/// <summary>
	/// Scans the list in order and returns the first item whose concreteResultType matches, or null
	/// when none matches or the list is empty.
	/// </summary>
	public Gambling.CharacterItem GetCharacterItemByConcreteType(Gambling.ConcreteResultType _concreteResultType)
	{
		foreach(Gambling.CharacterItem item in listOfCharacters)
		{
			if (item.concreteResultType == _concreteResultType)
			{
				return item;
			}
		}
		return null;
	}
}
