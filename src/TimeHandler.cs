/*
 * Shrinks a time bar. totalTime falls by deltaTime / totalTime1 each frame, clamped at 0, and
 * becomes timeBar's x scale; below 0.01 it sets Constants.isGameOver. For example, totalTime 1 and
 * totalTime1 60 empty the bar in 60 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
public class TimeHandler : MonoBehaviour {
	
	public Text TimerMinutesText;
	
	private float Timing; 
	
	private float TimerForMinutes;
	
	private float TimerForSeconds;
	
	public GameObject timeBar;
	public float timeBarValue;
	public float totalTime;
	public float totalTime1;
	// Use this for initialization
	void Start () {
	}
		
	
	// Update is called once per frame
	void Update () {
		if(totalTime > 0){
		totalTime -= Time.deltaTime / totalTime1;		
		if(totalTime < 0) totalTime = 0;
		}
		if(totalTime< 0.01){
		Constants.isGameOver = true;
		}
		
		timeBar.transform.localScale = new Vector3(totalTime,timeBar.transform.localScale.y, timeBar.transform.localScale.z);
		
	}
}
