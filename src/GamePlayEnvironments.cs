/// <summary>
/// Themed environments the board can be played in.
/// </summary>
public enum GamePlayEnvironments
{
	Dark
}
