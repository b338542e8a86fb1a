/*
 * Runs a mission moment: it halves game speed, shows an effect, plays a sound and reports this
 * mission's achievement. A delayed call then restores normal speed.
 */
using UnityEngine;

public class Mision : MonoBehaviour {

	public GameObject misionFirer;
	public GameObject misionEffect;

	public AudioClip misionSound;

	public int mission_number = 1;

// Use this for initialization
	void Start () {
	}
	
	public void startMision(){
		Time.timeScale = 0.5f;
		misionEffect.SetActive(true);
		AudioSource.PlayClipAtPoint (misionSound, transform.position, Singleton<VolumeManager>.Instance.volume.soundVolume);
		check_achivments ();
		// Invoke counts scaled time, so at a timeScale of 0.5 the 1.4 second delay lasts about 2.8
		// real seconds.
		Invoke ("setNormalSpeed", 1.4f);
	}
	void setNormalSpeed(){
		Time.timeScale = 1.0f;
	}

	void check_achivments(){

		Singleton<Achivment>.Instance.doNotify ("achievement_medicine_" + mission_number);
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so the combined achievement needs all
		// six keys to be stored as 1.
		if (PlayerPrefs.GetInt ("achievement_medicine_1") == 1 && PlayerPrefs.GetInt ("achievement_medicine_2") == 1 && PlayerPrefs.GetInt ("achievement_medicine_3") == 1 &&
		    PlayerPrefs.GetInt ("achievement_medicine_4") == 1 && PlayerPrefs.GetInt ("achievement_medicine_5") == 1 && PlayerPrefs.GetInt ("achievement_medicine_6") == 1) {
			
			Singleton<Achivment>.Instance.doNotify ("achievement_medicine_all");
			
		} 
		
	}

}
