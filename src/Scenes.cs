/// <summary>
/// The game's scenes; each value is the scene's name.
/// </summary>
public enum Scenes
{
	CharactersStore,
	CoinsStore,
	Gamble,
	GameMode,
	ArcadeLevelsStore,
	EasyLevelsStore,
	HardcoreLevelsStore,
	Gameplay,
	Tutorial
}
