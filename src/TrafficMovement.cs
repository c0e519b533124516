/*
 * Sends a NavMeshAgent toward a randomly chosen target transform. When Source comes within 3 units
 * of the current target, a new random target is picked. The agent's speed is set from
 * Constants.LevelNumber.
 */
using UnityEngine;

public class TrafficMovement : MonoBehaviour {
	
	public GameObject Source;
	float distance;
	float newDistance;
	float distance2;
	NavMeshAgent agent;
	public Transform[] target;
	bool setDest;
	int targetIndex;
	// Use this for initialization
	void Start () {
		agent = GetComponent<NavMeshAgent>();
		targetIndex = Random.Range(0,target.Length);
	}
	
	// Update is called once per frame
	void Update () {
		// The distance is measured from Source to the target, not from this agent.
		newDistance = Vector3.Distance(target[targetIndex].position, Source.transform.position);
		if(newDistance <= 3){
			setDest = true;
			SetNewDestination();
		}
		else{
			
			agent.SetDestination(target[targetIndex].position);
			// Speeds are 10 for levels 1 and 2, 15 for levels 3 to 6, 20 for levels 7, 8 and 10,
			// and 25 for level 9; any other level keeps the agent's current speed.
			if(Constants.LevelNumber == 1){
				agent.speed = 10;
			}else if(Constants.LevelNumber == 2){
				agent.speed = 10;
			}
			if(Constants.LevelNumber == 3){
				agent.speed = 15;
			}
			else if(Constants.LevelNumber == 4){
				agent.speed = 15;
			}
			if(Constants.LevelNumber == 5){
				agent.speed = 15;
			}
			else if(Constants.LevelNumber == 6){
				agent.speed = 15;
			}
			if(Constants.LevelNumber == 7){
				agent.speed = 20;
			}
			else if(Constants.LevelNumber == 8){
				agent.speed = 20;
			}
			if(Constants.LevelNumber == 9){
				agent.speed = 25;
			}
			else if(Constants.LevelNumber == 10){
				agent.speed = 20;
			}
			
		}
	}
	void SetNewDestination(){
		// The integer Random.Range excludes its upper bound, so the index fits a non-empty array,
		// and the new pick may repeat the old one.
		targetIndex = Random.Range(0,target.Length);
	}
}
