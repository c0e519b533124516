/*
 * Drives a CharacterController from an on-screen JoyStick. The stick's y axis moves the object
 * forward or back at a speed scaled by how far the stick is pushed, its x axis turns the object,
 * and a separate vertical velocity handles jumping and gravity. Each Update also eases
 * Time.timeScale back toward 1 and chooses the Walk, RunLoop or Idle legacy animation, and it
 * reports through Constants.JoyStickMovement whether the stick is moving. While
 * Constants.PoliceAnimation is set, the aiming clip plays and the locomotion choice is skipped.
 * Start must run first so that the joystick and controller references exist.
 */
using UnityEngine;
[RequireComponent(typeof(CharacterController))]
public class JoyStickObjectMovementScript : MonoBehaviour {
	public float speed = 15.0F;
	bool canJump=true;
	public GameObject moveJoystickObject;
	
	Vector3 moveDirection = Vector3.zero;
	Animator animator;
	JoyStick moveJoystick;
	float finalSpeed;
	public float jumpSpeed;
	int enemyLayer;
	int obstaclelayer;
	   
	GameObject[] List_of_Animals;
	GameObject[] List_of_rabbit;
	GameObject[] List_of_goats;
	
	CharacterController character;
	
	Vector3 velocity;
	int hitCount=0;
	void Start (){
		animator = GetComponent<Animator>();		
		moveJoystick = moveJoystickObject.GetComponent<JoyStick>();				
		character = GetComponent<CharacterController>();
	}	
	DialogButton jumpButton;
	/// <summary>
	/// A UI hook that sets the same upward velocity as the Jump input; Update applies it on the
	/// next frame.
	/// </summary>
	public void JumbButton_OnClick(GameObject sender){
		moveDirection.y = jumpSpeed;
	}
	bool notify;
	bool show;
	float distance;
	RaycastHit hit;
	
	void Update (){
		// The larger absolute axis sets the speed fraction; for example, stick (0.2, -0.6) gives
		// finalSpeed 15 * 0.6 = 9.
		Vector2 distanceFromCenter = new Vector2(Mathf.Abs(moveJoystick.GetPosition().x), Mathf.Abs(moveJoystick.GetPosition().y));
		finalSpeed=speed * ( distanceFromCenter.x > distanceFromCenter.y ?  distanceFromCenter.x : distanceFromCenter.y);
		// Recovers from slow motion by adding 0.03 per frame, clamped at 1, so a timeScale of 0.4
		// is back to 1 after 20 frames.
		if(Time.timeScale < 1)
		{
			Time.timeScale += 0.03f;
			if(Time.timeScale > 1)
			{
				Time.timeScale = 1;
			}
		}
	
	
	Vector3 forward = transform.TransformDirection(Vector3.forward);
		
		// finalSpeed is never negative, so the sign of the stick's y chooses the direction; with
		// (0.2, -0.6) the controller moves backward at 9.
		if(moveJoystick.GetPosition().y < 0)
			character.SimpleMove(forward*-finalSpeed);
		else
			character.SimpleMove(forward*finalSpeed);
		
		// Turns by the stick's x value in degrees on every frame, so the turning rate depends on
		// the frame rate.
		transform.Rotate (0, moveJoystick.GetPosition().x , 0);

		if (Input.GetButtonDown("Jump")) {
			moveDirection.y = jumpSpeed;
		}
		// Gravity of 13 units per second squared pulls the vertical velocity down. It is reset to
		// 0 on landing so it does not keep building while the object stands on the ground.
		moveDirection.y -= 13 * Time.deltaTime;
		character.Move(moveDirection * Time.deltaTime);
		if(character.isGrounded && moveDirection.y < 0)
			moveDirection.y = 0;
		
	
		// While this flag is set, only the aiming clip plays and JoyStickMovement keeps its last
		// value; the movement above still runs.
		if(Constants.PoliceAnimation){

			// Stop animations
			animation.Stop("Walk");
			animation.Stop("RunLoop");
			animation.Stop("Idle");
			animation.Play ("Aming");
			return;
		}
	
		// Walk plays for a y deflection strictly between 0 and 0.3, RunLoop at 0.3 or more, and
		// Idle only when y is exactly 0.
		if((Mathf.Abs(moveJoystick.GetPosition().y))>0.0f){
			if((Mathf.Abs(moveJoystick.GetPosition().y))<0.3f){
				// Player should walk
				animation.Play ("Walk");
				Debug.Log("iswalking");
				Constants.JoyStickMovement = true;
			}
		}
		if((Mathf.Abs(moveJoystick.GetPosition().y))>=0.3f){
			animation.Play ("RunLoop");
			Debug.Log("isrunning");
			Constants.JoyStickMovement = true;
		}else if(moveJoystick.GetPosition().y==0){
			// Player should idle
			animation.Play ("Idle");
			Debug.Log("isIdle");
			Constants.JoyStickMovement = false;
		}
	}
	
	/// <summary>
	/// Casts rays from 0.45 above the pivot, first 2.5 units down and then 2.5 units forward. It
	/// returns true if either ray hits and leaves that hit in the shared field.
	/// </summary>
	public bool CheckRaycasting(){
		Vector3 pos = new Vector3(transform.position.x,transform.position.y+0.45f,transform.position.z);
		
		if(Physics.Raycast(pos,transform.TransformDirection(Vector3.down),out hit, 2.5f))
		{ 
			return true;
		} 
		else if(Physics.Raycast(pos,transform.TransformDirection(Vector3.forward),out hit, 2.5f)){
			Debug.Log("Hit Tag "+hit.transform.tag);
			return true;
		}
		
		return false;
	}

	
	
	
	public void mover(){
		}

	}
