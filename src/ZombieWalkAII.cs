/*
 * Walks a zombie toward the car. Once it is within 15 units, it enables one component and disables
 * another, both given by class name.
 */
using UnityEngine;

public class ZombieWalkAII : MonoBehaviour {
    public string classNameToEnabled;
    public string classNameToDisable;
    public float Speed = 1.0f;
    GameObject carObj;
    float timer;
    bool isMiniDistanceFound;
    float distanceToCar;

    public Vector3 targetPosition;
    public int timethink = 0;
	// Use this for initialization
	void Start () {
        isMiniDistanceFound = false;
        carObj = GameObject.FindGameObjectWithTag("Car");
	}
	
	// Update is called once per frame
	void Update () {
        // The distance stops updating once found, so the swap below repeats every frame after
        // that.
        if (!isMiniDistanceFound)
        {
            distanceToCar = Vector3.Distance(transform.position, carObj.transform.position);
        }
        if(distanceToCar<=15f)
        {
           isMiniDistanceFound=true;
            (GetComponent(classNameToEnabled) as MonoBehaviour).enabled = true;
            (GetComponent(classNameToDisable) as MonoBehaviour).enabled = false;
           
        }
       


     
	
        if (timethink <= 0)
        {

            // The car's position is sampled only when the countdown runs out, every 10 to 39
            // frames, so the zombie heads for where the car was.
            targetPosition = carObj.transform.position;
            timethink = Random.Range(10, 40);

        }
        else
        {
            timethink--;
        }


        // Flattened to the zombie's height so it turns and moves only horizontally.
        targetPosition.y = transform.position.y;

        // At the target point there is no direction to look in, so the zombie keeps its heading.
        if (targetPosition != transform.position)
        {
        Quaternion targetRotation = Quaternion.LookRotation((targetPosition - transform.position).normalized);

        transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 5);
        }
        // Speed is in units per second because it is scaled by frame time.
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * Speed);
	}
}
