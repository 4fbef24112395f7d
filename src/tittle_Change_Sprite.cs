/*
 * A component whose enable, start and per-frame hooks all do nothing.
 */
using UnityEngine;

public class tittle_Change_Sprite : MonoBehaviour {

	void OnEnable () {
		
	}
	
	void Start () {

	}
	void Update () {
		
	}
}
