/*
 * Static helpers: a planar offset between two points and three exponential easing curves mapping
 * 0..1 to 0..1.
 */
using UnityEngine;

public class PhysicsHelper : MonoBehaviour {
	
	
	public static Vector2 MoveToXY(Vector3 current, Vector3 target) {
		
		current.z = target.z;
		return new Vector3(target.x - current.x, target.y - current.y,0);
		
	}
	
	public static float ExponentialIn(float ratio) {
		return ratio == 0.0 ? 0 : Mathf.Pow(2,10*(ratio-1)); 
	}
	
	public static float ExponentialOut(float ratio){
		// At 0.5 this gives 1 - 2^-5 ≈ 0.97, so nearly all the change happens early.
		return ratio == 1.0 ? 1 : 1-Mathf.Pow( 2, -10 * ratio );
	}
	
	public static float ExponentialInOut(float ratio){
		if(ratio == 0.0 || ratio == 1.0)
			return ratio;
		
		// The input is remapped to -1..1; the negative half follows the ease-in curve and the rest
		// the ease-out curve, each scaled to half height.
		if( (ratio = ratio * 2 - 1) < 0)
			return 0.5f * Mathf.Pow( 2, 10 * ratio );
		return 0.5f * ( -Mathf.Pow( 2, -10 * ratio )) + 1;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
