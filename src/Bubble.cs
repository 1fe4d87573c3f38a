/*
 * Gives each bubble a slow pulse in x and y scale. Start sets pulsing only for bubbles within maxZ
 * of the player's depth. InitBreathing gives the bubble a random starting size. Update then grows
 * and shrinks it between initSize and initSize*MaxSize.
 */
using UnityEngine;
using System;

//=======================================================
/// <summary>
//  Controlls the Bubble Behavor
/// </summary
/// Effervesence, read-only effects,
/// </summary>
//=======================================================

public class Bubble : MonoBehaviour 
{
	public bool Breathing = true;
	public float MaxSize = 1.1f;
	public float Speed = 0.33f;
	private float initSize;
	private float currentSize;
	public bool FinalPlanet;
	private bool increasing = true;
	public float maxZ;

	void Start () 
	{
		Vector3 position = transform.position;

		// A bubble farther than maxZ beyond the player in z stays static; InitBreathing never runs
		// for it.
		if(position.z - GameObject.Find("Player").transform.position.z > maxZ)
		{
			Breathing = false;
		}
		else
		{
			InitBreathing();	
		}
	}

	void InitBreathing()
	{
		if(!Breathing)
			return;

		initSize = transform.localScale.x;
		// The integer Range gives 0–99. For example, with initSize 2 and MaxSize 1.1 this adds
		// between 0 and 0.198, so bubbles start out of phase. The z scale becomes 0.
		float size = initSize * (MaxSize - 1) * (UnityEngine.Random.Range(0, 100) / 100f);
		transform.localScale = new Vector3(transform.localScale.x + size, transform.localScale.y + size, 0);
		
	}
	
	void Update()
	{
		UpdateBreathing();
	}


	void UpdateBreathing()
	{
		if(!Breathing)
			return;
		
		//calc the updated speed
		float currentSpeed = Speed * Time.deltaTime;

		if(increasing)
			transform.localScale = new Vector3(transform.localScale.x + currentSpeed, transform.localScale.y + currentSpeed, transform.localScale.z);
		else 
			transform.localScale = new Vector3(transform.localScale.x - currentSpeed, transform.localScale.y - currentSpeed, transform.localScale.z);

		// The direction flips only after the scale crosses a bound, so it can pass a bound by up
		// to one frame's step.
		if(transform.localScale.x > initSize*MaxSize || transform.localScale.x < initSize)
			increasing = !increasing;
	}

}
