using UnityEngine;

/// <summary>
/// Holds no behaviour; it can serve only as a marker component.
/// </summary>
public class KeepMoving : MonoBehaviour 
{
	public KeepMoving()
	{
		
	}
	
	// Use this for initialization
	void Start() 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
