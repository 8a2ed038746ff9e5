/// <summary>
/// The invite button asks the network layer for online users; Awake and Update are empty.
/// </summary>
public class NetworkPanel : UnityEngine.MonoBehaviour
{
	private void Awake()
	{
	}

	private void Update()
	{
	}

	public void onInviteFriends()
	{
		Network.Instance.getOnlineUsers();
	}
}
