// Stands in for the rest of the Unity API the game calls: Application, Time, Screen, Input (set by the driver), Debug,
// Resources, SystemInfo, Camera, 2D colliders, renderers, sound, particles, Animation, textures, sprites and materials.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, WindowsEditor, IPhonePlayer, Android }
	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum TextureFormat { RGB24 }
	public enum TextureWrapMode { Repeat }

	public static class Application
	{
		public static string dataPath { get { return Engine.dataPath; } }
		public static string persistentDataPath { get { return Engine.persistentDataPath; } }
		/// <summary>
		/// Always Android in this stub, unlike Unity, where platform reports the platform the game
		/// is actually running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string loadedLevelName { get; internal set; }
		// The scene is swapped at the end of the frame.
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void Quit() { Engine.quit = true; Console.WriteLine("Application.Quit"); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)Engine.now; } }
	}

	public static class Screen
	{
		public static int width { get { return Engine.screenWidth; } }
		public static int height { get { return Engine.screenHeight; } }
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	// The driver's tap is also the phone's one finger (touch 0), as on a device.
	public static class Input
	{
		static Vector3 nextPos, pos, lastPos;
		static bool nextHeld, held, wasHeld;
		static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();

		public static void SetMouse(Vector3 position, bool held) { nextPos = position; nextHeld = held; }
		public static void PressKey(KeyCode key) { nextKeys.Add(key); }
		internal static void NextFrame()
		{
			lastPos = pos; wasHeld = held;
			pos = nextPos; held = nextHeld;
			keys = nextKeys;
			nextKeys = new HashSet<KeyCode>();
		}
		internal static void Reset() { nextPos = pos = lastPos = Vector3.zero; nextHeld = held = wasHeld = false; nextKeys.Clear(); keys.Clear(); }

		public static Vector3 mousePosition { get { return pos; } }
		/// <summary>
		/// Only button 0 is ever down in this stub; Unity also reports the right and middle mouse
		/// buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static int touchCount { get { return held || wasHeld ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (index >= touchCount) throw new ArgumentException("Index out of bounds.");
			TouchPhase ph = !held ? TouchPhase.Ended : !wasHeld ? TouchPhase.Began : pos != lastPos ? TouchPhase.Moved : TouchPhase.Stationary;
			return new Touch { fingerId = 0, position = pos, phase = ph };
		}
		public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) }; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Resources
	{
		// Text from the files that ship with the game; art and sound are missing, so they come as blanks.
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			string file = Engine.dataPath + "/Resources/" + path + ".txt";
			Object o = null;
			// Text is read from a .txt file under dataPath; a clip or texture comes back as a
			// blank even with no file behind it, where Unity returns null for a missing asset.
			if ((type == typeof(Object) || type == typeof(TextAsset)) && File.Exists(file)) o = new TextAsset { text = File.ReadAllText(file) };
			else if (type == typeof(AudioClip)) o = new AudioClip();
			else if (type == typeof(Texture) || type == typeof(Texture2D)) o = new Texture2D();
			if (o != null) o.name = Path.GetFileName(path);
			return o;
		}
		/// <summary>
		/// Both unloads do nothing here, unlike Unity, which frees the asset's memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }
		public static void UnloadUnusedAssets() { }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get { return Engine.deviceId ?? (File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName); }
		}
		public static string deviceName { get { return Environment.MachineName; } }
	}

	// Orthographic: orthographicSize is half the height of its viewport in world units; the camera looks along +z.
	public class Camera : Behaviour
	{
		internal static Camera fallback;
		public float orthographicSize = 1;
		public Rect rect = new Rect(0, 0, 1, 1);
		public Color backgroundColor;

		/// <summary>
		/// Unity returns the first enabled camera tagged MainCamera, or null; this stub takes any
		/// enabled, active camera, and otherwise a hidden fallback, so it never gives null.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.AllLive())
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.activeInHierarchy) return c;
				}
				if (fallback == null)
				{
					GameObject go = new GameObject("Main Camera");
					Engine.roots.Remove(go);
					go.asset = true;
					fallback = go.AddComponent<Camera>();
				}
				return fallback;
			}
		}

		float UnitsPerPixel { get { return 2 * orthographicSize / (rect.height * Screen.height); } }
		Vector2 Center { get { return new Vector2((rect.x + rect.width / 2) * Screen.width, (rect.y + rect.height / 2) * Screen.height); } }
		/// <summary>
		/// Camera rotation is ignored in this stub, while Unity's conversion uses the camera's full
		/// transform.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Center.x) * UnitsPerPixel, c.y + (p.y - Center.y) * UnitsPerPixel, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(Center.x + (p.x - c.x) / UnitsPerPixel, Center.y + (p.y - c.y) / UnitsPerPixel, p.z - c.z);
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public abstract bool OverlapPoint(Vector2 point);
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 center;
		public Vector2 size = new Vector2(1, 1);
		/// <summary>
		/// Rotation is ignored here, while Unity's box turns with its transform.
		/// </summary>
		public override bool OverlapPoint(Vector2 point)
		{
			Vector3 s = transform.lossyScale, p = transform.position;
			return Math.Abs(point.x - (p.x + center.x * s.x)) <= Math.Abs(size.x * s.x) / 2 && Math.Abs(point.y - (p.y + center.y * s.y)) <= Math.Abs(size.y * s.y) / 2;
		}
	}
	public class CircleCollider2D : Collider2D
	{
		public Vector2 center;
		public float radius = 0.5f;
		public override bool OverlapPoint(Vector2 point)
		{
			Vector3 s = transform.lossyScale, p = transform.position;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			return (point - new Vector2(p.x + center.x * s.x, p.y + center.y * s.y)).magnitude <= r;
		}
	}

	public abstract class Renderer : Component { public bool enabled { get; set; } = true; }
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	// Sound, particles and animations have no output here: they only count as playing for a while.
	public class AudioClip : Object
	{
		internal float m_length = 1;
		public float length { get { return m_length; } }
	}
	public class AudioSource : Behaviour
	{
		float start = -1;
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying { get { return start >= 0 && clip != null && (loop || Time.time < start + clip.length); } }
		public void Play() { start = Time.time; }
		public void Stop() { start = -1; }
	}
	public class ParticleSystem : Component
	{
		float end = -1;
		public bool isPlaying { get { return Time.time < end; } }
		public void Play() { end = Time.time + 1; }
		public void Stop() { end = -1; }
		public void Clear() { }
	}
	public class Animation : Behaviour
	{
		float end = -1;
		string playing;
		public bool isPlaying { get { return Time.time < end; } }
		public bool Play() { return Play("clip"); }
		/// <summary>
		/// Always returns true and plays for half a second, even for a clip the object lacks, where
		/// Unity returns false.
		/// </summary>
		public bool Play(string animation) { playing = animation; end = Time.time + 0.5f; return true; }
		public void Stop() { end = -1; playing = null; }

		// At a clip's end its animation event, which the Host names in SceneValues ("Class.clip" -> "method"; Play()
		// plays the clip "clip"), calls that method on the nearest script of that Class on this object or above it.
		internal void Tick()
		{
			if (playing == null || Time.time < end) return;
			string clip = playing;
			playing = null;
			for (Transform t = transform; t != null; t = t.parent)
				foreach (Component c in t.gameObject.components.ToArray())
				{
					object method;
					if (c is MonoBehaviour && Engine.SceneValues.TryGetValue(c.GetType().Name + "." + clip, out method) && method is string) { Engine.Send((MonoBehaviour)c, (string)method, null); return; }
				}
		}
	}

	public class TextAsset : Object { public string text { get; internal set; } }
	/// <summary>
	/// Never null in this stub, unlike Unity, which returns null for a shader it cannot find.
	/// </summary>
	public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }
	public class Material : Object
	{
		public Shader shader;
		internal Material() { }
		public Material(Shader shader) { this.shader = shader; }
	}
	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
	}

	public abstract class Texture : Object
	{
		internal int m_width, m_height;
		public int width { get { return m_width; } }
		public int height { get { return m_height; } }
		public TextureWrapMode wrapMode { get; set; }
	}
	// Holds its pixels; LoadImage reads the size of a PNG or JPEG (the art here is blank placeholders), not its pixels.
	public class Texture2D : Texture
	{
		Color[] pixels;
		public TextureFormat format { get; private set; }
		internal Texture2D() : this(64, 64, TextureFormat.RGB24, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { Resize(width, height); this.format = format; }
		void Resize(int w, int h) { m_width = w; m_height = h; pixels = new Color[w * h]; }

		public bool LoadImage(byte[] data)
		{
			int w = 0, h = 0;
			if (data.Length > 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				w = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
				h = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			}
			else if (data.Length > 4 && data[0] == 0xFF && data[1] == 0xD8)
				for (int i = 2; i + 8 < data.Length && data[i] == 0xFF; i += 2 + (data[i + 2] << 8 | data[i + 3]))
				{
					int m = data[i + 1];
					if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC) { h = data[i + 5] << 8 | data[i + 6]; w = data[i + 7] << 8 | data[i + 8]; break; }
				}
			if (w <= 0 || h <= 0) { Resize(8, 8); return false; }
			Resize(w, h);
			return true;
		}
		public Color GetPixel(int x, int y)
		{
			// Coordinates are always clamped here, while Unity repeats them when wrapMode is
			// Repeat.
			x = Math.Min(Math.Max(x, 0), width - 1);
			y = Math.Min(Math.Max(y, 0), height - 1);
			return pixels[y * width + x];
		}
		public Color GetPixelBilinear(float u, float v)
		{
			float x = u * width - 0.5f, y = v * height - 0.5f;
			int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
			float fx = x - x0, fy = y - y0;
			return Mix(Mix(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx), Mix(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx), fy);
		}
		static Color Mix(Color a, Color b, float t) { return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t); }
		public Color[] GetPixels(int miplevel) { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] colors, int miplevel) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
		public void Apply() { }
	}
}
