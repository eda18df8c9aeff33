/*
 * Passes a bullet hit to Status_FlyingZombie as damage with a push of forward times HitForce, then
 * plays hit audio.
 */
using UnityEngine;


public class hitBody_FlyingZombie : AS_BulletHiter {
	
	
	public override void OnHit( RaycastHit hit,AS_Bullet bullet ) {
		
		if(GetComponent<Status_FlyingZombie>())
			GetComponent<Status_FlyingZombie>().ApplyDamage(bullet.Damage,bullet.transform.forward*bullet.HitForce,Random.Range(0,2));
		
		AddAudio(hit.point);
		base.OnHit( hit,bullet );
	
   
   
	}
	
}
