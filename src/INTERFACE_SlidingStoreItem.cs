/// <summary>
/// An item of a SlidingStore.
/// </summary>
public interface INTERFACE_SlidingStoreItem
{
	void Select();
	void Deselect();
	void Initialize();
	void SetID(int _id);
}
