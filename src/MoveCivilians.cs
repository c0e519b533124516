using UnityEngine;

public class MoveCivilians : MonoBehaviour {
	public Transform target;
	public float speed;
	
	// Update is called once per frame
	void Update () {
		// Moving step units per frame keeps the speed in units per second, and MoveTowards never
		// overshoots the target.
		float step = speed * Time.deltaTime;
		transform.position = Vector3.MoveTowards(transform.position, target.position, step);
	}
}
