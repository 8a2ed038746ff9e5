/// <summary>
/// Handles the multiplayer login choice. Facebook only sets the flag. Guest clears it and fades
/// from this panel to the name panel, whose fields SetTextFields then sets up.
/// </summary>
public class MultiPlayerOptions : UnityEngine.MonoBehaviour
{
	public UIPanel thisPanel;

	public void OnFBSelect()
	{
		UIManager.Instance.isFacebookSelected = true;
	}

	public void OnPlayAsGuest()
	{
		UIManager.Instance.isFacebookSelected = false;
		UIManager.Instance.alphaView.DoFadeInOutInTime(new UnityEngine.GameObject[]
		{
			UIManager.Instance.userNamePanel.gameObject
		}, new UnityEngine.GameObject[]
		{
			UIManager.Instance.multiPlayerOptions.gameObject
		}, new System.Action[]
		{
			delegate()
			{
				UIManager.Instance.userNamePanel.SetTextFields();
			}
		}, null, null, 0.5f, 0f);
	}
}
