/*
 * Each test starts from a fresh scene, advances game time with Program.Run or single Program.Frame
 * calls (sometimes naming a held button), then checks what the engine records: transforms,
 * rigidbody velocities, material properties, GUI draws, blits and audio state. Several tests call
 * Level.Build again partway through, so a second case starts from the built scene rather than from
 * where the first case left off. Most checks depend on how many frames run between steps, so
 * changing a Run length or adding a Frame can shift the result.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

// One test for each job of the game, through the scene that the example builds.
public class JobTests
{
	public JobTests()
	{
		Level.Build();
	}

	/// <summary>
	/// Finds rigidbodies by their object's exact name through FindObjectsOfType; the particle test
	/// uses it both to count the bodies and to check each one.
	/// </summary>
	private static Rigidbody[] Bodies(string name)
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>().Where(b => b.gameObject.name == name).ToArray();
	}

	[Fact]
	public void AfterTheDelayThePlayerFallsLandsAndGrows()
	{
		GravityActor gravity = ThePlayer.GetComponent<GravityActor>();
		// At 2.9 s the player must still be at its start height of -25 and at scale 1.5, so the
		// fall has not begun yet.
		Program.Run(2.9f);
		Assert.Equal(-25, ThePlayer.position.y, 3);
		Assert.Equal(1.5f, ThePlayer.localScale.x);
		// The speed is checked on every one of the 90 frames, so a single frame above MaxSpeed
		// fails the test, even if the body settles later.
		for(int i = 0; i < 90; i++)
		{
			Program.Frame();
			Assert.True(ThePlayer.rigidbody.velocity.magnitude <= gravity.MaxSpeed);
		}
		// After landing, the player must be grounded, touching Home, and grown from 1.5 to 2.
		Assert.True(gravity.Grounded);
		Assert.True(Touching("Home"));
		Assert.Equal(2f, ThePlayer.localScale.x);

		// A nearer collider that is no Bubble, hit by the first ray, does not keep it from falling.
		Level.Build();
		GameObject rock = new GameObject("Rock");
		rock.AddComponent<SphereCollider>();
		// The rock has no Rigidbody, so Physics.Step never moves it; it appears only in the
		// collider lists that rays and the player's push-out read.
		rock.transform.position = ThePlayer.position + new Vector3(1.5f, 0, 0);
		Program.Run(3.2f);
		Assert.True(ThePlayer.position.y < -25);
	}

	[Fact]
	public void AJumpLiftsThePlayerOntoThePlanetAbove()
	{
		GravityActor gravity = ThePlayer.GetComponent<GravityActor>();
		// The four seconds let the player land on Home first, because a jump needs ground.
		Program.Run(4);
		Program.Frame("Jump");
		Assert.False(gravity.Grounded);
		Program.Run(0.5f);
		Assert.True(gravity.Grounded);
		Assert.True(Touching("Launch"));
	}

	[Fact]
	public void LeftAndRightSteerOppositeWaysAndSwapPastFlipAngle()
	{
		Program.Run(4);
		float left = Turn("Home", "Left");
		Level.Build();
		Program.Run(4);
		float right = Turn("Home", "Right");
		Level.Build();
		Program.Run(4);
		Program.Frame("Jump");
		Program.Run(1.5f);
		float upsideDown = Turn("Launch", "Left");
		// A level whose play plane is at z = 0 steers the same.
		Level.Build();
		ThePlayer.position = new Vector3(0, -25, 0);
		Find("Home").position = new Vector3(0, -40, 0);
		Program.Run(4);
		float atOrigin = Turn("Home", "Left");
		// Each half-second hold must turn more than 3 degrees. The signs show three things: Right
		// turns opposite to Left, Left on the planet above turns opposite to Left on Home, and a
		// level at z = 0 turns the same as the normal one.
		Assert.All(new[] { left, right, upsideDown, atOrigin }, turn => Assert.True(Math.Abs(turn) > 3));
		Assert.Equal(-Math.Sign(left), Math.Sign(right));
		Assert.Equal(-Math.Sign(left), Math.Sign(upsideDown));
		Assert.Equal(Math.Sign(left), Math.Sign(atOrigin));
	}

	[Fact]
	public void TouchingInnerBouncesThePlayerOff()
	{
		Program.Run(4);
		Vector3 up = ThePlayer.position - Find("Home").position;
		up.Normalize();
		// Cross(up, forward) lies in the xy plane at right angles to up, so Inner is placed 1.51
		// units beside the player, across its path rather than below it.
		Find("Inner").position = ThePlayer.position + Vector3.Cross(up, Vector3.forward) * 1.51f;
		Program.Frame();
		Assert.False(ThePlayer.GetComponent<GravityActor>().Grounded);
		// Rigidbody.AddForce adds force / mass * deltaTime, so one frame's BounceForce at mass 1
		// gives exactly this speed along up; a precision of 0 compares whole units.
		Assert.Equal(ThePlayer.GetComponent<Player>().BounceForce * Time.deltaTime, Vector3.Dot(ThePlayer.rigidbody.velocity, up), 0);
	}

	[Fact]
	public void AnActorIsPulledTowardItsWell()
	{
		Transform satellite = Find("Satellite");
		float start = (satellite.position - Find("Well").position).magnitude;
		Program.Run(8);
		// Over 8 s the satellite must close at least 5 units on its well.
		Assert.True((satellite.position - Find("Well").position).magnitude < start - 5);
	}

	[Fact]
	public void TheCameraFollowsStopsOnThePlayerAndRollsWithIt()
	{
		Transform camera = Find("Camera");
		Program.Frame();
		ThePlayer.position += new Vector3(6, 0, 0);
		Program.Frame();
		// One frame after the player jumps 6 units in x, the camera's x is expected to be one
		// frame of PanSpeed, so the camera pans at a fixed rate instead of snapping.
		Assert.Equal(camera.GetComponent<CameraScript>().PanSpeed * Time.deltaTime, camera.position.x, 3);
		Program.Run(1);
		// Within a second the pan stops exactly on the player in both x and y.
		Assert.Equal(ThePlayer.position.x, camera.position.x, 3);
		Assert.Equal(ThePlayer.position.y, camera.position.y, 3);

		Level.Build();
		Program.Run(4);
		Program.Frame("Jump");
		Program.Run(2.5f);
		// After the jump to the planet above, the camera is rolled to about 180 degrees, in either
		// direction.
		Assert.InRange(Math.Abs(Roll()), 175, 185);
	}

	[Fact]
	public void PlanetsBreatheButOnePastMaxZStaysStill()
	{
		Transform home = Find("Home");
		float min = float.MaxValue, max = 0;
		// Sixteen seconds of frames are recorded so the lowest and highest scale of Home are both
		// seen: about 24 and about 26.4. Far must stay at 20 throughout.
		for(int i = 0; i < 16 * Engine.FramesPerSecond; i++)
		{
			Program.Frame();
			min = Math.Min(min, home.localScale.x);
			max = Math.Max(max, home.localScale.x);
		}
		Assert.InRange(min, 23.99f, 24.1f);
		Assert.InRange(max, 26.3f, 26.41f);
		Assert.Equal(20, Find("Far").localScale.x);
	}

	[Fact]
	public void ParticlesDriftWrapAndSpeedUpInFlight()
	{
		BubbleParticleEffect field = Find("Particles").GetComponent<BubbleParticleEffect>();
		Program.Frame();
		Assert.Equal(field.ParticleNumber, Bodies("Particle").Length);
		// On the first frame every particle moves at ParticleVelocity times SpeedUpSpeed; after 4
		// s they are back at ParticleVelocity.
		Assert.All(Bodies("Particle"), b => Assert.Equal(field.ParticleVelocity * field.SpeedUpSpeed, b.velocity.magnitude, 2));
		Program.Run(4);
		Assert.All(Bodies("Particle"), b => Assert.Equal(field.ParticleVelocity, b.velocity.magnitude, 2));
		// One frame of travel at the fastest speed is allowed beyond Width and Height, since a
		// particle can step past the edge before it is wrapped back.
		float step = field.ParticleVelocity * field.SpeedUpSpeed * Time.deltaTime;
		Assert.All(Bodies("Particle"), b => Assert.InRange(b.transform.position.x - ThePlayer.position.x, -field.Width - step, field.Width + step));
		Assert.All(Bodies("Particle"), b => Assert.InRange(b.transform.position.y - ThePlayer.position.y, -field.Height - step, field.Height + step));
	}

	[Fact]
	public void BackgroundPlanesFollowBlendKeepTheirDepthAndPlayTheMovie()
	{
		Transform sky = Find("Sky");
		float low = 1, high = 0;
		for(int i = 0; i < 3 * Engine.FramesPerSecond; i++)
		{
			Program.Frame();
			// An unset float reads as 0, and low starts at 1 and high at 0, so both bounds must
			// actually be reached for the check below to pass.
			low = Math.Min(low, sky.GetComponent<Renderer>().material.GetFloat("_Blend"));
			high = Math.Max(high, sky.GetComponent<Renderer>().material.GetFloat("_Blend"));
		}
		Assert.True(low < 0.05f && high > 0.95f);
		Assert.Equal(ThePlayer.position.y * sky.GetComponent<FPlane>().ParallaxSpeed.y, sky.position.y, 3);
		Find("Camera").position += new Vector3(0, 0, 5);
		Program.Frame();
		// Moving the camera 5 in z must carry the sky with it, keeping it 100 units further along
		// z.
		Assert.Equal(Find("Camera").position.z + 100, sky.position.z, 3);
		Material stars = Find("Stars").GetComponent<Renderer>().material;
		Assert.True(((MovieTexture)stars.mainTexture).isPlaying);
	}

	[Fact]
	public void TheWhiteOverlayFadesInAndTheBlackOneOut()
	{
		Program.Frame();
		Assert.Equal("white", GUI.drawn.Single().Key.name);
		// Single needs exactly one draw in GUI.drawn. The white overlay's alpha drops by 0.2 per
		// second: 1 - 0.2 * deltaTime after one frame, so after 5.1 s it reaches 0.
		Assert.Equal(1 - 0.2f * Time.deltaTime, GUI.drawn.Single().Value.a, 4);
		Program.Run(5.1f);
		Assert.Equal(0, GUI.drawn.Single().Value.a);
		Find("Camera").GetComponent<FadeOut>().Fade();
		Program.Run(5.1f);
		// After Fade, 5.1 s is enough for the black overlay to reach full alpha.
		Assert.Equal(1, GUI.drawn.Single(d => d.Key.name == "black").Value.a);
	}

	[Fact]
	public void ThePixelationShrinksThenTurnsOff()
	{
		Pixelated pixels = Find("MainCamera").GetComponent<Pixelated>();
		Program.Frame();
		Assert.Equal(Screen.height, pixels.pixelHeight);
		Program.Run(1.5f);
		// The pixel height starts at the full screen height, is partway down after 1.5 s, and by
		// 6.5 s the effect is off at 1 to 3 pixels.
		Assert.InRange(pixels.pixelHeight, 2, Screen.height - 1);
		Program.Run(5);
		Assert.False(pixels.enabled);
		Assert.InRange(pixels.pixelHeight, 1, 3);
	}

	[Fact]
	public void EachFrameGoesThroughBothImageEffects()
	{
		Program.Frame();
		Program.Frame();
		// Two frames leave two entries, so the list covers only the last frame: entry 0 carries
		// the colour ramp and entry 1 a _Treshold of 0.2 squared, that is 0.04.
		Assert.Equal(2, Graphics.blitted.Count);
		Assert.Same(Find("MainCamera").GetComponent<ColorCorrectionEffect>().textureRamp, Graphics.blitted[0].GetTexture("_RampTex"));
		Assert.Equal(0.2f * 0.2f, Graphics.blitted[1].GetFloat("_Treshold"));
	}

	[Fact]
	public void WaypointsAreFollowedAndLooped()
	{
		Transform comet = Find("Comet");
		// Every 2 s the comet reaches the next x at y = 20: -40, then -20, then back to -40, which
		// shows the list loops.
		foreach(float x in new[] { -40, -20, -40 })
		{
			Program.Run(2);
			Assert.Equal(x, comet.position.x, 2);
			Assert.Equal(20, comet.position.y, 2);
		}

		// A single waypoint is reached and kept.
		Level.Build();
		Find("Comet").GetComponent<FollowWaypoints>().WayPoints = new[] { Find("Waypoint 1").gameObject };
		Program.Run(3);
		Assert.Equal(-40, Find("Comet").position.x, 2);
		Assert.Equal(20, Find("Comet").position.y, 2);
	}

	[Fact]
	public void AnObjectOrbitsItsCentreAtItsStartDistance()
	{
		Transform moon = Find("Moon");
		moon.GetComponent<Orbit>().KeepZRotation = true;
		// With KeepZRotation on, after 2 s the moon's x axis must equal the outward vector divided
		// by 10, that is, made unit length for an orbit of radius 10, which is checked after one
		// more second.
		Program.Run(2);
		// Turned with its orbit: its x axis points away from the centre.
		Vector3 outward = moon.position - Find("Moon centre").position;
		Assert.Equal(outward.x / 10, (moon.rotation * new Vector3(1, 0, 0)).x, 3);
		Assert.Equal(outward.y / 10, (moon.rotation * new Vector3(1, 0, 0)).y, 3);
		Program.Run(1);
		Assert.Equal(10, (moon.position - Find("Moon centre").position).magnitude, 3);
		Assert.Equal(50, moon.position.x, 3);
	}

	[Fact]
	public void RotatorTurnsAndRandomRotationGivesAStartTurn()
	{
		Program.Run(3);
		Quaternion home = Find("Home").rotation;
		// For a turn about z, 2 * atan2(z, w) gives the angle: Home reads 30 degrees after 3 s.
		// Rise's |w| is not 1, so Rise is not at the identity rotation.
		Assert.Equal(30, 2 * Math.Atan2(home.z, home.w) * Mathf.Rad2Deg, 1);
		Assert.NotEqual(1, Math.Abs(Find("Rise").rotation.w), 3);
	}

	[Fact]
	public void RingsGrowAndAreDestroyedPast150()
	{
		Program.Run(1);
		Ring ring = (Ring)UnityEngine.Object.FindObjectOfType(typeof(Ring));
		float size = ring.transform.localScale.x;
		Program.Frame();
		// Each frame multiplies the ring's x scale by Speed while y stays 0. Within 3 s the ring
		// passes 150 and is gone; a destroyed object converts to false.
		Assert.Equal(size * ring.Speed, ring.transform.localScale.x, 3);
		Assert.Equal(0, ring.transform.localScale.y);
		Program.Run(3);
		Assert.False(ring);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(Ring)));
	}

	[Fact]
	public void TheTrailFollowsCappedAndSizedByPlace()
	{
		Program.Run(4.2f);
		Trail trail = Find("Trail").GetComponent<Trail>();
		// Segments are picked by tag and name. Their count must equal TrailLength, and the last
		// one must sit at the player's height.
		Transform[] segments = GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "Segment").Select(g => g.transform).ToArray();
		Assert.Equal(trail.TrailLength, segments.Length);
		Assert.Equal(ThePlayer.position.y, segments.Last().position.y, 3);
		// Segment i is 1.5 times a size that steps 4.8% of the way from MaxSize toward MinSize per
		// index; for example, i = 10 gives MinSize + 0.52 * (MaxSize - MinSize).
		for(int i = 0; i < segments.Length; i++)
			Assert.Equal(1.5f * (trail.MinSize + (1 - 0.048f * i) * (trail.MaxSize - trail.MinSize)), segments[i].localScale.x, 3);
	}

	[Fact]
	public void MusicStartsThenLoopsAndSwellsNearTheFinalPlanet()
	{
		Transform sound = Find("SoundManager");
		Program.Run(0.5f);
		float start = sound.Find("Music").audio.volume;
		// MusicStart is silent at 0.5 s and playing by 0.7 s. A non-looping source stops counting
		// as playing once its clip length has passed.
		Assert.False(sound.Find("MusicStart").audio.isPlaying);
		Program.Run(0.2f);
		Assert.True(sound.Find("MusicStart").audio.isPlaying);
		Touch("Chorus");
		Program.Frame();
		Assert.True(sound.Find("Music").audio.isPlaying);
		Program.Run(6);
		float far = sound.Find("Music").audio.volume;
		ThePlayer.position = Find("Final").position + new Vector3(0, 9, 0);
		Program.Frame();
		// The Music volume must rise from 0.5 s to 6 s later, then rise again once the player is 9
		// units above Final.
		Assert.True(start < far && far < sound.Find("Music").audio.volume);
	}

	[Fact]
	public void GameStartRaisesMaxSpeed()
	{
		Touch("Launch");
		Program.Frame();
		// Touching Launch must raise MaxSpeed to 300.
		Assert.Equal(300, ThePlayer.GetComponent<GravityActor>().MaxSpeed);
	}

	[Fact]
	public void TheMiddleSwapsTheSceneAndTurnsTheStagesOn()
	{
		Touch("Middle");
		Program.Frame();
		// Touching Middle removes four named objects, turns off SphereStart's sphere collider,
		// turns on PyramidSkip's mesh collider and stops the ring signal.
		Assert.All(new[] { "Jordan", "presents", "Casey", "birth" }, n => Assert.Null(GameObject.Find(n)));
		Assert.False(Find("SphereStart").GetComponent<SphereCollider>().enabled);
		Assert.True(Find("PyramidSkip").GetComponent<MeshCollider>().enabled);
		Assert.False(Find("Middle").GetComponent<RingManager>().TransmitSignal);
		Program.Run(0.5f);
		// Within half a second, both children of each stage are active, and so is each child's
		// first child.
		foreach(string stage in new[] { "PartC", "Stage 4", "Stage 5" })
			for(int i = 0; i < 2; i++)
				Assert.True(Find(stage).GetChild(i).gameObject.activeInHierarchy && Find(stage).GetChild(i).GetChild(0).gameObject.activeInHierarchy);
	}

	[Fact]
	public void TheEndingFadesMovesTheCameraShowsCreditsAndQuits()
	{
		Program.Frame();
		// The camera's z is read after one frame, so the later checks compare against where the
		// camera sits before the ending.
		float z = Find("Camera").position.z;
		Touch("Final");
		Program.Frame();
		Assert.Contains(GUI.drawn, d => d.Key.name == "black");
		Assert.True(Find("How1").GetComponent<MeshRenderer>().enabled);
		Assert.False(Find("How2").GetComponent<MeshRenderer>().enabled);
		// By 2.6 s How2 and How3 show while the camera has not moved; by 8.6 s it is moving and
		// the music's minimum relative volume is below 0.07.
		Program.Run(2.6f);
		Assert.True(Find("How2").GetComponent<MeshRenderer>().enabled && Find("How3").GetComponent<MeshRenderer>().enabled);
		Assert.Equal(z, Find("Camera").position.z);
		Program.Run(6);
		Assert.True(Find("Camera").position.z > z);
		Assert.True(Find("SoundManager").GetComponent<SoundManager>().minRelMusicVol < 0.07f);
		Program.Run(6.3f);
		// Counting the first frame plus 2.6, 6 and 6.3 s, the game has not quit about 14.9 s after
		// the touch but has by 15 s.
		Assert.False(Application.quitCalled);
		Program.Run(0.1f);
		Assert.True(Application.quitCalled);
	}

	[Fact]
	public void TheMainTextureScrollsWithTime()
	{
		Program.Run(2);
		Vector2 offset = Find("Stars").GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
		// The offset's x is time / 50, for example 0.04 at 2 s, and its y is the negative of x.
		Assert.Equal(Time.time / 50, offset.x, 2);
		Assert.Equal(-offset.x, offset.y);
	}

	[Fact]
	public void AwakeSetsTheRenderQueue()
	{
		Program.Frame();
		// After the first frame the sky's render queue has moved from the default 2000 to 3000.
		Assert.Equal(3000, Find("Sky").GetComponent<Renderer>().material.renderQueue);
	}

	[Fact]
	public void WithoutGenerateLevelThePlanetsStay()
	{
		Program.Frame();
		// With GenerateLevel off, all seven objects tagged Bubble are still there.
		Assert.Equal(7, GameObject.FindGameObjectsWithTag("Bubble").Length);
	}

	[Fact]
	public void EscapeQuits()
	{
		// The frame without input shows that nothing but the escape input causes the quit.
		Program.Frame();
		Assert.False(Application.quitCalled);
		Program.Frame("escape");
		Assert.True(Application.quitCalled);
	}

	[Fact]
	public void EasingAndOffsets()
	{
		Assert.Equal(0, PhysicsHelper.ExponentialIn(0));
		Assert.Equal(1, PhysicsHelper.ExponentialIn(1));
		// 0.5 giving 1/32 = 2^-5 fits 2^(10(t - 1)), while t = 0 must give exactly 0. InOut uses
		// half of In on the first half, so 0.25 gives 0.5 / 32, and mirrors it on the second half.
		Assert.Equal(1f / 32, PhysicsHelper.ExponentialIn(0.5f), 6);
		Assert.Equal(1, PhysicsHelper.ExponentialOut(1));
		Assert.Equal(1 - 1f / 32, PhysicsHelper.ExponentialOut(0.5f), 6);
		Assert.Equal(0, PhysicsHelper.ExponentialInOut(0));
		Assert.Equal(1, PhysicsHelper.ExponentialInOut(1));
		Assert.Equal(0.5f / 32, PhysicsHelper.ExponentialInOut(0.25f), 6);
		Assert.Equal(1 - 0.5f / 32, PhysicsHelper.ExponentialInOut(0.75f), 6);
		// MoveToXY takes the second point minus the first and drops z: (4 - 1, 6 - 2) = (3, 4).
		Assert.Equal(new Vector2(3, 4), PhysicsHelper.MoveToXY(new Vector3(1, 2, 3), new Vector3(4, 6, 9)));
	}
}
