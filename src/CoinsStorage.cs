/*
 * Keeps the player's coin balance as text in one object that persists across scenes. The balance
 * is loaded from a file under the persistent data path when the object is created. It is written
 * back whenever Save is called.
 */
using UnityEngine;
using CylaLin;

public class CoinsStorage : MonoBehaviour
{
	public static CoinsStorage instance;

	public string filename = "coinsdata";

	private string coinsAmount = "0"; 

	/// <summary>
	/// The first instance survives scene loads and loads the balance, and any later duplicate is
	/// removed immediately.
	/// </summary>
	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad (gameObject);
			Load ();
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}

	/// <summary>
	/// Subtracts with no lower bound and saves at once.
	/// </summary>
	public void SpendCoins(int _coinsToSpend)
	{
		int coinsAmount = GetCoins ();
		coinsAmount -= _coinsToSpend;
		SetCoins (coinsAmount);
		Save ();
	}

	/// <summary>
	/// Text that does not parse yields 0, because TryParse sets the out value to 0 on failure.
	/// </summary>
	public int GetCoins()
	{
		int amount = 0;
		int.TryParse (coinsAmount, out amount);
		return amount;
	}

	public void SetCoins(int _value)
	{
		coinsAmount = _value.ToString (); 
	}

	/// <summary>
	/// Clamps at zero, so 30 plus -50 stores 0; it does not save, so callers call Save themselves.
	/// </summary>
	public void AddCoins(int _value)
	{
		int amount = GetCoins ();
		amount += _value;
		if (amount < 0) amount = 0;
		SetCoins (amount);
	}

	public void Save()
	{
		CoinsSerializableData _dataToSave = new CoinsSerializableData ();
		_dataToSave.value = coinsAmount;
		Serializer.Serialize (_dataToSave, Application.persistentDataPath + "/" + filename);
	}

	public void Load()
	{
		CoinsSerializableData loadedData = Serializer.Deserialize<CoinsSerializableData> (Application.persistentDataPath + "/" + filename);
		if (loadedData != null)
		{
			// A missing or unreadable file leaves the balance at "0".
			coinsAmount = loadedData.value; 
		}
		else
		{
			coinsAmount = "0"; 
		}
	}

	/// <summary>
	/// AddComponent runs Awake on the new object, which registers it as the instance and loads the
	/// balance.
	/// </summary>
	public static void Create()
	{
		if (instance == null)
		{
			GameObject _obj = new GameObject ("Coins Storage");
			_obj.AddComponent<CoinsStorage> ();
		}
	}
}
