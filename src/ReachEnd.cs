/*
 * Plays the ending when the Player object touches this one: it fades the camera and sound, moves
 * the camera forward, reveals three credit meshes at staggered times, and quits five seconds after
 * endingLength.
 */
using UnityEngine;

public class ReachEnd : MonoBehaviour {
	
	public float endingLength = 10;
	private float endingCount;
	private bool ending;
	
	// Use this for initialization
	void Start () {
	}
	
	void OnCollisionEnter (Collision c) {
		
		if(c.gameObject.name != "Player")
			return;
		
		GameObject.Find("Camera").GetComponent<FadeOut>().Fade();
		GameObject.Find ("Camera").GetComponent<CameraScript>().moveForward = true;
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().Fade();
		
		ending = true;
	}
	
	void Update () {
		
		if(!ending) 		
			return;
		
		
		endingCount += Time.deltaTime;
		// Credits are spaced an eighth of endingLength apart; with 10 that is 1.25 s, so How2
		// appears after 1.25 s and How3 after 2.5 s.
		float credit = endingLength/8f;
	
		// Each credit is only shown if an object with that name is found.
		if(endingCount > 0 && GameObject.Find("How1"))
			GameObject.Find ("How1").GetComponent<MeshRenderer>().enabled = true;
		if(endingCount > credit*1 && GameObject.Find ("How2"))
			GameObject.Find ("How2").GetComponent<MeshRenderer>().enabled = true;

		if(endingCount > credit*2 && GameObject.Find ("How3"))
			GameObject.Find ("How3").GetComponent<MeshRenderer>().enabled = true;
		
		
		// Debug.Break pauses play in the editor, where Application.Quit has no effect.
		if(endingCount > endingLength+5) {
			Application.Quit();
			UnityEngine.Debug.Break ();
		}
	}
	
}
