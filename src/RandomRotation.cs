/*
 * On Start, turns the object about its own up axis by a random whole number of degrees from 0 to
 * 359, converted to radians.
 */
using UnityEngine;

//=======================================================
/// <summary>
//  Creates a random rotation on instantiation
/// </summary>
//=======================================================
public class RandomRotation : MonoBehaviour
{
	public RandomRotation()
	{
	}

	private void Start()
	{
		float rad = Mathf.Deg2Rad * Random.Range(0, 360);
		transform.RotateAroundLocal(transform.up, rad);
	}

	private void Update()
	{
	}
}
