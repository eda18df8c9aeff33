/*
 * Spawns one zombie prefab at this spot the first time the LevelHandler's car comes within
 * flyingDistance, then turns itself off.
 */
using UnityEngine;

public class FlyingZombieCreator : MonoBehaviour {

    GameObject lvlHandler;
    GameObject car;
    public GameObject zombie;
    bool isZombieCreated;
    public float flyingDistance;
	// Use this for initialization
	void Start () {
	
	}
    void OnEnable()
    {
        // Re-enabling rearms the spawner and fetches the car again.
        isZombieCreated = false;
        lvlHandler = GameObject.Find("LevelHandler");
        car=lvlHandler.GetComponent<LevelHandler>().myCar;
    }
	// Update is called once per frame
	void Update () {
        float dis= Vector3.Distance(transform.position, car.transform.position);
        if(dis<=flyingDistance && !isZombieCreated)
        {
            Instantiate(zombie, transform.position, transform.rotation);
            isZombieCreated = true;
            // Disabling stops the per-frame distance check until the next enable.
            GetComponent<FlyingZombieCreator>().enabled = false;
        }
        


	}
}
