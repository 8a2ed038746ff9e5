/// <summary>
/// A ladder behaviour that LadderController adds as a component and drives.
/// </summary>
public interface ILadder
{
	void InitializeLadder ();
	void ClimbLadder ();
	void Destroy ();
}
