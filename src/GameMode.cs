/// <summary>
/// The two play modes; GameModeMessage carries the chosen one.
/// </summary>
public enum GameMode
{
	Passable,
	Endless
}
