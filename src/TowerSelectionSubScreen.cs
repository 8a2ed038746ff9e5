/*
 * Scrolls a row of tower entries along +x by 336 units per step and tracks which child is
 * selected, sliding the row over 0.3 s on each press. The index stays between 0 and the last
 * child. The target is recomputed from the start position, so repeated presses land on exact
 * slots.
 */
using UnityEngine;
using System.Collections;

public class TowerSelectionSubScreen : MonoBehaviour {

	public Transform towerList;
	public AnimationCurve animationCurve;
	public Transform currentSelectedTower;

	private int towerCount;
	private Vector3 initialTowerListPosition;
	private Vector3 displacementAmount = new Vector3 (336, 0, 0);	

	public static TowerSelectionSubScreen instance;

	void Awake() {
		instance = this;
	}

	void Start(){
		initialTowerListPosition = towerList.localPosition;
	}

	public void OnLeftButtonPressed(){
		if (towerCount > 0) {
			towerCount -= 1;
			StartCoroutine (AnimateTowerList (0.3f));
			SetCurrentSelectedTower ();
		}
	}

	public void OnRightButtonPressed(){
		if (towerCount < towerList.childCount - 1) {
			towerCount += 1;
			StartCoroutine (AnimateTowerList(0.3f));
			SetCurrentSelectedTower ();
		}
	}

	public Transform GetCurrentTower(){
		return currentSelectedTower;
	}

	void SetCurrentSelectedTower(){
		currentSelectedTower = towerList.GetChild (towerCount);
	}

	IEnumerator AnimateTowerList(float animationTime){
		float i = 0f;
		float rate = 1f / animationTime;
		Vector3 initialPosition = towerList.localPosition;
		// The target is absolute: index 3 is the start plus (1008, 0, 0).
		Vector3 toPosition = initialTowerListPosition + displacementAmount * towerCount;
		while (i < 1f) {
			i += rate * Time.deltaTime;
			towerList.localPosition = Vector3.Lerp (initialPosition, toPosition, animationCurve.Evaluate (i));
			yield return 0;
		}
	}
}
