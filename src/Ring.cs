/*
 * Grows a ring each physics step by multiplying its scale by Speed, keeps its y scale at zero, and
 * destroys it once the x scale passes 150.
 */
using UnityEngine;

public class Ring : MonoBehaviour {
	
	public float Speed;
	
	void Start () {
		transform.rotation = new Quaternion(0,90,-90,1);
	}
	
	void FixedUpdate () {
		
		transform.localScale *= Speed;
		transform.localScale = new Vector3(transform.localScale.x,0,transform.localScale.z);
		
		if(transform.localScale.x > 150)
			Destroy (gameObject);
		
	}
}
