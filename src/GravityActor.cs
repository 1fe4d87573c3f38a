using UnityEngine;
using System;

//=======================================================
/// <summary>
//  This script is the main control for gravity actors
/// </summary
/// This controls the gravity, velocity and attraction forces
/// 
/// UseRaycast = true --> this is used by the raycast attractors
/// UseRaycast = false --> this is used by the gravity wells
/// </summary>
//=======================================================
public class GravityActor : MonoBehaviour 
{
	
	public GravityWell attractor;
	public float PlanetDistance;
	private float PlanetRadius;
	public float GravityStrength;
	private Vector3 gravPosition;
	public float MaxSpeed;
	private bool useLocalUpVector = false; 
	public int NumRays = 90;
	private bool useRayCast = true;
	public float GravityCorrection = 0.05f;

	[HideInInspector]public Vector3 gravityUp;

	private bool grounded;

	private float delayCount;
	public float delay = 3.0f;


	public	Vector3 GravPosition
	{
		get { return gravPosition; }
		set { gravPosition = value; }
	}

	public bool Grounded
	{
		get {return grounded;}
		set {grounded = value;}
	}
	
	//Set data wherein the user controls the attractor
	void Start () 
	{

		grounded = false;
		rigidbody.WakeUp();
		rigidbody.useGravity = false;

		// An attractor assigned in the inspector switches the actor to well gravity instead of
		// raycasts.
		if(attractor != null)
			useRayCast = false;

		gravPosition = this.transform.position + new Vector3(0, 10, 0);
	}

	public void SetUseRaycast(bool use)
	{
		useRayCast = use;
	}

	public void SetGravityWell(GravityWell newAttractor)
	{
		attractor = newAttractor;
		// Stores the current distance to the new well; the well must not be null.
		PlanetRadius = (attractor.transform.position - this.transform.position).magnitude;
	}

	void OnCollisionEnter(Collision c)
	{
		// Only the first contact while airborne counts; later contacts are ignored until grounded
		// is cleared elsewhere.
		if(grounded)
			return;

		grounded = true;

		// Landing retargets the camera roll at once instead of waiting for its timer.
		GameObject.Find("Camera").GetComponent<CameraScript>().UpdateCameraTarget();

		GetComponent<Player>().GetDirection();
	}

	void OnCollisionExit(Collision c)
	{

	}

	//Use a script just to make the physics movement and force calculations based
	//on the actor's rigidbody
	//Raycast attractors are fixed update to allow proper ray updating
	public void FixedUpdate()
	{
		delayCount+=Time.deltaTime;

		// Gravity is held off for the first delay seconds after the scene starts.
		if(delayCount < delay)
			return;

		if(useRayCast)
		{
			UpdateRaycastCircle();
			CastAttract();
		}
		else
		{
			// Well mode requires a non-null attractor.
			PlanetDistance = (attractor.transform.position - this.transform.position).magnitude;
			WellAttract();
		}
	}

	//This method for raycasting is not used anymore
	//It is left here because it still works and structurally may be useful
	private void UpdateSphereCast()
	{
		//construct a ray cast the max distance limited by the player's gravSphere coll
        Ray ray;
        RaycastHit[] hits;
        ray = new Ray(transform.position, Vector3.up);
		hits = Physics.SphereCastAll(ray, float.PositiveInfinity);
		int j = 0;

		if(hits.Length > 0)
        {
				float distance = (hits[0].point - transform.position).magnitude;
				float lastDistance = hits[0].collider.transform.gameObject.tag != "Player" ? distance : Mathf.Infinity;

				//Do not use the first hit if its the player
				if(hits[0].collider.transform.gameObject.tag != "Player")
					gravPosition = hits[0].point;

                for(int i = 1; i < hits.Length; ++i)
                {
					distance = (hits[i].point - transform.position).magnitude;
					
					//if its not the player, set the gravpos
					if(distance < lastDistance && hits[i].collider.transform.gameObject.tag != "Player")
					{
						lastDistance = distance;
						j = i;
						gravPosition = hits[j].point;
					}
                }
                
                Debug.DrawLine(ray.origin, hits[j].point);
        }
	}

