/*
 * Runs an opening de-pixelation: after delay seconds it eases the Pixelated component's pixel size
 * from its starting values down toward 1 over length seconds, then disables that component. Start
 * records the starting sizes that every Update interpolates from, so it must run first.
 */
using UnityEngine;

public class OpeningPunch : MonoBehaviour {

	public float length = 5, delay = 1;
	private float count=0;
	private float width;
	private float height;
	private float startWidth;
	private float startHeight;
	
	private bool running;
	
	// Use this for initialization
	void Start () {
		
		GetComponent<Pixelated>().pixelHeight = Screen.currentResolution.height;
		width = GetComponent<Pixelated>().pixelWidth;
		height = GetComponent<Pixelated>().pixelHeight;
		
		startWidth = width;
		startHeight = height;
		
		running = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(!running)
			return;
		
		count += Time.deltaTime;
		if(count > delay) {
			
			// Turning off here doesn't skip the rest of this frame, so the clamped final size is
			// still written once.
			if(count > delay+length || width <= 1.3f) {
				TurnOff();
			}
			float ratio = count-delay;
			ratio=PhysicsHelper.ExponentialOut(ratio/length);
			// Example: startWidth 9 with an eased ratio of 0.5 gives 9 - 0.5*8 = 5; a ratio of 1
			// gives exactly 1.
			width = startWidth - ratio*(startWidth-1);
			height = startHeight - ratio*(startHeight-1);
			if(width <1)
				width = 1;
			if(height < 1)
				height = 1;
			GetComponent<Pixelated>().pixelWidth = width;
			GetComponent<Pixelated>().pixelHeight = height;
		}
		
	}
	
	void TurnOff() {
		GetComponent<Pixelated>().enabled = false;
		running = false;
	}
}
