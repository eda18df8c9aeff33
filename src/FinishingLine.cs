/*
 * When a car enters the trigger, marks the mission complete in the LevelHandler's ScoreScript and
 * stops the car.
 */
using UnityEngine;

public class FinishingLine : MonoBehaviour {
    GameObject objFinder;
    ScoreScript scoreObj;
    void Start () {
        objFinder=GameObject.Find("LevelHandler");
        scoreObj = objFinder.GetComponent<ScoreScript>();
	}
	void Update () {
	
	}
    void OnCollisionEnter(Collision collision)
    {
        print("Finishing line Collission");
    }
    void OnTriggerEnter(Collider other)
    {
        print("Finishing line trigger");
        // The root object's tag decides, so a hit on any child collider of the car counts.
        if (other.transform.root.tag == "Car")
        {
            scoreObj.isMissionCompleted = true;
            other.transform.root.GetComponent<VehicleControl>().accel = 0;
            other.transform.root.GetComponent<VehicleControl>().enabled = false;
        }
    }
}
