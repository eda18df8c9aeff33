/*
 * Flies a zombie at the car and latches it onto the nearest climb point. Each physics step it
 * turns toward its target and casts a 20-unit ray at it. The first hit calls CheckDistance, which
 * moves the target from the car to the nearest climbPoint and takes a torque sign from that
 * point's name. A Zombie-tagged instance then glides toward the ray hit. Within one unit it
 * parents itself to the car, enables AddTorqueToCar with that sign and disables itself.
 */
using UnityEngine;

public class FlyingZombie : MonoBehaviour
{

    Animator anim;
    GameObject[] climbPoints;
    GameObject playerTarget;
    float miniMumDistance;
    GameObject targetPosition;
    bool isReached;
    float forceVal;
    float speedd=0.07f;
    // Use this for initialization
    void Start()
    {
        isReached = false;
        anim = GetComponent<Animator>();
        playerTarget = GameObject.FindGameObjectWithTag("Car");
        climbPoints = GameObject.FindGameObjectsWithTag("climbPoint");
        // The starting distance to the car is the bound a climb point must beat to be picked.
        miniMumDistance = Vector3.Distance(playerTarget.transform.position, transform.position);
        targetPosition = playerTarget;
    }
    void FixedUpdate()
    {
	    Vector3 rayCastDirection = playerTarget.transform.position - transform.position;
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(playerTarget.transform.position - transform.position), Time.deltaTime * 0.2f);

        RaycastHit hit;
        if (Physics.Raycast(transform.position, rayCastDirection, out hit, 20f))
        {
            if(!isReached)
            CheckDistance();
            transform.LookAt(hit.point);
            if (transform.tag == "Zombie")
            {
                anim.SetBool("isReached", true);
                if(!isReached)
                {
                    CheckDistance();
                    // Each step covers the speedd fraction of the remaining gap, 7% at first.
                    transform.position= Vector3.Lerp(transform.position, hit.point, speedd);
                }
                float dis = Vector3.Distance(transform.position,hit.point);
                if (dis <1)
                {
                    transform.position = hit.point;
                    transform.parent = GameObject.FindGameObjectWithTag("Car").transform;
                    GetComponent<AddTorqueToCar>().enabled = true;
                     
                        GetComponent<AddTorqueToCar>().val= forceVal;
                     
                                
                    GetComponent<FlyingZombie>().enabled = false;
                    isReached = true;
                }
                // Within six units speedd grows by 0.01 each step, so the final approach speeds
                // up.
                if (dis <= 6)
                {
                    speedd = speedd + 0.01f;
                }
            }
        }
        else if (transform.tag == "Untagged")
        {
            // With no ray hit, an Untagged instance jumps straight to its current target.
            transform.position = playerTarget.transform.position;
        }
    }
    void CheckDistance()
    {
        foreach (GameObject g in climbPoints)
        {
            float disVal = Vector3.Distance(g.transform.position, transform.position);
             // Each point under the running minimum lowers it and is retagged Untagged, so after
             // the loop the target is the nearest point.
             if (disVal <= miniMumDistance)
             {
                 // Point names must parse as integers; names above 4 give a torque sign of 1, all
                 // others -1.
                 int valObj = int.Parse(g.transform.name);
                 if (valObj > 4)
                 {
                     forceVal = 1;
                 }
                 else
                 {
                     forceVal = -1;
                 }
                 miniMumDistance = disVal;
                    targetPosition = g;
                    g.tag = "Untagged";
                    playerTarget = targetPosition;
             }
             
        }
    }
}
