// Stand-in for the Unity engine's textures, components and services: only the members that the
// scripts call. Nothing is drawn and no sound is heard; each keeps the state that its calls set.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Pixels are kept row by row from the bottom: index y * width + x.
	/// </summary>
	public class Texture2D : Object {
		public int width { get; }
		public int height { get; }
		readonly Color[] pixels;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		// Single pixels outside the texture wrap round, as with Unity's default wrap mode.
		int Index(int x, int y) => (y % height + height) % height * width + (x % width + width) % width;
		public Color GetPixel(int x, int y) => pixels[Index(x, y)];
		public void SetPixel(int x, int y, Color color) {
			pixels[Index(x, y)] = color;
		}

		public Color[] GetPixels() => (Color[])pixels.Clone();
		public void SetPixels(Color[] colors) {
			SetPixels(0, 0, width, height, colors, 0);
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight, int miplevel) {
			Check(x, y, blockWidth, blockHeight);
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++) {
				Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
			}
			return block;
		}

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel) {
			Check(x, y, blockWidth, blockHeight);
			for (int j = 0; j < blockHeight; j++) {
				Array.Copy(colors, j * blockWidth, pixels, (y + j) * width + x, blockWidth);
			}
		}

		void Check(int x, int y, int blockWidth, int blockHeight) {
			if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > width || y + blockHeight > height) {
				throw new ArgumentException("Texture rectangle is out of bounds");
			}
		}

		public void Apply() {
		}
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { texture = texture };
		}
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class Animator : Behaviour {
	}

	/// <summary>
	/// A box of the given size centred on its object; the frame loop sends mouse events to it.
	/// </summary>
	public class Collider2D : Behaviour {
		public Vector2 size = new Vector2(1, 1);

		public bool OverlapPoint(Vector2 point) {
			return Math.Abs(point.x - transform.position.x) <= size.x / 2 && Math.Abs(point.y - transform.position.y) <= size.y / 2;
		}
	}

	/// <summary>
	/// Orthographic: the screen's height spans twice orthographicSize world units.
	/// </summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main => Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float unit = 2 * orthographicSize / Screen.height;
			return transform.position + new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, position.z);
		}
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 600;
	}

	/// <summary>
	/// The host sets the pointer: its screen position and whether button 0 is held.
	/// </summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseHeld;

		public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
	}

	public static class Time {
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	/// <summary>
	/// Scenes are not written, so loading a level records its name and destroys every root object
	/// that DontDestroyOnLoad did not keep.
	/// </summary>
	public static class Application {
		public static string loadedLevelName;

		public static void LoadLevel(string name) {
			Debug.Log("LoadLevel " + name);
			loadedLevelName = name;
			Engine.objects.Where(g => !g.kept && g.transform.parent == null).ToList().ForEach(g => g.Remove());
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) {
			ints[key] = value;
		}
	}

	public class AudioClip : Object {
		public float length;
	}

	/// <summary>
	/// Plays nothing aloud: a clip counts as playing for its length, and a looped one plays on.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		float end = -1;

		public bool isPlaying => loop ? end >= 0 : Time.time < end;

		public void Play() {
			end = clip == null ? -1 : Time.time + clip.length;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) {
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public readonly Type type;

		public RequireComponent(Type type) {
			this.type = type;
		}
	}
}

namespace UnityEngine.UI {
	/// <summary>
	/// Only the fill of a filled image; it stays within 0..1.
	/// </summary>
	public class Image : Behaviour {
		float fill = 1;
		public float fillAmount {
			get { return fill; }
			set { fill = Mathf.Clamp01(value); }
		}
	}
}
