/*
 * Sets up a level-select screen: it requests an interstitial ad, clears the level-complete flag,
 * and unlocks as many leading children of Level as the saved unlock count. On Android and iPhone
 * it closes analytics on quit or pause, and reopens it on resume only on Android.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelController : MonoBehaviour {

	int UnlockedLevel;
	public GameObject Level;

	// Use this for initialization
	void Start () {
		MoPubAds.requestInterstitalAd (MoPubAds._ObjectiveScene);
		Constants.levelComplete = false;
		// Defaulting to 1 leaves the first level unlocked on first run.
		if (!PlayerPrefs.HasKey (Constants.Player_Last_Unlock)) {
			PlayerPrefs.SetInt (Constants.Player_Last_Unlock, 1);
		}
		UnlockedLevel = PlayerPrefs.GetInt (Constants.Player_Last_Unlock);
		for (int i = 0; i < Level.transform.GetChildCount(); i++) {
			// Indexes are zero-based, so an unlock count of 3 unlocks children 0, 1 and 2.
			if (i < UnlockedLevel) {
				// Unlocked entries get their first child hidden and a BoxCollider added. Locked
				// entries get no collider.
				Level.transform.GetChild (i).GetChild (0).gameObject.SetActive (false);
				Level.transform.GetChild (i).gameObject.AddComponent<BoxCollider> ();
			}

		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	private void OnApplicationQuit()
	{  
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
			AGameUtils.closeAnalytics();
		}
	}
	private void OnApplicationPause(bool pauseStatus)
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (pauseStatus)
				AGameUtils.closeAnalytics();
			
			else if (Application.platform == RuntimePlatform.Android)
			{
				AGameUtils.initAnalytics();
			}
			
		}
	}
}
