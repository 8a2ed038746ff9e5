/// <summary>
/// A snake behaviour: set it up, let it grab the current player, then remove it.
/// </summary>
public interface ISnake
{
	void InitializeSnake (object param = null);
	void GrabPlayer ();
	void Destroy ();
}
