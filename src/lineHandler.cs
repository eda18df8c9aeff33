using UnityEngine;

/// <summary>
/// While enabled, fires the bullet prefab along the gun's forward, one every fireRate seconds.
/// </summary>
public class lineHandler : MonoBehaviour {

	public GameObject bullet;
	public float fireRate = 0.1f;
	float timer;

	void Update () {
		timer -= Time.deltaTime;
		if (timer <= 0) {
			Instantiate (bullet, transform.position, transform.rotation);
			timer = fireRate;
		}
	}
}
