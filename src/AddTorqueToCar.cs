/*
 * Shakes the car by twisting its root Rigidbody about the z axis in one-second bursts, with a
 * random direction.
 */
using UnityEngine;

public class AddTorqueToCar : MonoBehaviour {
    public Vector3 torqueValue ;
    bool isTorqueAdd;
    float timerr;
    float initialTimerr;
    public float val=1;
    // Use this for initialization
    void Start () {
        
    }
    void OnEnable()
    {
        timerr = 4;
        initialTimerr = 1f;
        isTorqueAdd = false;
       
        // From one second after enabling, SignChanger reruns every second and rewrites val,
        // including a val set by other code.
        InvokeRepeating("SignChanger", 1, 1f);
    }
	// Update is called once per frame
	void Update () {
        timerr -= Time.deltaTime;

        if(timerr<=0)
        {
            torqueValue = new Vector3(0, 0, Random.Range(30000f, 35000f));
            print(torqueValue);
            // While a burst lasts, a torque of 30000 to 35000 times val is added every frame.
            transform.root.GetComponent<Rigidbody>().AddTorque(val*torqueValue);
            initialTimerr -= Time.deltaTime;
            if(initialTimerr<=0)
            {
                initialTimerr = 1f;
                // Int Random.Range excludes its maximum, so the next burst comes 3, 4 or 5 seconds
                // later.
                timerr = Random.Range(3,6);
            }
        }
	}
    void ToggleTorque()
    {
        isTorqueAdd = !isTorqueAdd;
      
    }
    void SignChanger()
    {
        // Yields 2 or 3, so val becomes -1 or 1 with even odds.
        int coinToss = Random.Range(2, 4);
        if (coinToss == 3)
            val = -1f;
        else val = 1f;
    }
}
