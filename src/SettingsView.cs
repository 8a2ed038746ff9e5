/// <summary>
/// Mirrors the stored audio and effect settings in DataManagaer. OnEnable copies them into the
/// three sliders, and each slider callback writes its value back. The dice-control toggles set the
/// shake flag.
/// </summary>
public class SettingsView : Singleton<SettingsView>
{
	public UISlider musicSlider;

	public UISlider sfxSlider;

	public UISlider fxSpeedSlider;

	private void OnEnable()
	{
		this.musicSlider.value = Singleton<DataManagaer>.Instance.musicVolume;
		this.sfxSlider.value = Singleton<DataManagaer>.Instance.sfxVolume;
		this.fxSpeedSlider.value = Singleton<DataManagaer>.Instance.fxSpeed;
	}

	public void OnBack()
	{
		UIManager.Instance.alphaView.DoFadeInOutInTime(null, new UnityEngine.GameObject[]
		{
			base.gameObject
		}, null, null, null, 1f, 0f);
	}

	public void OnToggleDiceControll()
	{
		// Only a toggle in group 1 being switched on counts. The off event of the other toggle is
		// ignored, so the flag follows whichever toggle is now on.
		if (UIToggle.current.name == "Toggle - Shake" && UIToggle.current.value && UIToggle.current.group == 1)
		{
			Singleton<DataManagaer>.Instance.shake = true;
		}
		else if (UIToggle.current.name == "Toggle - Swipe" && UIToggle.current.value && UIToggle.current.group == 1)
		{
			Singleton<DataManagaer>.Instance.shake = false;
		}
	}

	public void MusicSlider()
	{
		Singleton<DataManagaer>.Instance.musicVolume = this.musicSlider.value;
	}

	public void SFXSlider()
	{
		Singleton<DataManagaer>.Instance.sfxVolume = this.sfxSlider.value;
	}

	public void FXSpeedSlider()
	{
		Singleton<DataManagaer>.Instance.fxSpeed = this.fxSpeedSlider.value;
	}
}
