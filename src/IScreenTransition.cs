/// <summary>
/// A menu screen that MainUIManager opens and closes over the given time.
/// </summary>
public interface IScreenTransition
{
	void OpenThisScreen (float animationTime);
	void CloseThisScreen (float animationTime);
}
