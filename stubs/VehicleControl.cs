// Stand-in for the car controller kit: while enabled it drives its car forward each fixed step.
using UnityEngine;

public class VehicleControl : MonoBehaviour
{
    public float accel;
    public float carSpeed;
    public float topSpeed = 100;

    void FixedUpdate()
    {
        transform.position = transform.position + transform.forward * (accel * carSpeed * topSpeed * Time.deltaTime);
    }
}
