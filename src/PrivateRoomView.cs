/// <summary>
/// Friend list screen for a private room. Enabling it calls GetList, and both GetList and
/// GenerateTemplate are empty. An invite button reads the friend's Facebook id from a label in its
/// own row and sends that id a private chat holding this player's Facebook name and the room id.
/// Tmp downloads one image through a coroutine started by name and adds a template row showing it
/// under templateParent.
/// </summary>
public class PrivateRoomView : Singleton<PrivateRoomView>
{
	public UnityEngine.Transform templateParent;

	public UnityEngine.GameObject friendListTemplate;

	private System.Collections.Generic.List<UnityEngine.GameObject> friendListClone;

	private void OnEnable()
	{
		this.GetList();
	}

	private void OnDiable()
	{
	}

	public void OnBack()
	{
		UIManager.Instance.alphaView.DoFadeInOutInTime(null, new UnityEngine.GameObject[]
		{
			base.gameObject
		}, null, null, null, 0.5f, 0f);
	}

	public void GetList()
	{
	}

	public void GenerateTemplate()
	{
	}

	public void OnInviteFriend()
	{
		// UIButton.current is the button whose click is being handled. Its parent is the row
		// holding the name and id labels.
		UnityEngine.Transform parent = UIButton.current.transform.parent;
		string friendName = parent.FindChild("Label - Name").GetComponent<UILabel>().text;
		string friendFacebookId = parent.FindChild("Label - FBID").GetComponent<UILabel>().text;
		UnityEngine.Debug.Log(Network.roomId);
		// The message body is the sender's Facebook name, then the | character, then the room id.
		Network.Instance.sendPrivateChat(friendFacebookId, Network.myFacebookName + "|" + Network.roomId);
	}

	public void Tmp()
	{
		// Started by method name, so the string must match LoadImage.
		base.StartCoroutine("LoadImage", "https://images.example/friend_photo.jpg");
	}

	private System.Collections.IEnumerator LoadImage(string URL)
	{
		UnityEngine.WWW loader = new UnityEngine.WWW(URL);
		// Waits until the download finishes. The texture is read before the loader is disposed.
		yield return loader;
		UnityEngine.Texture2D texture = loader.texture;
		loader.Dispose();
		UnityEngine.GameObject clone = UnityEngine.Object.Instantiate(this.friendListTemplate, this.templateParent.position, UnityEngine.Quaternion.identity);
		// Created at templateParent's position, then parented to it.
		clone.transform.parent = this.templateParent;
		clone.transform.FindChild("Sprite - ImageFriend").GetComponent<UITexture>().mainTexture = texture;
		yield break;
	}
}
