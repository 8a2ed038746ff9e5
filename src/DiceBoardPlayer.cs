/*
 * Shows one outfit by enabling the clothesRef entry at the data manager's currentCloth index,
 * which must be in range.
 */
using UnityEngine;
using System.Collections.Generic;
public class DiceBoardPlayer : MonoBehaviour {

	public List<GameObject> clothesRef;
	void Start () {
	
	}
	

	void Update () {
	
	}

	public void SetupCloth(){
		clothesRef [Singleton<DataManagaer>.Instance.currentCloth].SetActive (true);
	}
}
