/*
 * Ends a level when a collider tagged Target enters this trigger. It stops the music, makes the
 * TargetCar body kinematic, and then either shows the level-complete layer at once or, when a
 * PoliceAnimation object exists, first plays that animation and its sound for 8 seconds through
 * the WaitTime coroutine. Both paths hide the pause button, timer and car controls and finally set
 * Time.timeScale to 0. Finishing the highest unlocked level raises the saved unlock count by one.
 */
using UnityEngine;
using System.Collections;

public class TargetDetection : MonoBehaviour
{
	private GameObject policeAnimation;
	private GameObject policeAnimation_child;

	public GameObject levelCompleteLayer;
	public GameObject pauseButton;
	public GameObject timer;
	public GameObject CarTitleControl;

	private Rigidbody targetBody;
	private GameObject targetcar;
	public AudioSource BgSound;

	public GameObject levelCompleteObj; 
	public AudioSource levelcompleteSound;
	
	public GameObject PanimationSoundObj;
	public AudioSource PanimationSound;

	void OnTriggerEnter (Collider other)
	{
		if (other.collider.tag == "Target") {
			Constants.levelComplete = true;
			BgSound.Stop();
			targetcar = GameObject.Find ("TargetCar");
			targetBody = targetcar.rigidbody;
			targetBody.isKinematic = true;

			if (GameObject.Find ("PoliceAnimation")) {
				policeAnimation = GameObject.Find ("PoliceAnimation");
				policeAnimation_child = policeAnimation.transform.GetChild (0).gameObject;
				StartCoroutine (WaitTime (8.0f));
			} else {
				pauseButton.SetActive (false);
				timer.SetActive (false);
				CarTitleControl.SetActive (false);
				if (PlayerPrefs.GetInt ("SoundValue") == 1) {
					levelCompleteObj.SetActive(true);
					levelcompleteSound.Play();
				}
				
				levelCompleteLayer.SetActive (true);
				Time.timeScale = 0;
				Debug.Log ("TargetHit");
			}
			
			// Replaying an earlier level leaves progress unchanged. Finishing level 3 while the
			// saved value is 3 saves 4, which opens tag 4 on the level-select screen.
			if (Constants.LevelNumber == PlayerPrefs.GetInt (Constants.Player_Last_Unlock)) {
				PlayerPrefs.SetInt (Constants.Player_Last_Unlock, (PlayerPrefs.GetInt (Constants.Player_Last_Unlock) + 1));
				PlayerPrefs.Save ();
			}

		}
	}

	IEnumerator WaitTime (float waitTime)
	{
		if (policeAnimation_child != null) {
			policeAnimation_child.SetActive (true);
		}
		if(PlayerPrefs.GetInt("SoundValue")==1){
			PanimationSoundObj.SetActive(true);
			PanimationSound.Play();
		}
		pauseButton.SetActive (false);
				timer.SetActive (false);
				CarTitleControl.SetActive (false);
	Debug.Log ("Before Co");
		
		
		// WaitForSeconds runs on scaled time, so timeScale is set to 0 only after the wait;
		// setting it before would keep the wait from ever finishing.
		yield return new WaitForSeconds (waitTime);
		PanimationSoundObj.SetActive(false);
		levelCompleteLayer.SetActive (true);
		Debug.Log ("After Co");
		if (policeAnimation_child != null) {
			policeAnimation_child.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("SoundValue") == 1) {
			levelCompleteObj.SetActive(true);
			levelcompleteSound.Play();
		}
		Time.timeScale = 0;
	}

}
