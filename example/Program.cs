using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Does the engine's part: builds the scene, runs it at 60 frames a game second with the buttons
// held that the command line names, and prints a line a game second of what the screen shows.
//   dotnet run --project example -- SECONDS [BUTTON@FROM[-TO] ...]
// A button (Jump, Left, Right, escape) is held from FROM to TO, or for one frame at FROM.
public static class Program
{
	public static int Main(string[] args)
	{
		Level.Build();
		foreach(string name in new[] { "Launch", "Chorus", "Middle", "Final", "Inner" })
			GameObject.Find(name).AddComponent<TouchLine>();
		Play(args.Length > 0 ? Number(args[0]) : 60, args.Skip(1), () => Console.WriteLine(Screenful()));
		Console.WriteLine(Application.quitCalled ? "quit" : "stopped");
		return 0;
	}

	// Runs the built scene until the given game time or a quit, with the buttons that the holds
	// name, calling back each game second and at the quit.
	public static void Play(float seconds, IEnumerable<string> holds, Action everySecond)
	{
		List<string[]> spans = holds.Select(a => a.Split('@', '-')).ToList();
		while(Time.time < seconds - 0.001f && !Application.quitCalled)
		{
			float now = Time.time;
			Frame(spans.Where(h => now >= Number(h[1]) - 0.001f && now < (h.Length > 2 ? Number(h[2]) : Number(h[1]) + 0.01f)).Select(h => h[0]).ToArray());
			if(Mathf.Abs(Time.time - (float)Math.Round(Time.time)) < 0.001f || Application.quitCalled)
				everySecond();
		}
	}

	// One frame with these buttons and keys held down.
	public static void Frame(params string[] held)
	{
		Input.Hold(held);
		Engine.Frame();
	}

	public static void Run(float seconds, params string[] held)
	{
		for(int i = 0; i < Math.Round(seconds * Engine.FramesPerSecond); i++)
			Frame(held);
	}

	private static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	private static string Screenful()
	{
		GameObject player = GameObject.Find("Player");
		GravityActor gravity = player.GetComponent<GravityActor>();
		Transform camera = GameObject.Find("Camera").transform;
		Quaternion roll = camera.Find("MainCamera").localRotation;
		Transform sound = GameObject.Find("SoundManager").transform;
		Pixelated pixels = GameObject.Find("MainCamera").GetComponent<Pixelated>();
		GameObject home = GameObject.Find("Home");
		Transform sky = GameObject.Find("Sky").transform;
		Material stars = GameObject.Find("Stars").GetComponent<Renderer>().material;
		Transform satellite = GameObject.Find("Satellite").transform;
		string[] staged = { "PartC", "Stage 4", "Stage 5" };
		return string.Format(CultureInfo.InvariantCulture,
			"{0,5:0.0}s player {1} {2} size {3:0.00} speed {4:0.0} max {5:0} | camera {6} z {7:0.0} roll {8:0} | fade {9} | music {10} {11:0.000} | flash {12:0.00} | pixels {13:0}{14} | effects {15} | rings {16} trail {17} particles {18:0} | planets {19} home {20:0.00} spin {21:0} | sky {22:0.00} z {23:0} stars {24} {25} | well {26:0.0} comet {27} moon {28} | titles {29} staged {30} credits {31}",
			Time.time, Flat(player.transform.position), gravity.Grounded ? "grounded" : "flying", player.transform.localScale.x,
			player.GetComponent<Rigidbody>().velocity.magnitude, gravity.MaxSpeed,
			Flat(camera.position), camera.position.z, 2 * Math.Atan2(roll.z, roll.w) * Mathf.Rad2Deg,
			GUI.drawn.Count > 0 ? string.Join(" ", GUI.drawn.Select(d => d.Key.name + " " + d.Value.a.ToString("0.00", CultureInfo.InvariantCulture))) : "none",
			sound.Find("Music").audio.isPlaying ? "loop" : sound.Find("MusicStart").audio.isPlaying ? "start" : "off", sound.Find("Music").audio.volume,
			GameObject.Find("Foreground").GetComponent<Renderer>().material.GetFloat("_Blend2"),
			pixels.pixelHeight, pixels.enabled ? "" : " off", Graphics.blitted.Count,
			UnityEngine.Object.FindObjectsOfType(typeof(Ring)).Length, GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "Segment"),
			UnityEngine.Object.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>().Where(b => b.gameObject.name == "Particle").Average(b => b.velocity.magnitude),
			GameObject.FindGameObjectsWithTag("Bubble").Length, home ? home.transform.localScale.x : 0, home ? 2 * Math.Atan2(home.transform.rotation.z, home.transform.rotation.w) * Mathf.Rad2Deg : 0,
			GameObject.Find("Sky").GetComponent<Renderer>().material.GetFloat("_Blend"), sky.position.z,
			Flat(stars.GetTextureOffset("_MainTex")), ((MovieTexture)stars.mainTexture).isPlaying ? "playing" : "still",
			(satellite.position - GameObject.Find("Well").transform.position).magnitude,
			Flat(GameObject.Find("Comet").transform.position), Flat(GameObject.Find("Moon").transform.position),
			new[] { "Jordan", "presents", "Casey", "birth" }.Count(n => GameObject.Find(n)),
			staged.Sum(n => Enumerable.Range(0, GameObject.Find(n).transform.GetChildCount()).Count(i => GameObject.Find(n).transform.GetChild(i).gameObject.active)),
			Enumerable.Range(1, 3).Count(i => GameObject.Find("How" + i).GetComponent<MeshRenderer>().enabled));
	}

	private static string Flat(Vector2 v)
	{
		return string.Format(CultureInfo.InvariantCulture, "({0:0.0},{1:0.0})", v.x, v.y);
	}
}

// Prints a line when something touches the trigger it is on.
public class TouchLine : MonoBehaviour
{
	void OnCollisionEnter(Collision c)
	{
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,6:0.00}s {1} touched by {2}", Time.time, name, c.gameObject.name));
	}
}
