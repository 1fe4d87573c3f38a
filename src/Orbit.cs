using UnityEngine;

//=======================================================
/// <summary>
//  This script orbits the current object about the target.
/// </summary
/// Main purpose is for the cutscenes
/// </summary>
//=======================================================
public class Orbit : MonoBehaviour 
{
	public float Speed = 1.0f;
	public GameObject OrbitCenter;
	public bool Clockwise = true;
	public bool KeepZRotation;

	private float orbitAngle;
	private float orbitDistance;
	private float origAngle;

	private Vector3 targetPos;

	void Start () 
	{
		// The centre is cached at start, so moving OrbitCenter later does not move the orbit.
		targetPos = OrbitCenter.transform.position;
		orbitAngle = GetAngleToTarget(transform.position, OrbitCenter.transform.position);

		// The radius is taken from the XY offset at start and stays fixed afterwards.
		orbitDistance = PhysicsHelper.MoveToXY(transform.position, OrbitCenter.transform.position).magnitude;

		origAngle = transform.eulerAngles.z;
	}

	//Get the angle from the position to the target
	private float GetAngleToTarget(Vector3 location, Vector3 target)
	{
		Vector3 between = location - target;
		return Mathf.Atan2(between.y, between.x) * Mathf.Rad2Deg;
	}

	void Update()
	{
		OrbitAboutTarget(targetPos, Speed * Time.deltaTime, Clockwise);
	}

	private void OrbitAboutTarget(Vector3 target, float curSpeed, bool clockwise)
	{
		// Decreasing the angle turns clockwise in standard XY axes.
		if(clockwise)
			orbitAngle -= curSpeed;
		else
			orbitAngle += curSpeed;

		// Only the upper bound wraps; turning clockwise lets the angle go negative without limit.
		if(orbitAngle >= 360)
			 orbitAngle -= 360;

		Vector3 pos;

		pos.x = orbitDistance * Mathf.Cos(orbitAngle * Mathf.Deg2Rad);
		pos.y = orbitDistance * Mathf.Sin(orbitAngle * Mathf.Deg2Rad);
		pos.z = 0;

		// The orbit's z is the centre's z, not the object's own start z.
		transform.position = target + pos;

		if(KeepZRotation)
			transform.rotation = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, origAngle + orbitAngle);

	}
}
