/*
 * Emits bursts of ring prefabs from this position. After delay seconds, and while TransmitSignal
 * stays true, it flashes the foreground plane every RadioTime seconds and spawns
 * NumberOfRingsAtATime rings, TimeBetweenRings apart. Start flashes the plane once and arms the
 * first burst, which begins when the delay has passed.
 */
using UnityEngine;

public class RingManager : MonoBehaviour {
	
	public Transform prefab;
	public bool TransmitSignal = true;
	public float RadioTime = 10;
	public int NumberOfRingsAtATime = 3;
	public float TimeBetweenRings = 0.3f;
	private float radioCount;
	private float betweenRingsCount;
	private float ringsMade;
	
	public float delay;
	private float count;

	private bool CreatingRings;
	
	
	void Start () {
		
		CreatingRings = true;
		GameObject.Find("Foreground").GetComponent<FPlane>().Flash(0);
	}
	
	private float GetFlashDelay() {
		
		float dist = (GameObject.Find("Player").transform.position - transform.position).magnitude;
	
		return dist/1.005f;
	}
	
	void Update () {
	
		count += Time.deltaTime;
		if(count < delay)
			return;
		
		// The delay counter still advances while transmission is off.
		if(!TransmitSignal)
			return;
		
		radioCount += Time.deltaTime;
		// Re-arms a burst each period; the flash and the first ring are separated by at least
		// TimeBetweenRings.
		if(radioCount > RadioTime) {
			GameObject.Find("Foreground").GetComponent<FPlane>().Flash(0);
			radioCount=0;
			CreatingRings = true;
		}
		
		if(CreatingRings)
			UpdateRings();
		
	}
	
	void UpdateRings() {
		
		
		betweenRingsCount+=Time.deltaTime;
		// With 3 rings at 0.3 s spacing, rings spawn just after 0.3, 0.6 and 0.9 s into the burst
		// because the comparison is strict.
		if(betweenRingsCount > TimeBetweenRings) {
			
			ringsMade++;
			
			Instantiate(prefab,transform.position,Quaternion.identity);	
			betweenRingsCount = 0;
			
			if(ringsMade >=NumberOfRingsAtATime) {
				ringsMade=0;
				CreatingRings = false;
			}
		}
		
	}
}
