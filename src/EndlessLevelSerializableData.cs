using System;
using UnityEngine;

/// <summary>
/// One file per endless level holds its high score.
/// </summary>
[Serializable]
public class EndlessLevelSerializableData
{
	public string highscore;

	/// <summary>
	/// A level with nothing saved gets a new, empty one.
	/// </summary>
	public static EndlessLevelSerializableData Load(string _filename)
	{
		EndlessLevelSerializableData _data = CylaLin.Serializer.Deserialize<EndlessLevelSerializableData>(Application.persistentDataPath + '/' + _filename);
		if (_data == null)
		{
			_data = new EndlessLevelSerializableData();
		}
		return _data;
	}

	public static void Save(EndlessLevelSerializableData _dataToSave, string _filename)
	{
		CylaLin.Serializer.Serialize(_dataToSave, Application.persistentDataPath + '/' + _filename);
	}
}
