/*
 * Wanders an enemy between random points by steering its transform directly every frame.
 */
using UnityEngine;

public class WalkEnemyAI : MonoBehaviour
{
    public AudioClip[] footstepSound;
    public float Speed = 3.0f;
    public float walkRadius = 10.0f;
    public Vector3 targetPosition;
    public int timethink = 0;
    public GameObject myAnimator;
    Animator anim;
    NavMeshAgent agent;
    // Use this for initialization
    void Start()
    {
        anim = myAnimator.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (timethink <= 0)
        {

            // Int Random.Range excludes its maximum, so x runs from -20 to 49 and z from -10 to
            // 39.
            targetPosition = new Vector3(Random.Range(-20, 50), 0, Random.Range(-10, 40));
            // The countdown drops once per frame, so a target lasts 10 to 39 frames, not seconds.
            timethink = Random.Range(10, 40);

        }
        else
        {
            timethink--;
        }


        // Flattening the target to the enemy's own height keeps it turning only about the vertical
        // axis.
        targetPosition.y = transform.position.y;

        Quaternion targetRotation = Quaternion.LookRotation((targetPosition - transform.position).normalized);

        transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 5);
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * Speed);


    }

    public Vector3 GetRandomPointFromNavmesh()
    {
        // A random point within walkRadius of the enemy is snapped to the nearest NavMesh spot
        // within the same radius, using area mask 1.
        Vector3 randomDirection = Random.insideUnitSphere * walkRadius;
        randomDirection += transform.position;
        NavMeshHit hit;
        NavMesh.SamplePosition(randomDirection, out hit, walkRadius, 1);
        Vector3 finalPosition = hit.position;
        return finalPosition;
    }
}
