/*
 * Each test starts from a freshly built scene and drives the same frame loop as the job tests, but
 * checks a single rule at a time, often the branch where something must not happen. RingsMadeIn
 * collects every ring seen across frames so that rings destroyed in between still count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

// The rules and branches that the jobs rest on.
public class RuleTests
{
	public RuleTests()
	{
		Level.Build();
	}

	[Fact]
	public void AJumpPressedInFlightDoesNothing()
	{
		// A second Jump two frames into flight must neither ground the player nor push its speed
		// past MaxSpeed.
		Program.Run(4);
		Program.Frame("Jump");
		Program.Frame();
		Program.Frame("Jump");
		Assert.False(ThePlayer.GetComponent<GravityActor>().Grounded);
		Assert.True(ThePlayer.rigidbody.velocity.magnitude <= ThePlayer.GetComponent<GravityActor>().MaxSpeed);
	}

	[Fact]
	public void SpeedIsClampedToMaxSpeedKeepingItsDirection()
	{
		Program.Run(3.05f);
		ThePlayer.rigidbody.velocity = new Vector3(100, 0, 0);
		Program.Frame();
		// From 100 along x, one frame brings the speed to between 29.9 and 30 with x still above
		// 29.5. So MaxSpeed here is 30, and the clamp scales the whole vector rather than cutting
		// one axis.
		Assert.InRange(ThePlayer.rigidbody.velocity.magnitude, 29.9f, 30);
		Assert.True(ThePlayer.rigidbody.velocity.x > 29.5f);
	}

	[Fact]
	public void TheCameraRollsTheShortWayPast180()
	{
		Until(6.8f);
		Assert.True(Touching("Rise"));
		for(int i = 0; i < 90; i++)
		{
			Program.Frame();
			// A cosine below -0.2 means a roll between about 101.5 and 258.5 degrees; it holds for
			// all 90 frames, so the camera never swings back through 0.
			Assert.True(Math.Cos(Roll() * Mathf.Deg2Rad) < -0.2);
		}
	}

	[Fact]
	public void AFlashWaitsItsDelayRampsHoldsFadesAndRests()
	{
		Material foreground = Find("Foreground").GetComponent<Renderer>().material;
		FPlane plane = Find("Foreground").GetComponent<FPlane>();
		Program.Run(0.3f);
		// The _Blend2 timeline: ramping at 0.3 s, held at maxFlashBlend at 2.3 s, fading at 5.75
		// s, and resting at minFlashBlend by 8.35 s.
		Assert.InRange(foreground.GetFloat("_Blend2"), 0.25f, 0.35f);
		Program.Run(2);
		Assert.Equal(plane.maxFlashBlend, foreground.GetFloat("_Blend2"));
		Program.Run(3.45f);
		Assert.InRange(foreground.GetFloat("_Blend2"), 0.3f, 0.5f);
		Program.Run(2.6f);
		Assert.Equal(plane.minFlashBlend, foreground.GetFloat("_Blend2"));
		plane.Flash(2);
		Program.Run(1.9f);
		// Flash(2) waits its 2 s delay at minFlashBlend, then has ramped up by 2.2 s.
		Assert.Equal(plane.minFlashBlend, foreground.GetFloat("_Blend2"));
		Program.Run(0.3f);
		Assert.InRange(foreground.GetFloat("_Blend2"), 0.3f, 0.5f);
	}

	[Fact]
	public void RingsComeInBurstsAndStopAtTheMiddle()
	{
		// Seven seconds give six rings. After Middle is touched, none are made.
		Assert.Equal(6, RingsMadeIn(7));
		Level.Build();
		Touch("Middle");
		Assert.Equal(0, RingsMadeIn(7));
	}

	private static int RingsMadeIn(float seconds)
	{
		// A set, so a ring seen on many frames counts once and stays counted after it is
		// destroyed.
		HashSet<UnityEngine.Object> rings = new HashSet<UnityEngine.Object>();
		for(int i = 0; i < seconds * Engine.FramesPerSecond; i++)
		{
			Program.Frame();
			rings.UnionWith(UnityEngine.Object.FindObjectsOfType(typeof(Ring)));
			// At most 3 rings per begun 6-second burst; for example, at 7 s the limit is 3 * (1 +
			// 1) = 6.
			Assert.True(rings.Count <= 3 * (1 + (int)(Time.time / 6)));
		}
		return rings.Count;
	}

	[Fact]
	public void TheMiddleTurnsOnPartCThenStage4ThenStage5OneObjectAFrame()
	{
		// The expected order is, for each stage, child 0's first child, then child 0, then the
		// same for child 1: 12 objects in all.
		List<GameObject> waiting = new[] { "PartC", "Stage 4", "Stage 5" }
			.SelectMany(s => new[] { 0, 1 }.SelectMany(i => new[] { Find(s).GetChild(i).GetChild(0).gameObject, Find(s).GetChild(i).gameObject }))
			.ToList();
		List<GameObject> expected = waiting.ToList();
		List<GameObject> order = new List<GameObject>();
		Touch("Middle");
		// Fourteen frames leave room for all 12 objects. At most one may switch on per frame, and
		// each is recorded in the order it switches on.
		for(int i = 0; i < 14; i++)
		{
			Program.Frame();
			List<GameObject> on = waiting.Where(g => g.active).ToList();
			Assert.True(on.Count <= 1);
			order.AddRange(on);
			waiting.RemoveAll(g => g.active);
		}
		Assert.Equal(expected, order);
	}

	[Fact]
	public void TheEndingIgnoresATouchByAnythingButThePlayer()
	{
		GameObject rock = new GameObject("Rock");
		rock.AddComponent<Rigidbody>();
		rock.AddComponent<SphereCollider>();
		// The rock has its own body and collider and sits 6.51 units above Final's centre. Even
		// so, How1 stays hidden and the camera never moves forward.
		rock.transform.position = Find("Final").position + new Vector3(0, 6.51f, 0);
		Program.Run(1);
		Assert.False(Find("How1").GetComponent<MeshRenderer>().enabled);
		Assert.False(Find("Camera").GetComponent<CameraScript>().moveForward);
	}

	[Fact]
	public void GenerateLevelDestroysEveryPlanet()
	{
		Find("GameWorld").GetComponent<GameWorld>().GenerateLevel = true;
		// One frame with GenerateLevel on must leave no object tagged Bubble.
		Program.Frame();
		Assert.Empty(GameObject.FindGameObjectsWithTag("Bubble"));
	}
}
