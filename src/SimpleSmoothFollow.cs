using UnityEngine;

public class SimpleSmoothFollow : MonoBehaviour {
	
	public Transform target;
	public float distance = 6.0f;
	public float height = 1.5f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	[AddComponentMenu("Camera-Control/Smooth Follow")]
	void Start() {
	
	}
	
	// LateUpdate is called after Update each frame
	void LateUpdate() {
		
		if(target != null){
			
		// Calculate the current rotation angles

		var wantedRotationAngle = target.eulerAngles.y;
		var wantedHeight = target.position.y + height;

	
		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;

		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// The camera is placed distance units behind the target along the damped heading, not the
		// target's exact heading.
		transform.position -= currentRotation * Vector3.forward * distance;
	
		// Set the height of the camera
		transform.position =  new Vector3(transform.position.x,currentHeight,transform.position.z);
		
		// Always look at the target
		transform.LookAt (target);
		
	}
}
}
