// Stand-in for the Unity engine's rendering and sound: renderers, materials, textures, cameras,
// GUI, Graphics and audio, written from what the game's scripts call. Nothing is drawn or heard:
// materials keep the values set on them, GUI and Graphics keep what the frame drew through them,
// and a sound plays for its clip's length in game time.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material own;

		public bool enabled { get; set; } = true;

		// Made on first use, this renderer's own.
		public Material material
		{
			get { return own ?? (own = new Material(null)); }
			set { own = value; }
		}

		public Material[] materials { get { return new[] { material }; } }
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material(Shader shader) { }

		public int renderQueue { get; set; } = 2000;

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		private T Get<T>(string name)
		{
			object value;
			return properties.TryGetValue(name, out value) ? (T)value : default(T);
		}

		public void SetFloat(string name, float value) { properties[name] = value; }
		public float GetFloat(string name) { return Get<float>(name); }
		public void SetTexture(string name, Texture value) { properties[name] = value; }
		public Texture GetTexture(string name) { return Get<Texture>(name); }
		public void SetTextureOffset(string name, Vector2 offset) { properties[name + "_Offset"] = offset; }
		public Vector2 GetTextureOffset(string name) { return Get<Vector2>(name + "_Offset"); }
	}

	public class Shader : Object { }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { }
	}

	public class MovieTexture : Texture
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}
	}

	public static class Graphics
	{
		// The materials that this frame's image went through.
		public static readonly List<Material> blitted = new List<Material>();

		public static void Blit(Texture source, RenderTexture dest, Material mat)
		{
			blitted.Add(mat);
		}
	}

	public static class GUI
	{
		// The textures drawn this frame, with the colour each was drawn in.
		public static readonly List<KeyValuePair<Texture, Color>> drawn = new List<KeyValuePair<Texture, Color>>();

		public static Color color = Color.white;
		public static int depth;

		public static void DrawTexture(Rect position, Texture image)
		{
			drawn.Add(new KeyValuePair<Texture, Color>(image, color));
		}
	}

	public class Camera : Behaviour
	{
		// The camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach(Camera c in Object.FindObjectsOfType(typeof(Camera)))
					if(c.gameObject.tag == "MainCamera")
						return c;
				return null;
			}
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		// In seconds.
		public float length { get; private set; }
	}

	public class AudioSource : Behaviour
	{
		private float startTime;
		private bool started;

		public AudioClip clip;
		public bool loop;
		public float volume = 1;

		public bool isPlaying
		{
			get { return started && clip != null && (loop || Time.time - startTime < clip.length); }
		}

		public void Play()
		{
			started = true;
			startTime = Time.time;
		}
	}
}
