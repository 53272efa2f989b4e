using UnityEngine;

/// <summary>
/// Set while the ribbon is open; it reads null once the ribbon is destroyed.
/// </summary>
public class SettingsRibbon : MonoBehaviour
{
	public static SettingsRibbon instance;

	void Awake()
	{
		instance = this;
	}
}
