/*
 * Runs the main menu screen. Each frame it pulses a decorative image's scale. It slides the whole
 * menu in from the right and back out when the screen transition manager opens or closes it. It
 * swaps the button panel with the player selection, upgrade or settings panel by sliding the
 * buttons 1000 units right while the other panel rises from 1000 units below. Awake records each
 * panel's resting anchored position, and every slide is an offset from those records, so the
 * panels must be at rest when Awake runs. The music and sound sliders read and write the volumes
 * held on DataManagaer.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainScreenUIManager : MonoBehaviour,IScreenTransition {

	public Transform scalingImage;
	public AnimationCurve animationCurve;
	public AnimationCurve screenAnimationCurve;
	public float animationTime;
	public RectTransform menuPanel;
	public RectTransform mainScreenButtonPanel;
	public RectTransform playerSelectionPanel;
	public RectTransform upgradeSelectionPanel;
	public RectTransform settingsSelectionPanel;
	public GameObject backgroundCanvas;
	public Slider musicSlider;
	public Slider soundSlider;

	/// <summary>
	/// Pulse progress per second, set once in Awake from animationTime; e.g. an animationTime of 2
	/// gives 0.5, so one pulse cycle lasts two seconds, and later changes to animationTime do not
	/// alter it.
	/// </summary>
	float rate;
	/// <summary>
	/// Pulse progress, advanced by Update and wrapped back to 0 once it passes 1.
	/// </summary>
	float animationValue;
	Vector3 defaulScale = new Vector3 (1, 1, 1);
	Vector3 maxScale = new Vector3 (1.1f, 1.1f, 1.1f);
	/// <summary>
	/// Gates the pulse in Update; set true in Awake and when the open slide finishes, false on
	/// disable and when the close slide finishes.
	/// </summary>
	bool startAnimation;
	/// <summary>
	/// Resting positions captured in Awake; every slide target below is one of these plus or minus
	/// 1000 units.
	/// </summary>
	Vector2 initialPositionOfMenuOPanel;
	Vector3 inititalPositionOfScalingImage;
	Vector2 initialPositionOfButtonsPanel;
	Vector2 inititalPositionOfPlayerSelectionPanel;
	Vector2 inititalPositionOfUpgradePanel;
	Vector2 inititalPositionOfSettingsPanel;

	// Use this for initialization
	void Start () {
		// Copies the stored volumes into the sliders once at start; the two slider handlers write
		// any later changes back.
		initializeSettings ();
	}

	public void OpenThisScreen(float animationTime){
		// Activation comes first because a coroutine cannot be started on an inactive object, and
		// it also runs OnEnable, which restarts the pulse and restores the button panel.
		gameObject.SetActive (true);
		StartCoroutine (OpenMainScreenAnimation (animationTime));
	}
	public void CloseThisScreen(float animationTime){
		// No deactivation here; CloseMainScreenAnimation hides the object itself once the slide
		// ends.
		StartCoroutine (CloseMainScreenAnimation (animationTime));
	}

	public void OnChangeMusicValue(){
		DataManagaer.Instance.musicVolume = musicSlider.value;
	}

	public void OnChangeSoundValue(){
		DataManagaer.Instance.sfxVolume = soundSlider.value;
	}

	void initializeSettings(){
		Debug.Log (DataManagaer.Instance.musicVolume);
		musicSlider.value = DataManagaer.Instance.musicVolume;
		soundSlider.value = DataManagaer.Instance.sfxVolume;
	}

	public void CloseBackground(){
		backgroundCanvas.SetActive (false);
	}

	public void OpenPlayerSelectionPanel(){
		// Panel swaps use a fixed 0.3 second duration, independent of the inspector animationTime.
		StartCoroutine (OpenPlayerSelectionPanelAnimation (0.3f));
	}
	public void OpenMenuButtonPanel(){
		StartCoroutine (OpenMenuButtonPanelAnimation (0.3f));
	}
	public void OpenUpgradesPanel(){
		StartCoroutine (OpenUpgradesPanelAnimation (0.3f));
	}
	public void CloseUpgradePanel(){
		StartCoroutine (CloseUpgradePanelAnimation (0.3f));
	}
	public void SetTotalPlayers(int playerCount){
		// Only stores the count; PlayerNameScreen later reads it to decide how many character
		// slots and names to set up.
		PlayerManager.instance.playerCount = playerCount;
	}
	public void OpenSettingsPanel(){
		StartCoroutine (OpenSettingsPanelAnimation (0.3f));
	}
	public void CloseSettingsPanel(){
		StartCoroutine (CloseSettingsPanelAnimation (0.3f));
	}
	void Awake(){
		rate = 1.0f / animationTime;
		// Taken in Awake, before any coroutine has moved the panels, so these stand for the
		// resting layout.
		initialPositionOfMenuOPanel = menuPanel.anchoredPosition;
		inititalPositionOfScalingImage = scalingImage.position;
		initialPositionOfButtonsPanel = mainScreenButtonPanel.anchoredPosition;
		inititalPositionOfPlayerSelectionPanel = playerSelectionPanel.anchoredPosition;
		inititalPositionOfUpgradePanel = upgradeSelectionPanel.anchoredPosition;
		inititalPositionOfSettingsPanel = settingsSelectionPanel.anchoredPosition;
		// True from the start, so the first enable pulses at once; later re-enables wait for
		// OpenMainScreenAnimation to set it again, since OnDisable cleared it.
		startAnimation = true;
		Debug.Log (GetComponent<RectTransform> ().anchoredPosition);
	}
	void OnEnable(){
		// Reset on every enable so the pulse restarts from normal size and the screen reopens
		// showing the button panel at rest, whatever was shown when it closed.
		scalingImage.localScale = defaulScale;
		animationValue = 0;
		playerSelectionPanel.gameObject.SetActive (false);
		mainScreenButtonPanel.gameObject.SetActive (true);
		mainScreenButtonPanel.anchoredPosition = initialPositionOfButtonsPanel;
	}
	void OnDisable(){
		// Stops the pulse so a later enable does not resume it before the open slide finishes.
		startAnimation = false;
	}
	// Update is called once per frame
	void Update () {
		if (startAnimation) {
			// E.g. with rate 0.5 at 60 frames per second each frame adds about 0.0083, so the
			// value passes 1 after about 120 frames.
			animationValue = animationValue + Time.deltaTime*rate;
			// The curve value at the current progress picks the blend between normal and 1.1 times
			// scale; Vector3.Lerp clamps it to 0..1, so the scale stays within that range.
			scalingImage.localScale = Vector3.Lerp (defaulScale, maxScale, animationCurve.Evaluate(animationValue));
			if (animationValue > 1f) {
				// Resets to 0 rather than subtracting 1, so the last frame's overshoot is dropped
				// and each cycle restarts at the curve's start.
				animationValue = 0;
			}
		}
	}

	IEnumerator OpenMainScreenAnimation(float animationTime){
		float i = 0.0f;
		// This local rate shadows the pulse field, so the slide speed comes from the duration
		// passed in; e.g. 0.2 seconds gives 5 per second.
		float rate = 1.0f / animationTime;
		// The menu starts 1000 units right of its rest and slides in to it.
		Vector2 startPositionOfMenu = initialPositionOfMenuOPanel + new Vector2 (1000, 0);
		// The loop ends on the first frame that takes i to 1 or past it; Vector2.Lerp clamps the
		// curve value to 0..1, so the panel never goes past its endpoints.
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			menuPanel.anchoredPosition = Vector2.Lerp (startPositionOfMenu, initialPositionOfMenuOPanel, screenAnimationCurve.Evaluate(i));
			// Yielding 0 resumes the loop on the next frame.
			yield return 0;
		}
		// The pulse resumes only once the menu has fully slid in.
		startAnimation = true;
	}
	IEnumerator CloseMainScreenAnimation(float animationTime){
		float i = 0.0f;
		float rate = 1.0f / animationTime;
		Vector2 toPositionOfMenu = initialPositionOfMenuOPanel + new Vector2 (1000, 0);
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			menuPanel.anchoredPosition = Vector2.Lerp (initialPositionOfMenuOPanel,toPositionOfMenu, screenAnimationCurve.Evaluate(i));
			yield return 0;
		}
		startAnimation = false;
		// Deactivating runs OnDisable, which also clears startAnimation; the next OpenThisScreen
		// reactivates the object.
		gameObject.SetActive (false);
	}

	IEnumerator OpenPlayerSelectionPanelAnimation(float animationTime){
		float i = 0.0f;
		float rate = 1.0f / animationTime;
		// The incoming panel starts 1000 units below its rest while the buttons leave 1000 units
		// to the right; both use the same curve value each frame, so they move in step.
		Vector2 fromPositionOfPlayerSelectionPanel = inititalPositionOfPlayerSelectionPanel + new Vector2 (0, -1000);
		Vector2 toPositionOfButtonsPanel = initialPositionOfButtonsPanel + new Vector2 (1000, 0);
		Vector2 toPositionOfPlayerSelectionPanel = inititalPositionOfPlayerSelectionPanel;
		// Activated before the loop so the panel is visible as it rises; it stays active until
		// OpenMenuButtonPanelAnimation hides it.
		playerSelectionPanel.gameObject.SetActive (true);
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			mainScreenButtonPanel.anchoredPosition = Vector2.Lerp (initialPositionOfButtonsPanel, toPositionOfButtonsPanel, screenAnimationCurve.Evaluate(i));
			playerSelectionPanel.anchoredPosition = Vector2.Lerp (fromPositionOfPlayerSelectionPanel, toPositionOfPlayerSelectionPanel, screenAnimationCurve.Evaluate(i));
			yield return 0;
		}
	}

	IEnumerator OpenMenuButtonPanelAnimation(float animationTime){
		float i = 0.0f;
		float rate = 1.0f / animationTime;
		Vector2 fromPositionOfPlayerSelectionPanel = inititalPositionOfPlayerSelectionPanel;
		Vector2 fromPositionOfButtonPanel = initialPositionOfButtonsPanel + new Vector2 (1000, 0);
		Vector2 toPositionOfButtonsPanel = initialPositionOfButtonsPanel;
		// Reverse of the open swap: the buttons return from the right while the player panel drops
		// 1000 below its rest.
		Vector2 toPositionOfPlayerSelectionPanel = inititalPositionOfPlayerSelectionPanel - new Vector2 (0, 1000);
		playerSelectionPanel.gameObject.SetActive (true);
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			mainScreenButtonPanel.anchoredPosition = Vector2.Lerp (fromPositionOfButtonPanel, toPositionOfButtonsPanel, screenAnimationCurve.Evaluate(i));
			playerSelectionPanel.anchoredPosition = Vector2.Lerp (fromPositionOfPlayerSelectionPanel, toPositionOfPlayerSelectionPanel, screenAnimationCurve.Evaluate(i));
			yield return 0;
		}
		// Hidden only after it has left the view.
		playerSelectionPanel.gameObject.SetActive (false);
	}

	IEnumerator OpenUpgradesPanelAnimation(float animationTime){
		float i = 0.0f;
		float rate = 1.0f / animationTime;
		Vector2 formPositionOfButtons = initialPositionOfButtonsPanel;
		Vector2 fromPositionOfUpgradesPanel = inititalPositionOfUpgradePanel + new Vector2 (0, -1000);
		Vector2 toPositionOfButtonsPanel = initialPositionOfButtonsPanel + new Vector2 (1000, 0);
		Vector2 toPositionOfUpgradesPanel = inititalPositionOfUpgradePanel;
		upgradeSelectionPanel.gameObject.SetActive (true);
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			mainScreenButtonPanel.anchoredPosition = Vector2.Lerp (formPositionOfButtons, toPositionOfButtonsPanel,screenAnimationCurve.Evaluate(i));
			upgradeSelectionPanel.anchoredPosition = Vector2.Lerp (fromPositionOfUpgradesPanel, toPositionOfUpgradesPanel,screenAnimationCurve.Evaluate(i));
			yield return 0;
		}
	}
	IEnumerator CloseUpgradePanelAnimation(float animationTime){
		float i = 0.0f;
		float rate = 1.0f / animationTime;
		Vector2 fromPositionOfUpgradesPanel = inititalPositionOfUpgradePanel;
		Vector2 fromPositionOfButtonPanel = initialPositionOfButtonsPanel + new Vector2 (1000, 0);
		Vector2 toPositionOfButtonsPanel = initialPositionOfButtonsPanel;
		// Nothing is activated here; the panel keeps the active state OpenUpgradesPanelAnimation
		// gave it and is hidden at the end, once it has dropped out of view.
		Vector2 toPositionOfUpgradesSelectionPanel = inititalPositionOfUpgradePanel - new Vector2 (0, 1000);
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			mainScreenButtonPanel.anchoredPosition = Vector2.Lerp (fromPositionOfButtonPanel, toPositionOfButtonsPanel,screenAnimationCurve.Evaluate(i));
			upgradeSelectionPanel.anchoredPosition = Vector2.Lerp (fromPositionOfUpgradesPanel, toPositionOfUpgradesSelectionPanel,screenAnimationCurve.Evaluate(i));
			yield return 0;
		}
		upgradeSelectionPanel.gameObject.SetActive (false);
	}

	/// <summary>
	/// Same swap for the settings panel.
	/// </summary>
	IEnumerator OpenSettingsPanelAnimation(float animationTime){
		float i = 0.0f;
		float rate = 1.0f / animationTime;
		Vector2 formPositionOfButtons = initialPositionOfButtonsPanel;
		Vector2 fromPositionOfSettingsPanel = inititalPositionOfSettingsPanel + new Vector2 (0, -1000);
		Vector2 toPositionOfButtonsPanel = initialPositionOfButtonsPanel + new Vector2 (1000, 0);
		Vector2 toPositionOfSettingsPanel = inititalPositionOfSettingsPanel;
		settingsSelectionPanel.gameObject.SetActive (true);
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			mainScreenButtonPanel.anchoredPosition = Vector2.Lerp (formPositionOfButtons, toPositionOfButtonsPanel,screenAnimationCurve.Evaluate(i));
			settingsSelectionPanel.anchoredPosition = Vector2.Lerp (fromPositionOfSettingsPanel, toPositionOfSettingsPanel,screenAnimationCurve.Evaluate(i));
			yield return 0;
		}
	}
	IEnumerator CloseSettingsPanelAnimation(float animationTime){
		float i = 0.0f;
		float rate = 1.0f / animationTime;
		Vector2 fromPositionOfSettingsPanel = inititalPositionOfSettingsPanel;
		Vector2 fromPositionOfButtonPanel = initialPositionOfButtonsPanel + new Vector2 (1000, 0);
		Vector2 toPositionOfButtonsPanel = initialPositionOfButtonsPanel;
		// As with upgrades, the settings panel drops 1000 below its rest and is hidden after the
		// loop.
		Vector2 toPositionOfSettingsSelectionPanel = inititalPositionOfSettingsPanel - new Vector2 (0, 1000);
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			mainScreenButtonPanel.anchoredPosition = Vector2.Lerp (fromPositionOfButtonPanel, toPositionOfButtonsPanel,screenAnimationCurve.Evaluate(i));
			settingsSelectionPanel.anchoredPosition = Vector2.Lerp (fromPositionOfSettingsPanel, toPositionOfSettingsSelectionPanel,screenAnimationCurve.Evaluate(i));
			yield return 0;
		}
		settingsSelectionPanel.gameObject.SetActive (false);
	}
}
