/*
 * Leaves a trail behind the player: every TimeLength seconds it spawns a prefab at the player's
 * position, keeps up to TrailLength copies in oldest-first order, and rescales them each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class Trail : MonoBehaviour {

	private float timeCount = 0;
	
	private LinkedList<Transform> trails;
	public Transform prefab;
	public int TrailLength = 21;
	
	public float TimeLength = 1.0f/60f;
	
	private float playerSize = 1.5f;
	public float MinSize = 0.1f;
	public float MaxSize = .85f;
	
	void Start(){
		trails = new LinkedList<Transform>();
		// The player's scale is read once here, so later player resizing doesn't change the trail
		// sizes.
		playerSize = GameObject.Find ("Player").GetComponent<Player>().transform.localScale.x;
	}
	
	void Update () {
		UpdatePositions();
		UpdateSizes();
	}
	
	void UpdatePositions() {
		timeCount += Time.deltaTime;
		if(timeCount >= TimeLength) {
			// Subtracting rather than zeroing keeps the leftover time, though at most one copy is
			// added per frame.
			timeCount -= TimeLength;
			AddTrail ();
		}
	}
	
	void UpdateSizes(){
		int i=0;
		foreach(Transform t in trails) {
			// Index 0 is the oldest copy; with the defaults it gets 1.5*0.85 ≈ 1.28, and index 20
			// gets 1.5*(0.1 + 0.04*0.75) ≈ 0.2.
			float mySize = playerSize*(MinSize+(1-((0.048f*i)))*(MaxSize-MinSize));
			
			t.localScale = new Vector3(mySize,mySize,0);
			i++;
		}
	}
	
	void AddTrail() {
		Vector3 t = GameObject.Find ("Player").GetComponent<Player>().transform.position;
		Transform inst = (Transform) Instantiate(prefab,t,Quaternion.identity);
		inst.localScale = new Vector3(playerSize,playerSize,0);
		trails.AddLast(inst);
		
		
		// Removing the oldest copy keeps the list at TrailLength, so with 21 copies the factor 1 -
		// 0.048*i stays positive.
		if(trails.Count > TrailLength) {	
			LinkedListNode<Transform> n = trails.First;
			trails.RemoveFirst();
			Destroy (n.Value.gameObject);	        
		}
	}
}
