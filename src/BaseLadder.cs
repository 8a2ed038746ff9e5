/*
 * Abstract Unity component that loads a named prefab from Resources in Awake, leaving it null if
 * loading fails or yields no GameObject.
 */
using UnityEngine;
using System;

public abstract class BaseLadder : MonoBehaviour {
	
	public String setupPrefabName;
	internal GameObject setupPrefab;
	internal GameObject setupObject;
	
	public virtual void Awake() {
		if (setupPrefabName != string.Empty) {
			try {
				setupPrefab = Resources.Load(setupPrefabName) as GameObject;
			} catch (Exception) {
				setupPrefab = null;
			}
		}
	}

}
