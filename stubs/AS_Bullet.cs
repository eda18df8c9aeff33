// Stand-in for the shooter kit: a bullet that, when it starts, hits what lies along its forward.
using UnityEngine;

public class AS_Bullet : MonoBehaviour
{
    public int Damage;
    public float HitForce;

    void Start()
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit, float.PositiveInfinity))
        {
            AS_BulletHiter hiter = hit.collider.GetComponent<AS_BulletHiter>();
            if (hiter) hiter.OnHit(hit, this);
        }
        Destroy(gameObject);
    }
}

/// <summary>Stand-in for the shooter kit's hit receiver; the hit sound is plain.</summary>
public class AS_BulletHiter : MonoBehaviour
{
    public virtual void OnHit(RaycastHit hit, AS_Bullet bullet) { }

    public void AddAudio(Vector3 point) { }
}
