/*
 * Keeps a camera rig following the player on x and y. It tilts its "MainCamera" child to match the
 * player's gravity. Each Update pans toward the player, eases the roll angle toward targetRotation
 * with acceleration and a top speed, then drifts forward in z once moveForward is set and its
 * delay has passed. The target angle comes from UpdateCameraTarget. That runs on a timer while the
 * player is grounded and from GravityActor.OnCollisionEnter on landing.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour 
{

	[HideInInspector] public bool moveForward;
	[HideInInspector] public bool cameraMoving;

	public float PanSpeed = 5.0f;
	private float RotationSpeed;
	private Vector2 cameraTarget;

	public bool RotateWithPlayer = true;

	public float RotationUpdatePeriod = 3;
	private float RotationUpdateCount;

	public float rotationAcceleration = 1.0f;
	public float rotationTopSpeed = 100.0f;
	public float targetRotation = 2;
	private float currentRotation;

	private Quaternion startingRotation;

	//Move forward stuff
	public float moveForwardSpeed = 2;
	public float moveForwardCount = 0;
	public float moveForwardDelay = 3.0f;

	void Start()
	{
		MoveToPlayer();
		startingRotation = gameObject.transform.localRotation;
	}

	private bool playerGrounded
	{
		// Looks the player up by name on every read.
		get {return GameObject.Find("Player").GetComponent<GravityActor>().Grounded; }
	}

	private void MoveToPlayer()
	{
		Player p = GameObject.Find("Player").GetComponent<Player>();

		transform.Translate(PhysicsHelper.MoveToXY(transform.position, p.transform.position));
	}
	
	private void Update()
	{
		UpdateCameraPosition();
		UpdateCameraRotation();
		UpdateMoveForward();
	}

	//Shift the camera Forward on the z axis
	void UpdateMoveForward()
	{
		if(!moveForward) return;

		moveForwardCount += Time.deltaTime;

		// The delay timer counts only while moveForward is set, and nothing here resets it.
		if(moveForwardCount < moveForwardDelay)
			return;
			
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + (moveForwardSpeed*Time.smoothDeltaTime));
	}

	//Move the camera horizontally to the player at the Pan Speed
	void UpdateCameraPosition()
	{
		float currentPanSpeed = PanSpeed * Time.deltaTime;
		Player player;
		Vector2 camera2D;
		Vector3 toPlayer;
		float magnitude;


		player = GameObject.Find("Player").GetComponent<Player>();

		cameraMoving = false;

		// While switching planets the pan is faster; with PanSpeed 5 that is 9 units per second.
		if(player.SwitchingPlanet)
			currentPanSpeed = PanSpeed * 1.8f * Time.deltaTime;

		camera2D = new Vector2(transform.position.x, transform.position.y);
		cameraTarget = new Vector2(player.transform.position.x, player.transform.position.y);

		toPlayer = new Vector3(cameraTarget.x - camera2D.x, cameraTarget.y - camera2D.y, 0);


		magnitude = toPlayer.magnitude;
		toPlayer.Normalize();

		// Within one step of the player the camera moves the exact remaining distance. With 0.05
		// left and a 0.08 step it moves 0.05, so it never overshoots.
		if(magnitude > currentPanSpeed)
		{
			transform.Translate(toPlayer*currentPanSpeed);
			cameraMoving = true;
		}
		else
		{
			transform.Translate(toPlayer*magnitude);
			camera2D = cameraTarget;
		}
	}

	//Update the orientation of the camera
	void UpdateCameraRotation()
	{
		if(!RotateWithPlayer)
			return;

		// The periodic retarget timer advances only while the player is grounded.
		if(playerGrounded)
			RotationUpdateCount += Time.smoothDeltaTime;

		if(RotationUpdateCount > RotationUpdatePeriod)
			UpdateCameraTarget();

		float accel = rotationAcceleration * Time.smoothDeltaTime;

		// Acceleration is applied twice when the speed still points away from the target, so
		// reversing brakes twice as fast.
		if(currentRotation < targetRotation)
		{
			RotationSpeed += accel;

			if(RotationSpeed < 0)
				RotationSpeed += accel;

		}
		else if(currentRotation > targetRotation)
		{
			RotationSpeed -= accel;

			if(RotationSpeed > 0)
				RotationSpeed -= accel;
		}

		if(Mathf.Abs(RotationSpeed) > rotationTopSpeed)
			RotationSpeed = Mathf.Sign(RotationSpeed) * rotationTopSpeed;


		// Snaps to the target when one more step would reach or pass it, so the camera does not
		// oscillate around it.
		if(Mathf.Abs(currentRotation - targetRotation) < Mathf.Abs(RotationSpeed) * Time.smoothDeltaTime)
		{
			RotationSpeed = 0;
			currentRotation = targetRotation;
		}
		else
		{
			currentRotation += RotationSpeed * Time.smoothDeltaTime;
		}

		// Resetting to the starting rotation before each rotate makes currentRotation an absolute
		// roll rather than accumulating.
		transform.Find("MainCamera").localRotation = startingRotation;

		transform.Find("MainCamera").Rotate(Vector3.forward * currentRotation);
	}

	//Calculate The Difference between the orientation and the target
	//used to determine whether to tilt
	public float RotationDifference()
	{
		Vector3 up;
		float toCurrentRotation;
		float difference;

		up = GameObject.Find("Player").GetComponent<GravityActor>().gravityUp;
		// An up of (0,1) gives 0 degrees and (1,0) gives -90.
		toCurrentRotation = -Mathf.Atan2(up.x, up.y) * Mathf.Rad2Deg;
		difference = Mathf.Abs(currentRotation - toCurrentRotation);

		// Shifts currentRotation by 360 when that is closer, which changes the camera's state. For
		// example, 170 against -170 becomes -190, a 20-degree gap.
		if(Mathf.Abs((currentRotation+360.0f) - toCurrentRotation) < difference)
			currentRotation += 360.0f;
		else if(Mathf.Abs((currentRotation-360.0f) - toCurrentRotation) < difference)
			currentRotation -= 360.0f;

		return Mathf.Abs(currentRotation - toCurrentRotation);
	}

	/// <summary>
	/// Clears the periodic timer and takes the shorter way round before setting the new target.
	/// </summary>
	public void UpdateCameraTarget()
	{
		RotationUpdateCount = 0;
		Vector3 up =  GameObject.Find("Player").GetComponent<GravityActor>().gravityUp;

		float toTargetRotation = -Mathf.Atan2(up.x, up.y) * Mathf.Rad2Deg;
		float difference = Mathf.Abs(currentRotation - toTargetRotation);

		if(Mathf.Abs((currentRotation+360.0f) - toTargetRotation) < difference)
			currentRotation += 360.0f;
		else if(Mathf.Abs((currentRotation-360.0f) - toTargetRotation) < difference)
			currentRotation -= 360.0f;

		targetRotation = toTargetRotation;
	}
}
