using UnityEngine;
using UnityEngine.UI;

public class Refill_BulletsMagzine : MonoBehaviour {

	private bool isBulletMagzineEmpty;
	private Image bulletRefillImage;
	private float val;
	// Use this for initialization
	void Start () {
		
	}
	
		/// <summary>
		/// Each enable restarts the refill from empty.
		/// </summary>
		void OnEnable() {
		
			val=0;  
		bulletRefillImage = GetComponent<LevelHandler> ().bulletImage;
		isBulletMagzineEmpty = true;
		
		
	}

	// Update is called once per frame
	void Update () {

		if (isBulletMagzineEmpty) {

			// The refill adds 0.1 per second, so a full one takes 10 seconds. Disabling itself
			// lets FireButtonDown fire again.
			val=val+0.1f* Time.deltaTime; 
			//Sets the img amount
			bulletRefillImage.fillAmount = val;

			if(val>=1)
			{
				GetComponent<Refill_BulletsMagzine>().enabled=false;
			
			}

		}
	}
}
