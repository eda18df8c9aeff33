/*
 * Ends a level once another script sets isMissionCompleted or isMissionFailed. GameStatusChecker
 * polls every 0.5 seconds, starting after one second. It shows the background and the score, then
 * cancels itself so the ending runs once. The result panel opens 0.3 seconds later, and an
 * interstitial ad 0.2 seconds after that. Panel references are copied in Start from the
 * LevelHandler object, and the score and cleared-level progress are kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreScript : MonoBehaviour {



	public bool isMissionFailed;
	public bool isMissionCompleted;

	private  GameObject objFinder;
	private  GameObject backgroundImage;
	private  GameObject HudPanell;              
	private GameObject MissionCompletePanel;    
	private GameObject FailedPanel;
	private  GameObject scorePanell;
	public Text totalZombiesKilledLabel;
	public Text bonusesLabel;
	public Text totalPointsLabel;
	private int loadedSceneNumber;
	private int currentLevelNumber;
    private int totalPoints;
    public int noOfZombiesKilled;
    public GameObject nextButton;


    private SoundPlayerScript soundObj;



    // Use this for initialization
    void Start () {
	
		//Intializing
		isMissionFailed = false;
		isMissionCompleted = false;

		//Get current level Number
		loadedSceneNumber = Application.loadedLevel;

		// Invoke and InvokeRepeating call methods by name, so renaming GameStatusChecker,
		// MissionCompletedMethod, FailedMthod or ShowIntersertialAdds breaks these calls.
		InvokeRepeating("GameStatusChecker",1,0.5f);

		//Intialize
		objFinder = GameObject.Find("LevelHandler");
		backgroundImage = objFinder.GetComponent<LevelHandler> ().backGround;
		HudPanell = objFinder.GetComponent<LevelHandler> ().HudPanel;             
		MissionCompletePanel= objFinder.GetComponent<LevelHandler> ().MissionCompletePanel;   
		FailedPanel = objFinder.GetComponent<LevelHandler> ().FailedPanel;
		scorePanell = objFinder.GetComponent<LevelHandler> ().ScorePanel;

	}
	
	// Update is called once per frame
	void Update () {
		}


	void GameStatusChecker(){
		
		// Completion is checked first, so if both flags are set, the level counts as completed.
		if (isMissionCompleted) {
			
			//Show Background
			backgroundImage.SetActive(true);
			HudPanell.SetActive(false);
			ShowScore ();
            //Unlock Next level
            UnlockNextLevel();
            Invoke ("MissionCompletedMethod",0.3f);
			CancelInvoke("GameStatusChecker");
		} 
		else if ((isMissionFailed))
		{
			backgroundImage.SetActive(true);
			HudPanell.SetActive(false);
			ShowScore ();
			Invoke ("FailedMthod",0.3f);
			CancelInvoke("GameStatusChecker");
		}
		
	}

	void ShowScore ()
	{

		scorePanell.SetActive (true);

            // Each kill is worth 100 points, added to the stored total on both success and
            // failure. For example, a stored total of 500 with 7 kills shows a 700 bonus and saves
            // 1200.
            int  iScore = PlayerPrefs.GetInt("MyTotalScore", 0);         

			totalZombiesKilledLabel.text=noOfZombiesKilled.ToString();
		
			bonusesLabel.text= (noOfZombiesKilled*100f).ToString();
            totalPoints = iScore + noOfZombiesKilled * 100;
            totalPointsLabel.text = totalPoints.ToString();

            PlayerPrefs.SetInt("MyTotalScore", totalPoints);



	}
	void MissionCompletedMethod() {

		MissionCompletePanel.SetActive (true);

        // currentLevelNumber is set by UnlockNextLevel, which runs 0.3 seconds before this method.
        // From level 12 on, the Next button is hidden.
        if (currentLevelNumber >= 12)
        {
            nextButton.SetActive(false);
        }

      

        Invoke("ShowIntersertialAdds",0.2f);
	}

    void FailedMthod()
    {
        FailedPanel.SetActive(true);

        Invoke("ShowIntersertialAdds", 0.2f);
    }

    void UnlockNextLevel()
    {

        
        currentLevelNumber = PlayerPrefs.GetInt("SelectedLevel", 1);

        int noOfLevelsCleared = PlayerPrefs.GetInt("NoOfLevelsCleared", 0);
        print ("No of Cleared Leves" + noOfLevelsCleared);
        print ("Current level is" + currentLevelNumber);
        // The cleared count only grows. A stored 3 with current level 5 saves 5, while a stored 6
        // with current level 5 stays at 6.
        if (noOfLevelsCleared <= currentLevelNumber)
        {
            PlayerPrefs.SetInt("NoOfLevelsCleared", currentLevelNumber);
        }


    }

    void ShowIntersertialAdds()
    {
        print ("Ads is showing");
        AdmobVNTIS_Interstitial obj = new AdmobVNTIS_Interstitial();
                obj.showInterstitial();
    }

    
}
