/*
 * The first collision with this object starts the music loop through SoundManager; later ones are
 * ignored.
 */
using UnityEngine;

public class ReachStart : MonoBehaviour {

	private bool reachedStart;
	
	void OnCollisionEnter (Collision c) {
		if(reachedStart)
			return;
		reachedStart = true;
		
		
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().TriggerLoop();
	}
}
