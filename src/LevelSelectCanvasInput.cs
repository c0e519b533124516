/*
 * Runs the level-select screen. Start turns the audio listener and background music on or off from
 * the saved SoundValue and builds a lock table from the last unlocked level.
 * LevelsSelectionHandler, wired to every button, reads the button's tag as a number to choose an
 * action. For an unlocked level tag it records Constants.LevelNumber and a time limit, then shows
 * only that level's objective panel along with the next button. Tag 11 returns to the main menu,
 * tag 12 hides the panels and loads the gameplay scene, and tag 13 hides the locked message;
 * Escape also returns to the main menu.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
public class LevelSelectCanvasInput : MonoBehaviour {
	
	int levelCounter;
	
	
	
	/// <summary>
	/// Holds one slot per button tag 1 to 13 at index tag - 1, where 0 means unlocked and -1 means
	/// locked.
	/// </summary>
	int[] lockedLevels;
	int currentUnlockLevel;
	public GameObject loading,btnClick;
	public AudioSource click,bgSound;
	public GameObject listner;
	public GameObject levelSelectionBgSoundObj;
	public AudioSource levelSelectionBgSound;
	public GameObject LockedMessage;
	
	public GameObject Objective1; 
	public GameObject Objective2;
	public GameObject Objective3;
	public GameObject Objective4;
	public GameObject Objective5;
	public GameObject Objective6;
	public GameObject Objective7;
	public GameObject Objective8;
	public GameObject Objective9;
	public GameObject Objective10;
	
	public GameObject next;

	// Use this for initialization
	void Start () {
		// Only the values 0 and 1 are handled; any other saved SoundValue leaves the listener and
		// music as the scene set them.
		if (PlayerPrefs.GetInt ("SoundValue") == 0) {
				listner.SetActive (false);
		} else if (PlayerPrefs.GetInt ("SoundValue") == 1) {
			listner.SetActive (true);
			levelSelectionBgSoundObj.SetActive (true);
			levelSelectionBgSound.Play();
		}
		
		

		
		// Index 0 starts at 0, so level 1 is open whatever the saved progress is.
		lockedLevels = new int[]{  0, -1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};
		// Unlocks the first currentUnlockLevel slots, so a saved value of 3 opens tags 1 to 3.
		// With no saved key, GetInt returns 0 and only level 1 stays open.
		currentUnlockLevel = PlayerPrefs.GetInt(Constants.Player_Last_Unlock);
		Debug.Log("PlayerLast Unlocked"+ PlayerPrefs.GetInt(Constants.Player_Last_Unlock));
		for(int i = 0 ; i < currentUnlockLevel ; i++){
			lockedLevels[i] =0;	
			Debug.Log("Loop"+lockedLevels[i]);
		}
		Constants.pausecontroller=false;
	}
	
	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel("NewMainMenu");
		}
	}
	

	
	
	
	public void LevelsSelectionHandler(Button levelButton){
		// Button tags must be the numbers 1 to 13. A non-numeric tag makes Convert.ToInt32 throw,
		// and a number outside that range indexes past lockedLevels.
		levelCounter=Convert.ToInt32(levelButton.tag);
		int lockState = lockedLevels[levelCounter-1];
		// A locked level button shows the locked message and plays the click. The back (11) and
		// load (12) tags are exempt because their slots normally stay -1.
		if(lockState == -1 && levelButton.tag!="12" && levelButton.tag != "11"){
			LockedMessage.SetActive(true);
			btnClick.SetActive(true);
			click.Play();
		}
		
		// Tag 13 closes the locked message that the check above opens.
		if(levelButton.tag=="13")
		{
			Debug.Log("ok");	
			LockedMessage.SetActive(false);
			btnClick.SetActive(true);
			click.Play();	
		}
		
		Debug.Log("Index Value = "+ lockState);
		// Picking an unlocked level only stores the choice and shows its objective; the gameplay
		// scene loads later from the tag 12 button.
		if(lockState==0 && levelButton.tag!="11"){
			if (PlayerPrefs.GetInt ("SoundValue") == 1) {	
				bgSound.Stop();
				btnClick.SetActive(true);
				click.Play();}
				
			Constants.LevelNumber = levelCounter ;
			
			// Each branch hides the other nine objective panels before showing the selected one,
			// which leaves exactly one of the ten visible.
			if(levelCounter == 1){
				next.SetActive(true);
				Objective2.SetActive(false);
				Objective3.SetActive(false);
				Objective4.SetActive(false);
				Objective5.SetActive(false);
				Objective6.SetActive(false);
				Objective7.SetActive(false);
				Objective8.SetActive(false);
				Objective9.SetActive(false);
				Objective10.SetActive(false);
				Objective1.SetActive(true);
			} else if(levelCounter == 2){
				next.SetActive(true);
				Objective1.SetActive(false);
				Objective3.SetActive(false);
				Objective4.SetActive(false);
				Objective5.SetActive(false);
				Objective6.SetActive(false);
				Objective7.SetActive(false);
				Objective8.SetActive(false);
				Objective9.SetActive(false);
				Objective10.SetActive(false);
				Objective2.SetActive(true);
			} else if(levelCounter == 3){
				next.SetActive(true);
				Objective1.SetActive(false);
				Objective2.SetActive(false);
				Objective4.SetActive(false);
				Objective5.SetActive(false);
				Objective6.SetActive(false);
				Objective7.SetActive(false);
				Objective8.SetActive(false);
				Objective9.SetActive(false);
				Objective10.SetActive(false);
				Objective3.SetActive(true);
			} else if(levelCounter == 4){
				next.SetActive(true);
				Objective1.SetActive(false);
				Objective2.SetActive(false);
				Objective3.SetActive(false);
				Objective5.SetActive(false);
				Objective6.SetActive(false);
				Objective7.SetActive(false);
				Objective8.SetActive(false);
				Objective9.SetActive(false);
				Objective10.SetActive(false);
				Objective4.SetActive(true);
			} else if(levelCounter == 5){
				next.SetActive(true);
				Objective1.SetActive(false);
				Objective2.SetActive(false);
				Objective3.SetActive(false);
				Objective4.SetActive(false);
				Objective6.SetActive(false);
				Objective7.SetActive(false);
				Objective8.SetActive(false);
				Objective9.SetActive(false);
				Objective10.SetActive(false);
				Objective5.SetActive(true);
			}else if(levelCounter == 6){
				next.SetActive(true);
				Objective1.SetActive(false);
				Objective2.SetActive(false);
				Objective3.SetActive(false);
				Objective4.SetActive(false);
				Objective5.SetActive(false);
				Objective7.SetActive(false);
				Objective8.SetActive(false);
				Objective9.SetActive(false);
				Objective10.SetActive(false);
				Objective6.SetActive(true);
			} else if(levelCounter == 7){
				next.SetActive(true);
				Objective1.SetActive(false);
				Objective2.SetActive(false);
				Objective3.SetActive(false);
				Objective4.SetActive(false);
				Objective5.SetActive(false);
				Objective6.SetActive(false);
				Objective8.SetActive(false);
				Objective9.SetActive(false);
				Objective10.SetActive(false);
				Objective7.SetActive(true);
			} else if(levelCounter == 8){
				next.SetActive(true);
				Objective1.SetActive(false);
				Objective2.SetActive(false);
				Objective3.SetActive(false);
				Objective4.SetActive(false);
				Objective5.SetActive(false);
				Objective6.SetActive(false);
				Objective7.SetActive(false);
				Objective9.SetActive(false);
				Objective10.SetActive(false);
				Objective8.SetActive(true);
			} else if(levelCounter == 9){
				next.SetActive(true);
				Objective1.SetActive(false);
				Objective2.SetActive(false);
				Objective3.SetActive(false);
				Objective4.SetActive(false);
				Objective5.SetActive(false);
				Objective6.SetActive(false);
				Objective7.SetActive(false);
				Objective8.SetActive(false);
				Objective10.SetActive(false);
				Objective9.SetActive(true);
			} else if(levelCounter == 10){
				next.SetActive(true);
				Objective1.SetActive(false);
				Objective2.SetActive(false);
				Objective3.SetActive(false);
				Objective4.SetActive(false);
				Objective5.SetActive(false);
				Objective6.SetActive(false);
				Objective7.SetActive(false);
				Objective8.SetActive(false);
				Objective9.SetActive(false);
				Objective10.SetActive(true);
			}
				
			
			
			
			
			Debug.Log("levelNumber"+Constants.LevelNumber);
			// The time limit drops by 2 per level, so level 3 gives 120 - 6 = 114.
			// TimeCounter.Start assigns its own value for levels 1 to 10.
			Constants.Timing = 120 - (levelCounter * 2);
			
		}
		else if(levelButton.tag=="11"){	
		if (PlayerPrefs.GetInt ("SoundValue") == 1) {	
			bgSound.Stop();
			btnClick.SetActive(true);
			click.Play();}
			Constants.heyzep = false;
			Application.LoadLevel("NewMainMenu");
		}
		else if(levelButton.tag=="12"){	
			
			
			
				btnClick.SetActive(true);
				click.Play();
			// Hides every objective panel and the next button, and shows the loading object,
			// before the gameplay scene is requested.
			Objective1.SetActive(false);
			Objective2.SetActive(false);
			Objective3.SetActive(false);
			Objective4.SetActive(false);
			Objective5.SetActive(false);
			Objective6.SetActive(false);
			Objective7.SetActive(false);
			Objective8.SetActive(false);
			Objective9.SetActive(false);
			Objective10.SetActive(false);
			next.SetActive(false);
			loading.SetActive(true);
			Application.LoadLevel("GamePlay");
		}
	}
}
