using UnityEngine;

/// <summary>
/// Set while the popup is open; it reads null once the popup is destroyed.
/// </summary>
public class NavigationPopup : MonoBehaviour, IDestroyingDelegate
{
	public static NavigationPopup instance;

	public Callback onDestroy { get; set; }

	void Awake()
	{
		instance = this;
	}

	public void OnCloseButton()
	{
		if (onDestroy != null)
		{
			onDestroy();
		}
		Destroy(gameObject);
	}
}
