/*
 * Stores whether one character is purchased, and reads or writes it through CylaLin.Serializer at
 * a named file under the persistent data path.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterSerializableData {

	public bool _isPurchased;

	public static CharacterSerializableData Load (string _filename) {
		Debug.Log ("loading char data: " + _filename);
		// Joins the path and name with '/', so "chr_pale" is read from
		// persistentDataPath/chr_pale.
		return CylaLin.Serializer.Deserialize<CharacterSerializableData> (Application.persistentDataPath + '/' + _filename);
	}
	public static void Save (CharacterSerializableData _dataToSave, string _filename) {
		Debug.Log ("writing char data: " + _filename + " purchase status: " + _dataToSave._isPurchased.ToString ());
		CylaLin.Serializer.Serialize (_dataToSave , Application.persistentDataPath + '/' + _filename);
	}
}
