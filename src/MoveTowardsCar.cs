using UnityEngine;

public class MoveTowardsCar : MonoBehaviour {
	public Transform target;
	public float speed;
	float distance;
	// Use this for initialization
	void Start () {
		
		// Distance is measured only once at start and is not refreshed while moving.
		distance = Vector3.Distance(transform.position, target.position);
	}
	
	// Update is called once per frame
	void Update () {
	float step = speed * Time.deltaTime;
	
		Debug.Log("Distance"+distance);
		transform.position = Vector3.MoveTowards(transform.position, target.position, step);
		// The walk clip is played again every frame.
		animation.Play("Move_Walk225");
	}
}
