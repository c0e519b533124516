/*
 * Counts down Constants.Timing, which Start sets for levels 1 to 10, and writes it each frame as
 * mm:ss into the Text on this object. Once the value reaches 0.4 or less, it sets
 * Constants.isGameOver.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeCounter : MonoBehaviour {
	private float TimerForMinutes;
	private float TimerForSeconds;
	private bool isAdDisplayed;
	private Text TimerMinutesText;
	
	void Start () {
		
		// A level number outside 1 to 10 keeps whatever Timing was already stored.
		if(Constants.LevelNumber==1)
		{
			Constants.Timing = 240f;
		}
		if(Constants.LevelNumber==2)
		{
			Constants.Timing = 300;
		}
		if(Constants.LevelNumber==3)
		{
			Constants.Timing = 300;
		}if(Constants.LevelNumber==4)
		{
			Constants.Timing = 420;
		}if(Constants.LevelNumber==5)
		{
			Constants.Timing = 420;
		}
		if(Constants.LevelNumber==6)
		{
			Constants.Timing = 490;
		}if(Constants.LevelNumber==7)
		{
			Constants.Timing = 490;
		}
		if(Constants.LevelNumber==8)
		{
			Constants.Timing = 490;
		}
		if(Constants.LevelNumber==9)
		{
			Constants.Timing = 600;
		}
		if(Constants.LevelNumber==10)
		{
			Constants.Timing = 600;
		}
		TimerMinutesText =gameObject.GetComponent<Text>() ;
	
	}
	
	
	void Update () {
		// Counting stops at 0.4 or below, and from then on every frame sets the game-over flag
		// again.
		if(Constants.Timing>0.4)
		{ 
			Constants.Timing -= Time.deltaTime;
			// For example, 125.7 seconds left gives 2 minutes and 5 seconds, shown as 02:05.
			TimerForMinutes = Mathf.Floor(Constants.Timing / 60);
			TimerForSeconds = Mathf.Floor(Constants.Timing % 60);
			TimerMinutesText.text = TimerForMinutes.ToString("00") + ":" +TimerForSeconds.ToString("00");
		}
		else if(Constants.Timing < 0.5)
		{
			GameOver();
		}
	}
	
	void GameOver()
	{
		Constants.isGameOver = true;
		
	}
	
}
