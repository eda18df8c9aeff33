/*
 * Tracks a flying zombie's health and handles its two kinds of death. Each death adds one to the
 * ScoreScript kill count and retags rootObject as Untagged. It also halts the NavMeshAgent when
 * type is Attach and destroys rootObject after a delay.
 */
using UnityEngine;


public class Status_FlyingZombie : MonoBehaviour {

	 public GameObject[] deadbody;
	
	public int hp=100;
	
	public AudioClip[] hitsound;
	public enum Navmeshh
	{
		Attach,
		Detach,
		
	}
	public Navmeshh type;
	
	NavMeshAgent agent;
	
	Vector3 velositydamage;
	
	GameObject levelHandlerObj;
	SoundPlayerScript soundObj;
	
	public GameObject blood;

    public Transform rootObject;
    ScoreScript scoreObj;
	Animator anim;
	void Start () {
		levelHandlerObj = GameObject.Find("LevelHandler");
		scoreObj = levelHandlerObj.GetComponent<ScoreScript>();
		soundObj = levelHandlerObj.GetComponent<SoundPlayerScript>();
        anim = rootObject.GetComponent<Animator>();
		// Only Attach fetches an agent, and the death code uses agent only in that case.
		if(type==Navmeshh.Attach)
		agent= rootObject.GetComponent<NavMeshAgent>();
	
	}
	

	public void ApplyDamage(int damage,Vector3 velosity,int deadIndex)
	{


		// Blood spawns on every body hit, even after death, since it comes before the health
		// check.
		Instantiate(blood,transform.position,transform.rotation);
		
		// Returning once hp is spent makes Dead run at most once; with 100 hp, hits of 40 leave
		// 60, 20, then -20, dying on the third.
		if(hp<=0)return;
		
		
		hp-=damage;

		velositydamage = velosity;

		

		if(hp>0)
		{
		}
		if(hp<=0)
		{
			Dead(deadIndex);
		}
	}

	public void ApplyDamageWithHeadShot(int damage,Vector3 velosity,int deadIndex)
	{
		if(hp<=0)return;
		

		hp-=damage;
		velositydamage = velosity;
		
	  if(hp<=0)
		{
			DeadWithHeadShot(deadIndex);
		}
	}
	
	
	

	public void Dead(int index)
	{
       anim.SetTrigger("death1");
	
	scoreObj.noOfZombiesKilled += 1;
        rootObject.tag = "Untagged";
	
	

		if(type==Navmeshh.Attach)
		{
			agent.speed = 0;
			agent.Stop(true);
		}
		else if(type==Navmeshh.Detach)
		{
			
		}
        Destroy(rootObject.gameObject,0.5f);
       
    }


	

	/// <summary>
	/// A head shot plays the death sound instead of the death1 animation, and the body stays 4
	/// seconds rather than 0.5.
	/// </summary>
	public void DeadWithHeadShot(int index)
	{

        print("Head");
		soundObj.PlayEnemyDeathSound();
		scoreObj.noOfZombiesKilled += 1;
		rootObject.tag = "Untagged";
		
	

		if(type==Navmeshh.Attach)
		{
			agent.speed = 0;
			agent.Stop(true);
		}
		else if(type==Navmeshh.Detach)
		{
			
		}

        Destroy(rootObject.gameObject, 4);
        
   

	}

	public void MedicalKitGenerator()
	{
		
	}
	
}
