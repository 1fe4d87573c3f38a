using UnityEngine;

public class ReachStart : MonoBehaviour {

	private bool reachedMiddle;
	
	/// <summary>
	/// Starts the music loop on the first collision only; the flag is never reset.
	/// </summary>
	void OnCollisionEnter (Collision c) {
		if(reachedMiddle)
			return;
		reachedMiddle = true;
		
		
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().TriggerLoop();
	}
}
