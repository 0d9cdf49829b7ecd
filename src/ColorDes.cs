using UnityEngine;

/// <summary>
/// Colour helpers for DrawnFinal's bordered modes.
/// </summary>
public static class ColorDes {
	// A device's textures keep 8 bits a channel, so paint read back is seldom bit-equal to the
	// colour that was painted. One step of 8 bits is 1/255.
	const float tolerance = 1f / 255f;

	/// <summary>
	/// Whether the pixel holds the same paint as the colour: r, g and b within the tolerance.
	/// </summary>
	public static bool Compare (Color pixel, Color color) {
		return Mathf.Abs (pixel.r - color.r) <= tolerance && Mathf.Abs (pixel.g - color.g) <= tolerance && Mathf.Abs (pixel.b - color.b) <= tolerance;
	}

	/// <summary>
	/// A pixel painted again with its own colour shows that colour full, unlike the lighter, partly
	/// transparent bands beside it.
	/// </summary>
	public static Color ColorFaceUp (Color color) {
		color.a = 1;
		return color;
	}
}