	//Method to determine the position of the planet surface (stored in gravPos)
	private void UpdateRaycastCircle()
	{
			//For each ray to test
			Ray ray = new Ray(transform.position, Vector3.zero);
			RaycastHit hit;
			
			//construct a ray cast the max distance limited by the player's gravSphere coll
			var hits = new System.Collections.Generic.List<RaycastHit>();

			//Loop over all rays
			for(int i = 0; i < NumRays; ++i)
			{
				// Rays are spread evenly in the XY plane; with 90 rays they are 4 degrees apart.
				float rad = i * (360.0f / NumRays) * Mathf.Deg2Rad;
				ray = new Ray(transform.position, new Vector3(Mathf.Cos(rad), Mathf.Sin(rad), 0));

					if(Physics.Raycast(ray, out hit, Mathf.Infinity))
						hits.Add(hit);
			}

			int j = 0;

			//loop over the hits and find the closest
			if(hits.Count > 0)
			{
				float distance = (hits[0].point - transform.position).magnitude;
				// A first hit that is not a Bubble sets no distance to beat.
				float lastDistance = hits[0].collider.transform.gameObject.tag == "Bubble" ? distance : Mathf.Infinity;
				
				// Only hits tagged Bubble may set the gravity point; other hits are kept in the
				// list but never chosen.
				if(hits[0].collider.transform.gameObject.tag == "Bubble")
					SetGravPosition(hits[0].point);
				
				for(int i = 1; i < hits.Count; ++i)
				{
					distance = (hits[i].point - transform.position).magnitude;
					
					//if its a bubble, set the gravpos
					if(distance < lastDistance &&  hits[i].collider.transform.gameObject.tag == "Bubble")
					{
						lastDistance = distance;
						j = i;
						SetGravPosition(hits[j].point);
					}
				}
				
				// With no Bubble hit the previous gravity point is kept.
				Debug.DrawLine(ray.origin, hits[j].point);

				

			}

	}

	//Can also use a delegate to do this
	private void SetGravPosition(Vector3 newPosition)
	{
		GravPosition = newPosition;
	}

	// attract the actor toward the gravPosition
	public void CastAttract()
	{
		Transform current = this.transform;
		Rigidbody body = rigidbody;
		// Gravity pushes along the vector from the surface point to the actor, scaled by
		// GravityStrength, so GravityStrength must be negative to pull toward the surface.
		gravityUp = current.position - gravPosition;
		gravityUp.Normalize();

		// Multiplying by mass makes the acceleration independent of the body's mass.
		body.AddForce(gravityUp* GravityStrength * (1.0f - GravityCorrection) * body.mass);

		body.drag = Grounded == false ? 0.1f : 1.0f;

		//Calculate the magnitude of the velocity to use to keep speed constant
		//this fixes the slowdown when on non-aligned faces to gravity
		float m = rigidbody.velocity.magnitude;
		// Adds a velocity toward the surface proportional to the current speed, e.g. speed 10 with
		// correction 0.05 adds 0.5 toward the surface.
		rigidbody.velocity += gravityUp * -m * GravityCorrection;

		// Clamps speed to MaxSpeed while keeping the direction.
		if(rigidbody.velocity.magnitude > MaxSpeed)
		{
			Vector3 max = rigidbody.velocity;
			max.Normalize();
			rigidbody.velocity = max * MaxSpeed;
		}

	}


	public void WellAttract()
	{
		Vector3 up;
		Transform current = this.transform;
		Rigidbody body = rigidbody;

		//If we want to use the local up vector of the gravity well
		if(useLocalUpVector)
			up = attractor.transform.up;
		else
		{
			up = current.position - attractor.transform.position;
			up.Normalize();
		}
			
		body.AddForce(up * attractor.gravityStrength*body.mass);
		
		body.drag = Grounded == false ? 0.1f : 1.0f;

		float m = rigidbody.velocity.magnitude;
		// Blends 95 percent of the current velocity with 5 percent of the same speed aimed into
		// the well at the default correction.
		rigidbody.velocity = rigidbody.velocity * (1.0f - GravityCorrection) + up * -m * GravityCorrection;

	}
}
