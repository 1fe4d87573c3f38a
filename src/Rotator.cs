using UnityEngine;

//=======================================================
/// <summary>
//  Script on individual object to determine how it rotates
///  about its own center
/// </summary>
//=======================================================
public class Rotator : MonoBehaviour 
{
	public Vector3 RotationSpeed = Vector3.zero;

	public Rotator()
	{
		
	}
	
	// Use this for initialization
	void Start() 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
			// Speeds are in degrees per second around each local axis and are scaled by frame
			// time.
			transform.Rotate(RotationSpeed.x * Time.deltaTime, RotationSpeed.y * Time.deltaTime, RotationSpeed.z * Time.deltaTime);
	}

	
}
