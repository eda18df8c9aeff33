using UnityEngine;

/// <summary>
/// Sits on the LevelHandler object and plays the game's sounds through that object's AudioSource.
/// </summary>
public class SoundPlayerScript : MonoBehaviour {

	public AudioClip buttonClickSound;
	public AudioClip enemyDeathSound;

	public void PlayButtonClickSound() {
		GetComponent<AudioSource> ().PlayOneShot (buttonClickSound);
	}

	public void PlayEnemyDeathSound() {
		GetComponent<AudioSource> ().PlayOneShot (enemyDeathSound);
	}
}
