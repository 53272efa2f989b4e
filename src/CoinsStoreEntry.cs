/// <summary>
/// The screen the coins store was opened from, where its back button returns.
/// </summary>
public enum CoinsStoreEntry
{
	None,
	CharactersStore,
	ArcadeLevelsStore,
	HardcoreLevelsStore,
	PassableLevelsStore,
	Gamble
}
