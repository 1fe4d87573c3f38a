/*
 * Holds a gravity strength that GravityActor scales by mass; negative values pull inward.
 */
using UnityEngine;

public class GravityWell : MonoBehaviour 
{

	public float gravityStrength = -1.0f;

	
	public float GetObjectScale()
	{
		return transform.localScale.x;
	}
}
