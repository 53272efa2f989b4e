/*
 * Writes the egg count from EggsStorage into a Text label at Start and on each UpdateLabel call.
 * Only the first instance is registered, and it is not kept across scenes.
 */
using UnityEngine;
using UnityEngine.UI;

public class EggsUILabel : MonoBehaviour
{
	public static EggsUILabel instance;

	public Text label;

	void Awake()
	{
		Singleton();
	}

	void Singleton()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	void Start()
	{
		UpdateLabel();
	}

	/// <summary>
	/// Shows zero when no eggs storage exists.
	/// </summary>
	public void UpdateLabel()
	{
		int _eggs = 0;
		if (EggsStorage.instance != null)
		{
			_eggs = EggsStorage.instance.GetEggs();
		}
		label.text = _eggs.ToString();
	}
}
