/*
 * Persists the coin total as a string in one file under the persistent data path.
 */
using System;

[Serializable]
public class WealthSerializableData {

	/// <summary>
	/// Starts with '/' because it is appended to the path directly, with no separator.
	/// </summary>
	public static string filename = "/wealth";

	string wealth;

	public int GetWealth () {
		int result;
		// If the string is null or not a number, TryParse fails and result stays 0.
		int.TryParse (wealth, out result);
		return result;
	}

	public void SetWealth (int _value) {
		wealth = _value.ToString ();
	}

	public static WealthSerializableData Load () {
		return CylaLin.Serializer.Deserialize<WealthSerializableData> (UnityEngine.Application.persistentDataPath + filename);
	}
	public static void Save (WealthSerializableData _dataToSave) {
		CylaLin.Serializer.Serialize (_dataToSave , UnityEngine.Application.persistentDataPath + filename);
	}
}
