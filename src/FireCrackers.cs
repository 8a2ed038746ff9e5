/*
 * Plays the crackers particle effect whenever GameManager raises gameFinish, subscribing only
 * while this component is enabled.
 */
using UnityEngine;

public class FireCrackers : MonoBehaviour {

	public ParticleSystem crackers;

	void OnEnable(){
		GameManager.gameFinish += GameManager_gameFinish;
	}

	void OnDisable(){
		GameManager.gameFinish -= GameManager_gameFinish;
	}

	void GameManager_gameFinish (PlayerControl player)
	{
		crackers.Play ();
	}

}
