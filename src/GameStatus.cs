/// <summary>
/// What the game is doing: menus (or paused to the menu), waiting for a throw, or moving a piece.
/// </summary>
public enum GameStatus
{
	UIMode,
	DiceMode,
	Running
}
