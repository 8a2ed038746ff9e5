/// <summary>
/// Publishes itself through the static instance in Start. Its Update and timer methods are empty,
/// so nothing here changes timerLabel.
/// </summary>
public class InGameTimer : UnityEngine.MonoBehaviour
{
	public UILabel timerLabel;

	public static InGameTimer instance;

	private void Start()
	{
		InGameTimer.instance = this;
	}

	private void Update()
	{
	}

	public void activeTimer()
	{
	}

	public void deactiveTimer()
	{
	}
}
