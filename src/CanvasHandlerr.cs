using UnityEngine;

public class CanvasHandlerr : MonoBehaviour {

	// Static, so it outlives scene reloads.
	public static bool isNitroBtnClicked;
}
