using System;
using System.Collections.Generic;
using UnityEngine;

//=======================================================
/// <summary>
//  Creates Spawns Bubbles at random location and move with the player
/// </summary>
//=======================================================

//This is a system that moves alongside the player and generates items around it

public class BubbleParticleEffect: MonoBehaviour 
{

	public float Width = 50;
	public float Height = 50;
	public float zClose = -15;
	public float zFar= 23;

	public int ParticleNumber = 100;
	public float ParticleVelocity = 50;
	public float minSize = 1;
	public float maxSize = 4;

	public bool SpeedUp = true;
	public float SpeedUpSpeed = 4.2f;

	public Transform prefab;

	private LinkedList<Transform> particleList;

	void Start () 
	{
		InitBubbles();
	}

	private void InitBubbles()
	{
		Vector3 position;
		Vector3 center = GameObject.Find("Player").GetComponent<Player>().transform.position;

		particleList = new LinkedList<Transform>();
		//Create each particle
		for(int i = 0; i < ParticleNumber; ++i)
		{
			// Particles spawn in a box of plus or minus Width and Height around the player, with z
			// between zClose and zFar in world space.
			position = new Vector3(UnityEngine.Random.Range(center.x - Width, center.x + Width), UnityEngine.Random.Range(center.y - Height, center.y + Height),UnityEngine.Random.Range(zClose, zFar));
			
			Transform newTrans = (Transform)Instantiate(prefab, position, Quaternion.identity);

			float size = UnityEngine.Random.Range(minSize, maxSize);
			// The z scale is zero, so particles stay flat.
			newTrans.transform.localScale = new Vector3(size, size, 0);

			//Get a random direction
			Vector3 direction;
			direction = new Vector3(UnityEngine.Random.Range(-50, 50), UnityEngine.Random.Range(-50, 50), 0);

			// An all-zero direction cannot be normalized, leaving that particle still.
			direction.Normalize();

			//Now apply a velocity in a random direction, move at a constant for now
			newTrans.rigidbody.velocity = direction * ParticleVelocity;

			particleList.AddLast(newTrans);

		}
	}

	// Update is called once per frame
	void Update () 
	{
		UpdateSpeeds();
		UpdateBounding();
	}

	void UpdateSpeeds()
	{
		if(!SpeedUp)
			return;

		Player p = GameObject.Find("Player").GetComponent<Player>();
		// Particles speed up while the player is in flight.
		bool flying = !p.GetComponent<GravityActor>().Grounded;

		foreach(Transform t in particleList)
		{
			Vector3 dir = t.rigidbody.velocity;
			dir.Normalize();

			float speed = ParticleVelocity;

			if(flying)
				speed *= SpeedUpSpeed;

			// Only the speed is reset each frame; the direction from the physics is kept.
			t.rigidbody.velocity = dir * speed;
		}
	}

	void UpdateBounding()
	{
		Player p = GameObject.Find("Player").GetComponent<Player>();
		
		foreach(Transform t in particleList)
		{
			float distance;
			//For the new tranforms that 'leapfrog' each other when hitting the wall
			distance = t.transform.position.x - p.transform.position.x;
			
			// A particle that drifts past Width on one side jumps to the other edge, keeping the
			// field wrapped around the player, e.g. 55 to the right with Width 50 moves it to 50
			// on the left.
			if(Mathf.Abs(distance) > Width)
			{
				if(distance > 0)
					t.transform.position = new Vector3(t.transform.position.x -distance - Width, t.transform.position.y, t.transform.position.z); 
				else
					t.transform.position = new Vector3(t.transform.position.x -distance + Width, t.transform.position.y, t.transform.position.z); 
			}


			distance = t.transform.position.y - p.transform.position.y;

			// Same wrap on the vertical axis using Height.
			if(Mathf.Abs(distance) > Height)
			{
				if(distance > 0)
					t.transform.position = new Vector3(t.transform.position.x, t.transform.position.y - distance - Height, t.transform.position.z); 
				else
					t.transform.position = new Vector3(t.transform.position.x, t.transform.position.y - distance + Height, t.transform.position.z); 

			}

		}
	}

}
