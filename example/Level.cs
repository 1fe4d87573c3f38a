using UnityEngine;

// Builds the one scene in code, as a level's inspector would set it: the objects that the scripts
// look up by name and tag, and each script with a job on an object. Textures and clips are blank
// placeholders.
public static class Level
{
	// The play plane's depth; the camera and the background planes sit at offsets from it.
	public const float Z = 1000;

	public static void Build()
	{
		Engine.Reset();

		GameObject player = Make("Player", 0, -25, Z, 1.5f, null);
		player.tag = "Player";
		// GravityActor comes first: on a touch it marks the player grounded before Player's bounce
		// from an Inner object clears that again.
		GravityActor gravity = player.AddComponent<GravityActor>();
		gravity.MaxSpeed = 30;
		Player p = player.AddComponent<Player>();
		p.GravityForce = -20;
		p.JumpForce = 2400;
		p.BounceForce = 3000;
		p.TurningForce = 500;
		// Held in the play plane, as on sphere colliders any sideways slip would grow.
		player.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
		player.AddComponent<SphereCollider>();

		GameObject camera = Make("Camera", 0, 0, Z - 40, 1, null);
		CameraScript follow = camera.AddComponent<CameraScript>();
		follow.PanSpeed = 15;
		follow.rotationAcceleration = 120;
		camera.AddComponent<FadeIn>().fadeTexture = new Texture2D(1, 1) { name = "white" };
		camera.AddComponent<FadeOut>().fadeTexture = new Texture2D(1, 1) { name = "black" };
		GameObject mainCamera = Make("MainCamera", 0, 0, 0, 1, camera);
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<OpeningPunch>();
		mainCamera.AddComponent<Pixelated>().pixelWidth = Screen.width;
		mainCamera.AddComponent<ColorCorrectionEffect>().textureRamp = new Texture2D(256, 1) { name = "ramp" };
		mainCamera.AddComponent<EdgeDetectEffect>();

		GameObject sound = Make("SoundManager", 0, 0, Z, 1, null);
		sound.AddComponent<SoundManager>();
		AudioSource music = Make("Music", 0, 0, 0, 1, sound).AddComponent<AudioSource>();
		music.clip = new AudioClip("music", 240);
		music.loop = true;
		Make("MusicStart", 0, 0, 0, 1, sound).AddComponent<AudioSource>().clip = new AudioClip("music start", 6);

		FPlane foreground = Plane("Foreground", Z - 10, 1);
		foreground.flashes = true;
		foreground.flashFade = 0.2f;
		FPlane sky = Plane("Sky", Z + 60, 0.5f);
		sky.switchMaterials = true;
		sky.UpdateZ = true;
		sky.gameObject.AddComponent<SetRenderQueue>();
		FPlane stars = Plane("Stars", Z + 80, 0.25f);
		stars.PlayMovie = true;
		stars.MovieSource = new MovieTexture { name = "stars" };
		stars.gameObject.AddComponent<TextureScript>();

		// The route: each hop is a quarter turn round a planet, then a jump or a bounce.
		Planet("Home", 0, -40, 24).AddComponent<Rotator>().RotationSpeed = new Vector3(0, 0, 10);
		Planet("Launch", 0, -14, 10).AddComponent<GameStart>();
		Planet("Rise", 15, -14, 10).AddComponent<RandomRotation>();
		Planet("Chorus", 15, 1, 10).AddComponent<ReachStart>();
		GameObject middle = Planet("Middle", 0, 1, 10);
		middle.AddComponent<ReachMiddle>();
		GameObject ring = Make("Ring", 0, 0, 0, 1, null);
		ring.AddComponent<Ring>().Speed = 1.04f;
		Engine.MakePrefab(ring);
		RingManager rings = middle.AddComponent<RingManager>();
		rings.prefab = ring.transform;
		rings.RadioTime = 6;
		GameObject final = Planet("Final", 0, 17, 12);
		final.GetComponent<Bubble>().FinalPlanet = true;
		final.AddComponent<ReachEnd>();
		Planet("Far", 30, 0, 20).transform.position = new Vector3(30, 0, Z + 40);
		foreach(string spinning in new[] { "Launch", "Chorus", "Middle", "Final", "Far" })
			GameObject.Find(spinning).AddComponent<Rotator>().RotationSpeed = new Vector3(0, 0, -6);
		GameObject inner = Make("Inner", 0, 6.5f, Z, 1, null);
		inner.tag = "Inner";
		inner.AddComponent<SphereCollider>();

		// What ReachMiddle and ReachEnd look up, off the play plane.
		foreach(string title in new[] { "Jordan", "presents", "Casey", "birth" })
			Make(title, 0, 0, Z + 200, 1, null);
		Make("SphereStart", 0, 0, Z + 300, 1, null).AddComponent<SphereCollider>();
		Make("PyramidSkip", 0, 0, Z + 400, 1, null).AddComponent<MeshCollider>().enabled = false;
		foreach(string stage in new[] { "PartC", "Stage 4", "Stage 5" })
		{
			GameObject group = Make(stage, 0, 0, Z + 200, 1, null);
			for(int i = 0; i < 2; i++)
			{
				GameObject child = Make(stage + " part " + i, 0, 0, 0, 1, group);
				Make(stage + " piece " + i, 0, 0, 0, 1, child);
				child.SetActiveRecursively(false);
			}
		}
		for(int i = 1; i <= 3; i++)
			Make("How" + i, 0, 0, Z + 200, 1, null).AddComponent<MeshRenderer>().enabled = false;

		GameObject particle = Make("Particle", 0, 0, 0, 1, null);
		particle.AddComponent<Rigidbody>();
		Engine.MakePrefab(particle);
		BubbleParticleEffect field = Make("Particles", 0, 0, Z, 1, null).AddComponent<BubbleParticleEffect>();
		field.prefab = particle.transform;
		field.zClose = Z - 15;
		field.zFar = Z + 23;
		GameObject segment = Make("Segment", 0, 0, 0, 1, null);
		Engine.MakePrefab(segment);
		Make("Trail", 0, 0, Z, 1, null).AddComponent<Trail>().prefab = segment.transform;

		FollowWaypoints comet = Make("Comet", -40, 0, Z + 30, 1, null).AddComponent<FollowWaypoints>();
		comet.WayPoints = new[] { Make("Waypoint 1", -40, 20, Z + 30, 1, null), Make("Waypoint 2", -20, 20, Z + 30, 1, null) };
		Orbit moon = Make("Moon", 40, 10, Z + 30, 1, null).AddComponent<Orbit>();
		moon.OrbitCenter = Make("Moon centre", 40, 0, Z + 30, 1, null);
		moon.Speed = 30;
		Make("GameWorld", 0, 0, Z, 1, null).AddComponent<GameWorld>();
		GameObject satellite = Make("Satellite", -40, -20, Z + 30, 1, null);
		satellite.AddComponent<GravityActor>().attractor = Make("Well", -40, -40, Z + 30, 1, null).AddComponent<GravityWell>();
		satellite.AddComponent<Rigidbody>();
	}

	private static GameObject Make(string name, float x, float y, float z, float scale, GameObject parent)
	{
		GameObject made = new GameObject(name);
		if(parent != null)
			made.transform.parent = parent.transform;
		made.transform.localPosition = new Vector3(x, y, z);
		made.transform.localScale = new Vector3(scale, scale, scale);
		return made;
	}

	private static GameObject Planet(string name, float x, float y, float size)
	{
		GameObject planet = Make(name, x, y, Z, size, null);
		planet.tag = "Bubble";
		planet.AddComponent<Bubble>().maxZ = 10;
		planet.AddComponent<SphereCollider>();
		return planet;
	}

	private static FPlane Plane(string name, float z, float parallax)
	{
		GameObject plane = Make(name, 0, 0, z, 100, null);
		plane.AddComponent<MeshRenderer>();
		FPlane f = plane.AddComponent<FPlane>();
		f.ParallaxSpeed = new Vector2(parallax, parallax);
		return f;
	}
}
