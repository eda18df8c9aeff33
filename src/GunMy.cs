using UnityEngine;

/// <summary>
/// The fire button's switch on the car's gun: while enabled, the gun's lineHandler fires.
/// </summary>
public class GunMy : MonoBehaviour {

	void OnEnable() {
		GetComponent<lineHandler> ().enabled = true;
	}

	void OnDisable() {
		GetComponent<lineHandler> ().enabled = false;
	}
}
