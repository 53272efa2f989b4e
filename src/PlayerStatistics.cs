using UnityEngine;

public static class PlayerStatistics
{
	public static string filename = "/statistics";

	/// <summary>
	/// Null when no statistics are saved.
	/// </summary>
	public static StatisticsSerializableData GetData()
	{
		return CylaLin.Serializer.Deserialize<StatisticsSerializableData>(Application.persistentDataPath + filename);
	}
}
