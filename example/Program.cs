// The host's part for the drawing scene, which Unity would load from a scene file: a main camera,
// the AudioManager and a canvas, built in code. The art is missing, so the picture (a white
// disc), the cover (a red disc) and the stamp (a green disc) are plain shapes made here.
// Usage: dotnet run --project example -- MODE X,Y [X,Y ...]
// The points are screen pixels; the screen is 800 by 600, and the canvas lies at its centre.
using System;
using System.Linq;
using UnityEngine;

public static class DrawingScene {
	public const float FrameTime = 0.02f;

	public static Texture2D Disc(int size, float radius, Color color) {
		Texture2D texture = new Texture2D(size, size);
		for (int x = 0; x < size; x++) {
			for (int y = 0; y < size; y++) {
				float dx = x + 0.5f - size / 2f, dy = y + 0.5f - size / 2f;
				texture.SetPixel(x, y, dx * dx + dy * dy <= radius * radius ? color : new Color(0, 0, 0, 0));
			}
		}
		return texture;
	}

	/// <summary>
	/// Builds the scene and runs its first frame with the pointer up, which sets up the canvas.
	/// </summary>
	public static DrawnFinal Build(DrawnFinal.MODE mode) {
		new GameObject("Main Camera").AddComponent<Camera>();
		new GameObject("AudioManager").AddComponent<AudioManager>();
		GameObject canvas = new GameObject("Canvas");
		SpriteRenderer render = canvas.AddComponent<SpriteRenderer>();
		// TEXT reveals the cover on a blank canvas; the other modes act on the picture.
		if (mode != DrawnFinal.MODE.TEXT) {
			render.sprite = Sprite.Create(Disc(128, 50, new Color(1, 1, 1)), new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f));
		}
		DrawnFinal drawn = canvas.AddComponent<DrawnFinal>();
		drawn.mode = mode;
		drawn.coverTex = Disc(128, 50, new Color(1, 0, 0));
		drawn.muc = Disc(16, 8, new Color(0, 1, 0));
		drawn.myColor = new Color(0, 0, 1);
		drawn.R = 10;
		drawn.fixCicle = 100;
		drawn.winEffect = new GameObject("WinEffect");
		Engine.Frame(FrameTime);
		return drawn;
	}

	/// <summary>
	/// Holds the pointer down through the screen points, a frame each, then lets it go.
	/// </summary>
	public static void Stroke(params Vector3[] points) {
		Input.mouseHeld = true;
		foreach (Vector3 point in points) {
			Input.mousePosition = point;
			Engine.Frame(FrameTime);
		}
		Input.mouseHeld = false;
		Engine.Frame(FrameTime);
	}

	static void Main(string[] args) {
		DrawnFinal drawn = Build(Enum.Parse<DrawnFinal.MODE>(args[0]));
		Texture2D canvas = drawn.GetComponent<SpriteRenderer>().sprite.texture;
		Color[] before = canvas.GetPixels();
		Stroke(args.Skip(1).Select(a => a.Split(',')).Select(p => new Vector3(float.Parse(p[0]), float.Parse(p[1]))).ToArray());
		Color[] after = canvas.GetPixels();
		Console.WriteLine("changed pixels: " + Enumerable.Range(0, after.Length).Count(i => after[i] != before[i]));
		Console.WriteLine("finished: " + Engine.objects.Any(g => g.name == "WinEffect(Clone)"));
		// One character a 4 by 8 block: '.' transparent, 'o' white, '#' any other colour.
		for (int y = canvas.height - 4; y >= 0; y -= 8) {
			Console.WriteLine(string.Concat(Enumerable.Range(0, canvas.width / 4).Select(x => canvas.GetPixel(x * 4 + 2, y)).Select(c => c.a < 0.1f ? '.' : c.r + c.g + c.b > 2.7f ? 'o' : '#')));
		}
	}
}
