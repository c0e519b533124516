/*
 * Runs the main menu. Start shows a top-left banner ad and requests a start interstitial through
 * MoPubAds, sets SoundValue to 1 on first launch, matches the listener and menu music to that
 * setting, and starts analytics through AGameUtils. MenuButtonHandler branches on the pressed
 * button's tag to open store pages, load level selection, quit, close the exit prompt or toggle
 * sound. The sound choice is saved in SoundValue, where the other screens read it. Escape opens
 * the exit prompt and hides the three main buttons, and the No button brings them back.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour {
	public GameObject exitLayer;
	public GameObject listner;
	
	/// <summary>
	/// Lets the exit interstitial be requested only on the first Escape press for this menu
	/// instance.
	/// </summary>
	bool exit = true;
	public AudioSource btnClick;
	public GameObject click;
	public GameObject MainMenuSoundObj;
	public AudioSource MainMenuSound;
	
	public GameObject Rateus;
	public GameObject MoreApps;
	public GameObject Play;
	
	// Use this for initialization
	void Start () {
		
		MoPubAds.createBanner (MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
		
		MoPubAds.requestInterstitalAd (MoPubAds._interstitialOnStartId);
		
		MoPubAds.hideBanner (false);
		
		
		// The first launch defaults to sound on, so the reads below always find a key.
		if(!PlayerPrefs.HasKey("SoundValue")){
		PlayerPrefs.SetInt("SoundValue", 1);
		}
		
		if(PlayerPrefs.GetInt("SoundValue")==1){
			MainMenuSoundObj.SetActive(true);
			MainMenuSound.Play();
		}else{
			MainMenuSoundObj.SetActive(false);
		}
		
		// With sound off, the music object ends up active but stopped and the listener is
		// disabled.
		if(PlayerPrefs.GetInt("SoundValue")==0){
			listner.SetActive(false);
			MainMenuSoundObj.SetActive(true);
			MainMenuSound.Stop();
		} else if(PlayerPrefs.GetInt("SoundValue") == 1) {
			listner.SetActive(true);
		}
		AGameUtils.initAnalytics();
		
	}

	
	// Update is called once per frame
	void Update () {
		// The exit prompt and the hidden buttons are set on every Escape press, not just the
		// first.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (exit) {
				MoPubAds.requestInterstitalAd (MoPubAds._OnExit);
				exit = false;
			}

			exitLayer.SetActive (true);
			
				Rateus.SetActive(false);
				MoreApps.SetActive(false);
				Play.SetActive(false);
		}
	}
	
	public void MenuButtonHandler(Button menuButton){
		if(menuButton.tag=="MoreApps"){
			if(PlayerPrefs.GetInt("SoundValue")==1){
				click.SetActive(true);				
				btnClick.Play();
				}
			Application.OpenURL("https://play.google.com/store/apps/dev?id=1234567890123456789&hl=en");
			
			Debug.Log("MoreApp Click");
		}
		if(menuButton.tag=="RateUs"){
			if(PlayerPrefs.GetInt("SoundValue")==1){
				click.SetActive(true);				
				btnClick.Play();
				}
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
			Debug.Log("RateUs Click");
		}
		if(menuButton.tag ==  "Play"){
			if(PlayerPrefs.GetInt("SoundValue")==1){
				click.SetActive(true);				
				btnClick.Play();
				}
			Application.LoadLevel("LevelSelection");
		}
		if(menuButton.tag=="Yes"){
			if(PlayerPrefs.GetInt("SoundValue")==1){
				click.SetActive(true);				
				btnClick.Play();
				}
			Application.Quit();
		}
		if(menuButton.tag=="No"){
			if(PlayerPrefs.GetInt("SoundValue")==1){
				
				click.SetActive(true);
				btnClick.Play();
			}
			exitLayer.SetActive(false);
			Rateus.SetActive(true);
			MoreApps.SetActive(true);
			Play.SetActive(true);			
		}
		
		// The Sound tag turns sound off and SoundOff turns it on. Unlike the other buttons, both
		// play the click whatever the current setting is.
		if(menuButton.tag=="Sound"){
			click.SetActive(true);				
			btnClick.Play();
			PlayerPrefs.SetInt("SoundValue",0);
			listner.SetActive(false);
			MainMenuSoundObj.SetActive(false);
		}
		if(menuButton.tag=="SoundOff"){
			click.SetActive(true);				
			btnClick.Play();
			listner.SetActive(true);
			MainMenuSoundObj.SetActive(true);
			MainMenuSound.Play();
			PlayerPrefs.SetInt("SoundValue",1);
		}
	}
	
	#region Analytics
	/// <summary>
	/// Analytics are closed on quit and on pause only on Android and iOS; resuming re-initialises
	/// them on Android only.
	/// </summary>
	private void OnApplicationQuit() 
	{
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
			AGameUtils.closeAnalytics();
		}
	}
	
	private void OnApplicationPause(bool pauseStatus) 
	{
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(pauseStatus)
				AGameUtils.closeAnalytics();
			else
			{
				if(Application.platform == RuntimePlatform.Android)
				{
					AGameUtils.initAnalytics();
				}
			}
		}
	}
	#endregion
}
