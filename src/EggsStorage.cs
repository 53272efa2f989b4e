/*
 * Holds the player's egg count in one instance that survives scene loads. The first Awake loads it
 * from WealthSerializableData, or starts fresh when nothing is saved. SpendEggs saves at once, but
 * AddEggs changes only memory until Save is called.
 */
using UnityEngine;

/// <summary>
/// The player's eggs, saved as WealthSerializableData.
/// </summary>
public class EggsStorage : MonoBehaviour
{
	public static EggsStorage instance;

	WealthSerializableData data;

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
			Load();
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}

	public int GetEggs()
	{
		return data.GetWealth();
	}

	public void AddEggs(int _value)
	{
		data.SetWealth(GetEggs() + _value);
	}

	public void SpendEggs(int _eggsToSpend)
	{
		data.SetWealth(GetEggs() - _eggsToSpend);
		Save();
	}

	public void Save()
	{
		WealthSerializableData.Save(data);
	}

	void Load()
	{
		data = WealthSerializableData.Load();
		if (data == null)
		{
			data = new WealthSerializableData();
		}
	}
}
