using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the store order with owned characters first and shares that order with the gambling list.
/// </summary>
public class CharactersStorage : MonoBehaviour {

	public static CharactersStorage instance;

	public List<CharactersStoreKit> sortedCharactersList;

	public SlidingStore slidingStore;
	/// <summary>
	/// self populated from child list
	/// </summary>
	public CharactersStoreKit[] storeCharacters;
	void Awake () {

		// ProcessStoreCharacters must run before RebuildListOfCharacters, since the rebuild reads
		// sortedCharactersList and the isPurchased flags set here.
		Singleton ();

		ProcessStoreCharacters ();

		RebuildListOfCharacters ();
	}

	void Singleton () {
		if (instance == null) {
			instance = this;
		}
	}

	/// <summary>
	/// Purchased characters should be placed first -- at the top of the list
	/// </summary>
	void ProcessStoreCharacters () {
		List<CharactersStoreKit> purchasedCharactersList = new List<CharactersStoreKit> ();
		List<CharactersStoreKit> lockedCharactersList = new List<CharactersStoreKit> ();
		foreach (CharactersStoreKit _character in storeCharacters) {
			if (_character.IsPurchased ()) {
				purchasedCharactersList.Add (_character);
				// The flag is cached here so the gambling list gets ownership without reading the
				// files again.
				_character.isPurchased = true;
			} else {
				lockedCharactersList.Add (_character);
			}
		} 

		// Both groups keep their order from storeCharacters, so the sort is stable: owned first,
		// then locked.
		foreach (CharactersStoreKit _character in purchasedCharactersList) {
			sortedCharactersList.Add (_character);
		}

		foreach (CharactersStoreKit _character in lockedCharactersList) {
			sortedCharactersList.Add (_character);
		}

		// The sliding store gets one item per character, in the same order as
		// sortedCharactersList.
		slidingStore.items = new SlidingStoreItem[sortedCharactersList.Count];

		for (int i = 0; i < sortedCharactersList.Count; i++) {
			SlidingStoreItem item = new SlidingStoreItem ();
			item.name = sortedCharactersList [i].name;
			item.prefab = sortedCharactersList [i].gameObject;
			slidingStore.items[i] = item;
		}
	}

	/// <summary>
	/// The list of characters is being created in the garage-gambling-system and needs to be reseted if new characters added or order was redefined
	/// </summary>
	void RebuildListOfCharacters () {
		// Skipped when no CharactersList exists in the scene; otherwise the list is cleared first
		// so entries are not added twice.
		if (CharactersList.instance != null) {
			CharactersList.instance.ClearListOfCharacters ();
			AddCharactersToGambleCharactersList ();
		}
	}

	/// <summary>
	/// Adding CharactersStoreScripts to gambling list by CharactersStorage cause it's ordered already vs CharacterStore orders random
	/// </summary>
	void AddCharactersToGambleCharactersList () {
		foreach (CharactersStoreKit _character in sortedCharactersList) {
			string filename = CharactersFiles.GetFilenameByConcreteResultType (_character.gamblingConcreteResult);
			CharactersList.instance.listOfCharacters.Add (new Gambling.CharacterItem (_character.gamblingConcreteResult, _character.isPurchased, _character.rarity, filename));
		}
	}

	void LogCharactersList () {
		foreach (Gambling.CharacterItem _character in CharactersList.instance.listOfCharacters) {
			Debug.Log (_character.concreteResultType + ", isPurchased: " + _character.isOwned);
		}
	}
}
