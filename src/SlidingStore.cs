using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A strip of items, one of them selected and standing in front; swipes move between them.
/// </summary>
public class SlidingStore : MonoBehaviour
{
	public static SlidingStore instance;

	public SlidingStoreItem[] items;
	public UnityEvent onSwipe;

	int currentIndex = 0;
	bool isInitialized = false;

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
		for (int i = 0; i < items.Length; i++)
		{
			INTERFACE_SlidingStoreItem _item = GetItem(i);
			_item.SetID(i);
			_item.Initialize();
		}

		isInitialized = true;

		GetItem(currentIndex).Select();
		PlaceStrip();
	}

	INTERFACE_SlidingStoreItem GetItem(int _index)
	{
		return items[_index].prefab.GetComponent<INTERFACE_SlidingStoreItem>();
	}

	/// <summary>
	/// The strip moves so that the current item stands where the strip's origin was.
	/// </summary>
	void PlaceStrip()
	{
		Vector3 _position = transform.localPosition;
		_position.x = -items[currentIndex].prefab.transform.localPosition.x;
		transform.localPosition = _position;
	}

	public int GetCurrentIndex()
	{
		return currentIndex;
	}

	public void Next()
	{
		if (currentIndex < items.Length - 1)
		{
			GoToIndex(currentIndex + 1);
		}
	}

	public void Previous()
	{
		if (currentIndex > 0)
		{
			GoToIndex(currentIndex - 1);
		}
	}

	/// <summary>
	/// Before Start, only the index is kept: Start initializes the items and then selects it.
	/// </summary>
	public void GoToIndex(int _index)
	{
		if (!isInitialized)
		{
			currentIndex = _index;
			return;
		}

		GetItem(currentIndex).Deselect();
		currentIndex = _index;
		GetItem(currentIndex).Select();
		PlaceStrip();

		onSwipe.Invoke();
	}
}
