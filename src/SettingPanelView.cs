/*
 * Binds three scrollbars to settings held in the DataManagaer singleton. Enabling the panel copies
 * the stored values into the bars, and each change handler writes one bar's value back. OnBack
 * collapses and then hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPanelView : MonoBehaviour {

    public Scrollbar musicSlider;
    public Scrollbar soundSlider;
    public Scrollbar fxSlider;

    void OnEnable()
    {
        initializeSettings();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnBack()
    {
        // Either x or y goes to zero, chosen at random, for a horizontal or vertical collapse. The
        // true flag has ScaleAnObject deactivate the panel once the tween ends.
        UIManager2.instance.ScaleAnObject(transform, Random.Range(0, 2) == 0 ? new Vector3(1.0f, 0.0f, 1.0f) : new Vector3(0.0f, 1.0f, 1.0f), true);
    }

    public void OnChangeMusicValue()
    {
        Singleton<DataManagaer>.Instance.musicVolume = musicSlider.value;
    }

    public void OnChangeSoundValue()
    {
        Singleton<DataManagaer>.Instance.sfxVolume = soundSlider.value;
    }

    public void OnChangeFxValue()
    {
        Singleton<DataManagaer>.Instance.fxSpeed = fxSlider.value;
    }

    private void initializeSettings()
    {
        
        Debug.Log(Singleton<DataManagaer>.Instance.musicVolume);

        musicSlider.value = Singleton<DataManagaer>.Instance.musicVolume;
        soundSlider.value = Singleton<DataManagaer>.Instance.sfxVolume;
        fxSlider.value = Singleton<DataManagaer>.Instance.fxSpeed;


    }
}
