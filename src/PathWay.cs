/*
 * Collects this object's descendant transforms as path nodes and draws magenta debug lines between
 * consecutive nodes, one unit above them, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PathWay : MonoBehaviour {
	public Transform[] nodes;

	public bool isCircular;
	
	void Start(){
		
		Transform[] ts = GetComponentsInChildren<Transform>();
		nodes = new Transform[ts.Length - 1];
		for(int i = 0; i < nodes.Length; i++){
			nodes[i] = ts[i+1];
		}
	}

	void Update(){
		
		for(int i = 0; i < nodes.Length - 1 ; i++){
			Debug.DrawLine(nodes[i].position - Vector3.down, nodes[i+1].position - Vector3.down, Color.magenta);
		}

	}
	
	
}
