/*
 * Drives the player on a GravityActor: each frame it reads jump, steering and quit input, then
 * eases the player's scale between its airborne and grounded sizes. Jumps and bounces push along
 * the line from the gravity position to the player. Steering pushes along the tangent of that
 * line, and its sign can flip when the camera's rotation difference passes flipAngle. Start must
 * configure the GravityActor before Update uses it.
 */
using UnityEngine;

public class Player : MonoBehaviour 
{
	private GravityActor gravity;
	
	public float JumpForce = 700f, BounceForce = 1200f;
    public float GravityForce = -1f;
	

	public float TurningForce = 0.05f;
	
	public float defaultSize = 1.5f;
	public float canJumpSize = 2f;
	public float resizeSpeed = 1f;
	
	private float targetSize = 1.5f;
	private float currentSize = 1.5f;
	
	public bool flipDirection;
	
	public float flipAngle = 110;
	
	private int movementDirection = 1;
	
	/// <summary>
	/// Reads the GravityActor on every access instead of the cached field.
	/// </summary>
	private bool grounded
	{
		get {
			return GetComponent<GravityActor>().Grounded;
		}
	}
	
	private bool switchingPlanet;
	public bool SwitchingPlanet {
		get {
			return switchingPlanet;
		}
	}
	
    // Use this for initialization
    void Start()
    {
        gravity = GetComponent<GravityActor>();
        gravity.GravityStrength = GravityForce;
        gravity.SetUseRaycast(true);
    }

    private void SetGravity() {
        gravity = GetComponent<GravityActor>();
        GravityWell closest = (GravityWell) FindObjectOfType(typeof (GravityWell));
        gravity.SetGravityWell(closest);
        
        foreach(Object o in FindObjectsOfType(typeof (GravityWell))) {
            GravityWell G = (GravityWell) o;
            G.gravityStrength =GravityForce;
        }
    }
    // Update is called once per frame
    void Update()
    {
        CheckInput();
		UpdateSize();
    }
	
	void UpdateSize() {
		
		// Grounded players grow to canJumpSize and airborne ones shrink back to defaultSize.
		if(grounded)
			targetSize = canJumpSize;
		else
			targetSize = defaultSize;
		
		float sizeChange = Time.deltaTime*resizeSpeed;
		
		// Snapping when within one step stops the size overshooting and oscillating around the
		// target; at resizeSpeed 1 and 0.02 s frames, 1.5 to 2 takes 25 frames.
		if(Mathf.Abs(currentSize - targetSize) < sizeChange)
			currentSize = targetSize;
		else if(currentSize < targetSize)
			currentSize += sizeChange;
		else
			currentSize -= sizeChange;
		
		transform.localScale = new Vector3(currentSize, currentSize, 0);
	}
	
    void CheckInput()
    {
		
		CheckJump();
	
		// Direction is only re-evaluated while neither steering button is held, so controls don't
		// flip in the middle of a press.
		if(flipDirection && !Input.GetButton ("Left") && !Input.GetButton ("Right"))
			GetDirection();
		
        CheckMoving();
        if (Input.GetKey("escape")) 
            Application.Quit();
    }
	
	bool randomBoolean()
	{
	  	// True for roughly 10% of calls.
	  	if(Random.value >= 0.9f)
	  		return true;
	  	return false;
	}
	
    void CheckMoving()
    {
        // No input means no force; while airborne, force is applied only on the roughly 10% of
        // frames where randomBoolean passes.
        if (!Input.GetButton("Left") && !Input.GetButton("Right") || (!gravity.Grounded && !randomBoolean()))
			return;
		
		Vector3 targetPosition = transform.position;
		Vector3 gravPos = gravity.GravPosition;
		gravPos.z = transform.position.z;

		// These two steps keep the vector pointing from the gravity position through the player;
		// only its direction matters after the cross product and normalize.
		targetPosition = targetPosition + (targetPosition-gravPos);
		targetPosition = gravPos + (targetPosition - gravPos)/7.5f;
				
		// Crossing the radial vector with forward gives the tangent in the XY plane; with gravity
		// at the origin and the player straight above, it is +x.
		Vector3 moveDirection = Vector3.Cross(targetPosition - gravPos, Vector3.forward);
		
		moveDirection.Normalize();
		
		// Left and Right push in opposite directions along the tangent, both multiplied by
		// movementDirection.
		if(Input.GetButton("Left"))
			rigidbody.AddForce(rigidbody.mass * moveDirection * movementDirection * TurningForce * Time.deltaTime);
		else
			rigidbody.AddForce(rigidbody.mass * moveDirection * -TurningForce * movementDirection * Time.deltaTime);
		
    }
	
	public void GetDirection() {
		
		// The camera's rotation difference above flipAngle reverses the steering sign.
		float angle = GameObject.Find ("Camera").GetComponent<CameraScript>().RotationDifference();
		
		if(angle > flipAngle)
			movementDirection = -1;
		else
			movementDirection = 1;
		
	}
	
	
	void OnCollisionEnter(Collision c) {
		
		// Colliding with an object tagged Inner bounces the player with BounceForce.
		if(c.gameObject.tag == "Inner")
			Jump(BounceForce);
		
		
	}
	
	void Jump(float force) {
		
		// Points away from the gravity position through the actor, so the jump goes outward from
		// the planet.
		Vector3 gravDirection = this.gravity.transform.position - gravity.GravPosition;
		gravDirection.Normalize();
		// Clearing Grounded before the force is applied keeps CheckJump from firing again until
		// the GravityActor reports ground.
		gravity.Grounded = false;
		rigidbody.AddForce(gravDirection * rigidbody.mass * force);
		
	}
	
	void CheckJump()
	{
		if(!Input.GetButtonDown("Jump") || !gravity.Grounded)
			return;
		
		Jump(JumpForce);
		
	}
	
    void FindClosestPlanet()
    {
		
		foreach(Object o in FindObjectsOfType(typeof (GravityWell))) {
            GravityWell G = (GravityWell) o;
            // Distance is measured to the surface by subtracting the well's scale from the center
            // distance.
            float dist = (G.transform.position - transform.position).magnitude - G.GetObjectScale();

			
			// Keeps the nearest well below the current PlanetDistance, so PlanetDistance has to
			// start out larger than any candidate.
			if(dist < gravity.PlanetDistance) {
				gravity.SetGravityWell(G);
				gravity.PlanetDistance = dist;
			}            
        }
		
    }
}
