/// <summary>
/// Animates the pop-up windows inside one shared panel: the wait notice, the accept-request prompt
/// and any panel handed to OpenSpecificPanel or CloseSpecificPanel. Opening activates the target,
/// starts it squashed and grows it over time while raising thisPanel.alpha. Closing runs the same
/// idea backwards and deactivates the target at the end. Every animation writes the same panel
/// alpha, so when two run at once the last write in a frame wins. Accepting a request joins the
/// private room through Network and then closes the prompt.
/// </summary>
public class PopUp : Singleton<PopUp>
{
	public UnityEngine.GameObject popup_Wait;

	public UnityEngine.GameObject popup_Load;

	public UnityEngine.GameObject popup_AcceptRequst;

	public UnityEngine.GameObject popup_BroomStick;

	public UILabel instructionsWaitPanel;

	public UILabel instructionsAcceptRequstPanel;

	public UIPanel thisPanel;

	public UnityEngine.AnimationCurve animationCurve;

	private void OnEnable()
	{
	}

	public void OnAccept()
	{
		Network.Instance.connectToPrivateRoom();
		this.DeactivatePopUpAcceptRequst();
	}

	public void OnDecline()
	{
		// Declining hides the prompt at once, without the closing animation.
		this.popup_AcceptRequst.SetActive(false);
	}

	public void NotifyWait()
	{
		// The host object must be active before a coroutine can start on it.
		base.gameObject.SetActive(true);
		this.popup_Wait.SetActive(true);
		this.popup_AcceptRequst.SetActive(false);
		base.StartCoroutine(this.OpenPanelInTime(this.popup_Wait.transform, 0.85f, false));
	}

	public void DeactivatePopUpWait()
	{
		base.StartCoroutine(this.ClosePanelInTime(this.popup_Wait.transform, 0.85f, false));
	}

	public void DeactivatePopUpAcceptRequst()
	{
		base.StartCoroutine(this.ClosePanelInTime(this.popup_AcceptRequst.transform, 0.85f, false));
	}

	public void SetTextToWaitPanel(string txt)
	{
		this.instructionsWaitPanel.text = txt;
	}

	public void SetTextToAcceptRequstPanel(string txt)
	{
		this.instructionsAcceptRequstPanel.text = txt;
	}

	public void activeAcceptRequst()
	{
		this.popup_AcceptRequst.SetActive(true);
		this.popup_Wait.SetActive(false);
		base.StartCoroutine(this.OpenPanelInTime(this.popup_AcceptRequst.transform, 0.85f, false));
	}

	public void setTextToAcceptRequstPanel(string txt)
	{
		this.instructionsAcceptRequstPanel.text = txt;
	}

	public void OpenSpecificPanel(UnityEngine.Transform panel, float time)
	{
		base.StartCoroutine(this.OpenPanelInTime(panel, time, false));
	}

	public void CloseSpecificPanel(UnityEngine.Transform panel, float time)
	{
		base.StartCoroutine(this.ClosePanelInTime(panel, time, false));
	}

	private System.Collections.IEnumerator OpenPanelInTime(UnityEngine.Transform popUp, float time, bool isX)
	{
		popUp.gameObject.SetActive(true);
		// Progress i rises by deltaTime/time each frame. With time 0.85 at 60 fps that is about
		// 0.0196 per frame, so the animation takes about 51 frames.
		float rate = 1f / time;
		float i = 0f;
		if (isX)
		{
			popUp.localScale = new UnityEngine.Vector3(0.01f, 0.5f, 1f);
		}
		else
		{
			// Every caller here passes isX false, so width starts at 0.5 and height at 0.01.
			popUp.localScale = new UnityEngine.Vector3(0.5f, 0.01f, 1f);
		}
		while (i < 1f)
		{
			i += rate * UnityEngine.Time.deltaTime;
			// The curve shapes the squashed axis and z. The other axis grows by i/2 each frame,
			// clamped to 0.5 to 1, and with time 0.85 it reaches full size in about ten frames.
			float crv = this.animationCurve.Evaluate(i);
			// The panel alpha follows raw progress, not the curve.
			this.thisPanel.alpha = i;
			if (isX)
			{
				popUp.localScale = new UnityEngine.Vector3(crv, UnityEngine.Mathf.Clamp(popUp.localScale.y + i / 2f, 0.5f, 1f), crv);
			}
			else
			{
				popUp.localScale = new UnityEngine.Vector3(UnityEngine.Mathf.Clamp(popUp.localScale.x + i / 2f, 0.5f, 1f), crv, crv);
			}
			yield return 0;
		}
		yield return 0;
		yield break;
	}

	private System.Collections.IEnumerator ClosePanelInTime(UnityEngine.Transform popUp, float time, bool isX)
	{
		float rate = 1f / time;
		// Closing counts i down from 1. The curve is sampled before each decrement, so the first
		// frame uses the curve value at 1.
		float i = 1f;
		if (isX)
		{
			popUp.localScale = new UnityEngine.Vector3(0.01f, 0.5f, 1f);
		}
		else
		{
			// The scale is reset to the squashed start, as in opening, before the loop begins.
			popUp.localScale = new UnityEngine.Vector3(0.5f, 0.01f, 1f);
		}
		while (i > 0f)
		{
			float crv = this.animationCurve.Evaluate(i);
			i -= rate * UnityEngine.Time.deltaTime;
			this.thisPanel.alpha = i;
			if (isX)
			{
				popUp.localScale = new UnityEngine.Vector3(crv, UnityEngine.Mathf.Clamp(popUp.localScale.y + i / 2f, 0.5f, 1f), crv);
			}
			else
			{
				popUp.localScale = new UnityEngine.Vector3(UnityEngine.Mathf.Clamp(popUp.localScale.x + i / 2f, 0.5f, 1f), crv, crv);
			}
			yield return 0;
		}
		// Deactivated only after the loop, so the window stays visible through the fade.
		popUp.gameObject.SetActive(false);
		yield return 0;
		yield break;
	}
}
