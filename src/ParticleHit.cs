using UnityEngine;

public class ParticleHit : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnParticleCollision(GameObject other)
	{
		Rigidbody body = other.GetComponent <Rigidbody>();
		
		// Hits on objects without a Rigidbody are ignored.
		if(body)
		{
			Debug.Log("Particlehit");
		}
	}
}
