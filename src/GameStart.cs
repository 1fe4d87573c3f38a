/*
 * Any collision with this object raises the player's GravityActor speed cap to 300.
 */
using UnityEngine;

public class GameStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnCollisionEnter (Collision c) {
		
		GameObject.Find ("Player").GetComponent<GravityActor>().MaxSpeed = 300;
	
	}
	
	void Update () {
		
	}
}
