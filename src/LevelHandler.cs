/*
 * Runs one level's UI and controls. It reads the selected level and the saved gun unlock from
 * PlayerPrefs to decide which buttons and the car gun start visible, and applies the saved
 * volumes. It switches the pause, HUD and reward panels using Time.timeScale. While the gun's
 * lineHandler is enabled, the bullet bar drains; when it runs out, Refill_BulletsMagzine is
 * enabled, and that blocks firing until the bar has refilled. Other scripts find this object by
 * the name "LevelHandler" to reach its public panels.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements; // Unity Ads namespace.

public class LevelHandler : MonoBehaviour {


	public GameObject myCar;
	public GameObject carGun;
	public GameObject backGround;
	public GameObject HudPanel;      
	public GameObject PausePanel;    
	public GameObject MissionCompletePanel;
	public GameObject FailedPanel;
	public GameObject ScorePanel;
	public GameObject MachineGunPanel;
	public GameObject nitroPanel;
	public Text objectiveLabel;
	public string[] allMissionStatments;
	public GameObject nitrofiller;
	public GameObject btnNitro;
	public GameObject btnFire;
	public Image bulletImage;


	private bool isFireButtonPressed;
	private bool isReloadingNow;
    private SoundPlayerScript soundObj;

    public GameObject myAudioSource;


    void Awake() {

		// Level 1 always starts with the nitro button, the gun and the fire button shown, whatever
		// the saved gun unlock says.
		int selectLevelNumber = PlayerPrefs.GetInt ("SelectedLevel", 1);


		if (selectLevelNumber == 1) {

			btnNitro.SetActive(true);
			carGun.SetActive(true);
			btnFire.SetActive (true);
		}
	}
    // Use this for initialization
    void Start() 
	{

        soundObj = GetComponent<SoundPlayerScript>();

        isFireButtonPressed = false;

		// AdCallbackhandler saves the string "True" here after a gun ad finishes; any other value
		// leaves the gun hidden.
		string  isGunUnlcoked = PlayerPrefs.GetString ("isGunUnlocked", "False");


		if (isGunUnlcoked == "True") {
			carGun.SetActive(true);
			btnFire.SetActive (true);
		}

		//Get Val and update Sound and Music
		float mySliderValue = PlayerPrefs.GetFloat("SoundValue",1f);
		float mySliderValue1 = PlayerPrefs.GetFloat("MusicValue",1f);
		// Sound sets the global listener volume, which scales every source, while music sets only
		// this one AudioSource.
		AudioListener.volume = mySliderValue;
		myAudioSource.GetComponent<AudioSource>().volume = mySliderValue1;
		// The flag is static, so it survives scene reloads: after Replay the nitro button stays
		// shown until Next clears it.
		if (CanvasHandlerr.isNitroBtnClicked) {
			btnNitro.SetActive (true);
		}

	}

	// Update is called once per frame
	void Update () 
	{

		if (carGun.GetComponent<lineHandler> ().enabled == true) {
			// The bar drains 0.3 per second, so a full bar lasts about 3.3 seconds of firing.
			// Refill_BulletsMagzine then fills it from 0 at 0.1 per second, which takes about 10
			// seconds.
			float val = bulletImage.fillAmount;
			val -=  0.3f  * Time.deltaTime; 
			//Sets the img amount
			bulletImage.fillAmount = val;

			if(val<=0)
			{
				GetComponent<Refill_BulletsMagzine>().enabled=true;
				bulletImage.fillAmount = val;

			}


		}

		if (Input.GetKeyDown (KeyCode.Escape)) {
			PausePanel.SetActive (true);
			HudPanel.SetActive (false);
			Time.timeScale = 0;
	
		}
	}

	public void Pause() 
	{
        soundObj.PlayButtonClickSound();

        backGround.SetActive (true);
		HudPanel.SetActive (false);
		PausePanel.SetActive (true);
		// Invoke runs on scaled time, so the game keeps moving for one second before
		// NowTimeScaleChange freezes it. Resume cancels this pending call so that a quick resume
		// is not frozen afterwards.
		Invoke("NowTimeScaleChange",1);
	}

	public void Resume() 
	{
        soundObj.PlayButtonClickSound();
		Time.timeScale = 1;
		PausePanel.SetActive (false);
		HudPanel.SetActive (true);           
		backGround.SetActive(false);
		print ("Resume");
		CancelInvoke("NowTimeScaleChange");
	}

	public void Home() 
	{
		// Time scale and listener volume are global and carry into the next scene, so both are
		// reset before loading.
		Time.timeScale = 1;
		AudioListener.volume=1;
		Application.LoadLevel (1);
	}

	public void Replay() 
	{
        soundObj.PlayButtonClickSound();
		Time.timeScale=1;
		AudioListener.volume=1;
		Application.LoadLevel(Application.loadedLevel);
	}

	public void Next() 
	{

        soundObj.PlayButtonClickSound();

		// Next raises the level number in PlayerPrefs and reloads the same scene, so Awake and
		// Start read the new value; for example, level 3 becomes 4. Clearing the static nitro flag
		// hides the nitro button on the next level.
		CanvasHandlerr.isNitroBtnClicked = false;
		int levelNumber = PlayerPrefs.GetInt ("SelectedLevel",1);
		levelNumber = levelNumber + 1;
		print ("Curren Level" + levelNumber);
		PlayerPrefs.SetInt ("SelectedLevel", levelNumber);

		Application.LoadLevel (Application.loadedLevel);
	}



	public void More()
	{
        soundObj.PlayButtonClickSound();
        if (Application.platform == RuntimePlatform.Android) {
			
			Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
		}
		else if(Application.platform==RuntimePlatform.IPhonePlayer){

			Application.OpenURL("https://itunes.apple.com/us/developer/example-developer/id000000000");
		}
	}


	void NowTimeScaleChange()
	{
		Time.timeScale = 0;
	}

	public void GunAvailable() {
		
		carGun.SetActive(true);
		btnFire.SetActive (true);
			
	}

	public void nitro(GameObject g){
        soundObj.PlayButtonClickSound();

        nitrofiller.SetActive (true);
		CanvasHandlerr.isNitroBtnClicked = true;
		g.SetActive (false);
	}


	public void FireButtonDown()
	{

		// Firing is refused while the magazine refill is running; the refill component disables
		// itself once the bar reaches 1.
		if (GetComponent<Refill_BulletsMagzine> ().enabled == false) {
			print ("Down");
			isFireButtonPressed = true;
			carGun.GetComponent<GunMy> ().enabled = true;
		} 
	
	}

	public void FireButtonUp()
	{
		isFireButtonPressed = false;
		carGun.GetComponent<GunMy>().enabled=false;

	}


	public void WatchVideo() {
        // The game's time is restarted before the ad. Whichever panel is active decides whether
        // the reward is nitro or the gun.
        Time.timeScale=1;

        //Play Btn Clikc Sound
        soundObj.PlayButtonClickSound();

        //Check if Nitro Panel is showing
        if (nitroPanel.activeInHierarchy) {
			ShowAdForNitro("rewardedVideoZone");
			nitroPanel.SetActive (false);
		}
		else
		{
				ShowAd("rewardedVideoZone");
				MachineGunPanel.SetActive (false);
		}
	}


	public void Cross(){
        Time.timeScale = 1;

        //Play Btn Clikc Sound
        soundObj.PlayButtonClickSound();

        if (nitroPanel.activeInHierarchy) {
			nitroPanel.SetActive (false);
		} else {
			MachineGunPanel.SetActive (false);
		}
	}

	/// <summary>
	/// If no ad is ready for the zone, nothing is shown and AdCallbackhandler never runs, so the
	/// gun stays locked.
	/// </summary>
	public void ShowAd (string zone = "rewardedVideoZone")
	{
		// Check if the 'zone' parameter is an empty string.
		// If so, set the variable to null to show the default interstitial ad.
		if(string.Equals(zone, string.Empty))
			zone = null;

		// Create the show options object.
		var showOptions = new ShowOptions();
		showOptions.resultCallback = AdCallbackhandler;

		// Show the ad with the show options immediately if ready.
		if(Advertisement.isReady(zone))
			Advertisement.Show(zone, showOptions);

	}


	/// <summary>
	/// Only a finished ad unlocks the gun, and the unlock is saved so Start enables it in later
	/// loads. A skipped or failed ad only writes text to the object named "msg", which is looked up
	/// by name each time.
	/// </summary>
	void AdCallbackhandler (ShowResult result) {
		switch(result)
		{
		case ShowResult.Finished:
			
			GunAvailable();
			PlayerPrefs.SetString("isGunUnlocked","True");
			break;
		case ShowResult.Skipped:
			
			GameObject.Find("msg").GetComponent<Text>().text="Ad skipped. Son, I am dissapointed in you";

			break;
		case ShowResult.Failed:
			
			GameObject.Find("msg").GetComponent<Text>().text="I swear this has never happened to me before";
			break;

		}
	}

	IEnumerator WaitForAd()
	{
		
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0f;
		
		yield return null;
		
		while (Advertisement.isShowing)
			yield return null;
		
		
		Time.timeScale = currentTimeScale;
	}
	/// <summary>
	/// This works the same way as ShowAd, but the callback only reveals the nitro button, and that
	/// reward is not saved.
	/// </summary>
	public void ShowAdForNitro (string zone = "rewardedVideoZone")
	{
		// Check if the 'zone' parameter is an empty string.
		// If so, set the variable to null to show the default interstitial ad.
		if(string.Equals(zone, string.Empty))
			zone = null;
		
		// Create the show options object.
		var showOptions = new ShowOptions();
		showOptions.resultCallback = AdCallbackhandlerForNitro;
		
		// Show the ad with the show options immediately if ready.
		if(Advertisement.isReady(zone))
			Advertisement.Show(zone, showOptions);
		
	}
	
	void AdCallbackhandlerForNitro (ShowResult result) {
		switch(result)
		{
		case ShowResult.Finished:
			btnNitro.SetActive(true);

			break;
		case ShowResult.Skipped:
			
			GameObject.Find("msg").GetComponent<Text>().text="Ad skipped. Son, I am dissapointed in you";
			
			break;
		case ShowResult.Failed:
			
			GameObject.Find("msg").GetComponent<Text>().text="I swear this has never happened to me before";
			break;
			
		}

	}

}
