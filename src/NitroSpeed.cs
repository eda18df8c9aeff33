/*
 * Runs a timed speed boost. On enable it sets the car's carSpeed to 1 and turns on the camera's
 * motion blur. Each frame it drains the filler at 0.05 per second, so a full bar lasts 20 seconds.
 * When the filler empties, it drops carSpeed to 0.05, turns the blur off and hides the nitro
 * background.
 */
using UnityEngine;
using UnityEngine.UI;

public class NitroSpeed : MonoBehaviour {

	public GameObject nitroBg;
	public Image nitroFiller;
	private GameObject lvlHandler;
	private GameObject car;
	private bool isScriptEnabel;
	private MotionBlur motionBlurObj;


	// Use this for initialization
	void Start () 
	{

	}


	void OnEnable() {
		
		lvlHandler = GameObject.Find ("LevelHandler");
		car = lvlHandler.GetComponent<LevelHandler> ().myCar;
		car.GetComponent<VehicleControl>().carSpeed=1;
		isScriptEnabel = true;
		Camera.main.GetComponent<MotionBlur> ().enabled = true;
		
	}

	// Update is called once per frame
	void Update () 
	{
		if (isScriptEnabel) {


			float val = nitroFiller.fillAmount;
			val -= 0.05f * Time.deltaTime; 
	
				//Sets the img amount
				nitroFiller.fillAmount = val;
				if (val <= 0) {
					car.GetComponent<VehicleControl>().carSpeed=0.05f;
					Camera.main.GetComponent<MotionBlur> ().enabled = false;
						nitroBg.gameObject.SetActive (false);		
				}


		}
	}
}
