using UnityEngine;

//=======================================================
/// <summary>
//  This script moves the current object along the waypoints.
/// </summary
/// Main purpose is for the cutscenes
/// </summary>
//=======================================================
public class FollowWaypoints: MonoBehaviour 
{
	public GameObject[] WayPoints;
	public Vector3[] wayPointPos;
	public float Speed = 10;

	private int currentPoint;

	void Start () 
	{
		// Positions are cached once at start, so moving the waypoint objects later has no effect.
		wayPointPos = new Vector3[WayPoints.Length]; 

		for(int i = 0; i < WayPoints.Length; ++i)
			wayPointPos[i] = WayPoints[i].transform.position;
	}

	void Update()
	{
		if(WayPoints.Length <= 0)
			return;

		MoveToPoint(Speed * Time.deltaTime, wayPointPos[currentPoint]);
	}

	private void MoveToPoint(float speed, Vector3 target)
	{
		Vector3 position = transform.position; 
		Vector3 toTarget = target - position;
		// Movement is in XY only; the target's z is applied only on arrival.
		toTarget.z = 0;

		// Leftover distance carries on to the next waypoint in the same frame so the speed stays
		// constant through corners.
		if(toTarget.magnitude < speed)
		{
			transform.position = target;
			NextPoint();
			// The recursion goes one waypoint per call and stops where the target was already
			// reached, so a single waypoint or waypoints at one XY point end it.
			if(toTarget.magnitude > 0)
				MoveToPoint(speed - toTarget.magnitude, wayPointPos[currentPoint]);
		}
		else
		{
			toTarget.Normalize();
			transform.position += toTarget * speed;
		}

	}

	void NextPoint()
	{
		currentPoint++;

		// Wraps to the first waypoint, so the path loops forever.
		if(currentPoint >= WayPoints.Length)
			currentPoint = 0;
	}
}
