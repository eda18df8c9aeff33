/*
 * Tracks car health from 1 down to 0 on a fill bar. It ends the run, by setting
 * ScoreScript.isMissionFailed and stopping VehicleControl, when health reaches zero or when the
 * car's z rotation enters 70 to 72 degrees. The isGameOver flag makes the end happen only once.
 */
using UnityEngine;
using UnityEngine.UI;



public class PlayerHealth : MonoBehaviour {

	private  GameObject levelhandlerObj;
	public Image  healthBar;
	public float healthValue;
	private bool isGameOver;
	private ScoreScript scoreObj;
    private SoundPlayerScript soundObj;
    private bool isVibrationOn;
	public bool isMediKitGet;


	// Use this for initialization
	void Start ()
	{
		//Intializing
		isMediKitGet = false;
		isGameOver=false;
		healthValue=1;
		levelhandlerObj=GameObject.Find("LevelHandler");
		scoreObj = levelhandlerObj.GetComponent<ScoreScript>();
        soundObj = levelhandlerObj.GetComponent<SoundPlayerScript>();

        string vBratinStatus = PlayerPrefs.GetString("VibrationStatus", "True");

        if (vBratinStatus == "True" )
        {
            isVibrationOn = true;
        }
        else
        {
            isVibrationOn = false;
        }


    }
	
	// Update is called once per frame
	void Update ()
	{
		if (isMediKitGet) {
		
			if(healthValue<1)
			{
				// Medikit healing adds 0.01 per frame, not per second, so refilling from 0.5 to 1
				// takes 50 frames.
				healthValue=healthValue+0.01f;
				healthBar.fillAmount=healthValue;
			}
			else
			{
				isMediKitGet = false;
				
			}
		}

	
		//Check for Game Over
		float carRotation = transform.rotation.eulerAngles.z;
		// This is a narrow window on the z Euler angle, which Unity reports in the range 0 to 360.
		if (carRotation >=70f&& carRotation<72f&&!isGameOver) {
			scoreObj.isMissionFailed=true;
			GetComponent<VehicleControl>().accel=0;
			GetComponent<VehicleControl>().enabled=false;
			isGameOver=true;	
		}


	}

	public void DecreasePlayerHealth(float v)
	{
	
		healthValue = healthValue - v;
		print ("current health" + healthValue);
		// Once health is at or below zero, the bar keeps its last positive fill.
		if (healthValue > 0) {

				healthBar.fillAmount=healthValue;

			}
		else if(healthValue<=0 && !isGameOver)
		{
			scoreObj.isMissionFailed=true;
			GetComponent<VehicleControl>().accel=0;
			GetComponent<VehicleControl>().enabled=false;
			isGameOver=true;
		}
	}
}
