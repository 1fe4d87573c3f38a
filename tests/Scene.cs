using System;
using UnityEngine;

// The engine's state is shared, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Helpers over the scene that the example builds.
public static class Scene
{
	// The README's route from the start to the final planet.
	public static readonly string[] Route = { "Jump@4", "Left@5-6.2", "Jump@6.6", "Right@8.5-9.5", "Jump@11", "Right@12-13", "Jump@15.6" };

	public static Transform ThePlayer { get { return GameObject.Find("Player").transform; } }

	public static Transform Find(string name)
	{
		return GameObject.Find(name).transform;
	}

	// Plays the route up to the given game time.
	public static void Until(float time)
	{
		Program.Play(time, Route, () => { });
	}

	// Puts the player just touching the top of the named object, so the next frame tells both.
	public static void Touch(string name)
	{
		Transform target = Find(name);
		ThePlayer.position = target.position + new Vector3(0, (target.localScale.x + ThePlayer.localScale.x) / 2 + 0.01f, 0);
	}

	public static bool Touching(string name)
	{
		Transform target = Find(name);
		return (ThePlayer.position - target.position).magnitude <= (target.localScale.x + ThePlayer.localScale.x) / 2 + 0.05f;
	}

	// The player's turn round a planet while the button is held for half a second, in degrees;
	// counterclockwise is positive.
	public static float Turn(string planet, string button)
	{
		float before = Angle(planet);
		Program.Run(0.5f, button);
		float turn = Angle(planet) - before;
		return turn > 180 ? turn - 360 : turn < -180 ? turn + 360 : turn;
	}

	private static float Angle(string planet)
	{
		Vector3 from = ThePlayer.position - Find(planet).position;
		return (float)(Math.Atan2(from.y, from.x) * Mathf.Rad2Deg);
	}

	// The camera's roll in degrees.
	public static float Roll()
	{
		Quaternion q = Find("MainCamera").localRotation;
		return (float)(2 * Math.Atan2(q.z, q.w) * Mathf.Rad2Deg);
	}
}
