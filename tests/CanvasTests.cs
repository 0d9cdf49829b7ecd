/*
 * Drives the drawing scene end to end: each test builds a DrawnFinal in one mode with
 * DrawingScene.Build, moves the pointer through world points with Stroke or the helpers inherited
 * from Host, then reads the canvas texture back pixel by pixel. The expected coordinates follow
 * from the mapping in the class summary and from R, so changing R, the disc sizes or the screen
 * size moves them. Build adds to the shared Engine.objects, so a second build in one test comes
 * after Engine.Clear.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using MODE = DrawnFinal.MODE;

/// <summary>
/// The drawing scene as the example builds it: a 128 pixel canvas at the centre, 100 pixels a
/// world unit, R 10, so a world point (x, y) lands on pixel (100x + 59, 100y + 59). The picture is
/// a white disc, the cover a red one, both of radius 50; myColor is blue.
/// </summary>
public class CanvasTests : Host {
	/// <summary>
	/// Assert.Equal compares these through Color.Equals, which uses Color's ==, so a pixel matches
	/// when its channels are within the 1e-5 tolerance, not bit for bit.
	/// </summary>
	static readonly Color White = new Color(1, 1, 1), Red = new Color(1, 0, 0), Green = new Color(0, 1, 0), Blue = new Color(0, 0, 1);

	static Texture2D Canvas(DrawnFinal drawn) => drawn.GetComponent<SpriteRenderer>().sprite.texture;

	// From pixel (39, 64) to (79, 64).
	static void Line(float y = 0.05f) => DrawingScene.Stroke(At(-0.2f, y), At(0.2f, y));

	[Fact]
	public void Canvas_CopiesThePicture_OrStartsBlankAtTheCoverSize_AndARebuildFollowsTheCover() {
		DrawnFinal picture = DrawingScene.Build(MODE.CO);
		Assert.Equal(DrawingScene.Disc(128, 50, White).GetPixels(), Canvas(picture).GetPixels());
		// A picture needs no cover to be painted.
		picture.coverTex = null;
		Line();
		Assert.Equal(Blue, Canvas(picture).GetPixel(70, 64));
		// Build adds another camera and canvas to Engine.objects, and Camera.main takes the first
		// active camera, so the first scene is cleared before the TEXT scene is built.
		Engine.Clear();
		DrawnFinal drawn = DrawingScene.Build(MODE.TEXT);
		Assert.All(Canvas(drawn).GetPixels(), c => Assert.Equal(new Color(1, 1, 1, 0.002f), c));
		drawn.setCoverText(DrawingScene.Disc(64, 30, Red));
		Engine.Frame(DrawingScene.FrameTime);
		Assert.Equal(64, Canvas(drawn).width);
		Assert.All(Canvas(drawn).GetPixels(), c => Assert.Equal(new Color(1, 1, 1, 0.002f), c));
	}

	[Fact]
	public void Text_RevealsTheCoverWithinROfTheStroke() {
		DrawnFinal drawn = DrawingScene.Build(MODE.TEXT);
		Line();
		// Row 73 is 9 rows from the stroke on row 64 and shows the cover; row 74, 10 rows off,
		// keeps the blank alpha, so the reveal reaches less than R.
		Assert.Equal(Red, Canvas(drawn).GetPixel(70, 73));
		Assert.Equal(0.002f, Canvas(drawn).GetPixel(70, 74).a);
		// A single point, at pixel (59, 89), reveals a disc and not its bounding square.
		DrawingScene.Stroke(At(0, 0.3f));
		Assert.Equal(Red, Canvas(drawn).GetPixel(59, 89));
		// (50, 80) is 9 pixels off the point each way: inside the square of side 2R, but about
		// 12.7 from the point, beyond R.
		Assert.Equal(0.002f, Canvas(drawn).GetPixel(50, 80).a);
	}

	[Theory]
	[InlineData(MODE.CO, 10)]
	[InlineData(MODE.BIGCO, 31)]
	public void ColourModes_PaintMyColorAsFarAsTheirReach(MODE mode, int reach) {
		DrawnFinal drawn = DrawingScene.Build(mode);
		DrawingScene.Stroke(At(-0.3f, 0.05f), At(0.3f, 0.05f));
		// The stroke runs from pixel (29, 64) to (89, 64); CO paints through row 73 and stops at
		// 74, BIGCO through row 94 and stops at 95, which is still inside the white disc.
		Assert.Equal(Blue, Canvas(drawn).GetPixel(75, 64 + reach - 1));
		Assert.Equal(White, Canvas(drawn).GetPixel(75, 64 + reach));
	}

	[Fact]
	public void ColourModes_LeaveTransparentPixelsOfThePictureAlone() {
		DrawnFinal drawn = DrawingScene.Build(MODE.CO);
		DrawingScene.Stroke(At(-0.5f, 0.05f), At(-0.3f, 0.05f));
		// Pixel 12 lies 51.5 from the disc's centre at 64, past its radius of 50, so it stays
		// transparent under the stroke; pixel 20, 43.5 off, is in the disc and turns blue.
		Assert.Equal(0, Canvas(drawn).GetPixel(12, 64).a);
		Assert.Equal(Blue, Canvas(drawn).GetPixel(20, 64));
	}

	[Fact]
	public void Sevel_ChangesMyColorEveryTwentiethOfASecond() {
		DrawnFinal drawn = DrawingScene.Build(MODE.SEVEL);
		Color first = drawn.myColor;
		Run(0.06f);
		Assert.NotEqual(first, drawn.myColor);
	}

	[Fact]
	public void YellowBound_PaintsAYellowRim_ButKeepsPixelsAlreadyInMyColor() {
		DrawnFinal drawn = DrawingScene.Build(MODE.YELLOWBOUND);
		Line();
		Assert.Equal(Blue, Canvas(drawn).GetPixel(70, 68));
		Assert.Equal(Color.yellow, Canvas(drawn).GetPixel(70, 73));
		// Pixel row 66 now lies in the rim of a stroke along row 75.
		Line(0.16f);
		// Row 66 already held myColor, so the rim leaves it blue; row 83, 8 rows above the new
		// stroke, held none and turns yellow.
		Assert.Equal(Blue, Canvas(drawn).GetPixel(70, 66));
		Assert.Equal(Color.yellow, Canvas(drawn).GetPixel(70, 83));
	}

	[Fact]
	public void InvisionBound_PaintsLighterBands_AndShowsMyColorFullWhenPaintedAgain() {
		DrawnFinal drawn = DrawingScene.Build(MODE.INVISIONBOUND);
		Line();
		Assert.Equal(Blue, Canvas(drawn).GetPixel(70, 64));
		// Row 68 is 4 rows off the stroke, row 71 is 7; blue channels above 1 hold because the
		// texture keeps colours as set, without clamping.
		Assert.Equal(new Color(0.1f, 0.1f, 1.1f, 0.8f), Canvas(drawn).GetPixel(70, 68));
		Assert.Equal(new Color(0.2f, 0.2f, 1.2f, 0.5f), Canvas(drawn).GetPixel(70, 71));
		// Row 64 is in the first band of a stroke along row 69.
		Line(0.1f);
		Assert.Equal(Blue, Canvas(drawn).GetPixel(70, 64));
	}

	[Fact]
	public void Del_ErasesNearTheStroke() {
		DrawnFinal drawn = DrawingScene.Build(MODE.DEL);
		Line();
		Assert.Equal(0, Canvas(drawn).GetPixel(70, 64).a);
		Assert.Equal(White, Canvas(drawn).GetPixel(70, 79));
	}

	[Fact]
	public void AddText_StampsMucCentredOnThePoint_KeepingTheCanvasUnderItsTransparentPixels() {
		DrawnFinal drawn = DrawingScene.Build(MODE.ADDTEXT);
		DrawingScene.Stroke(At(0, 0));
		// Centred on pixel (64, 64), the 16 pixel stamp covers 56 to 71 each way; (56, 56) is its
		// corner, 7.5 and 7.5 from the centre, outside the disc of radius 8, so the white canvas
		// stays.
		Assert.Equal(Green, Canvas(drawn).GetPixel(64, 64));
		Assert.Equal(White, Canvas(drawn).GetPixel(56, 56));
		// Near the left edge, at pixel 4, the stamp narrows to stay on the canvas; beyond the
		// right edge nothing is stamped.
		DrawingScene.Stroke(At(-0.6f, 0));
		Assert.Equal(Green, Canvas(drawn).GetPixel(7, 64));
		// No assert follows: the stroke passes if it throws nothing, while the stub texture's
		// block reads and writes throw ArgumentException for any rectangle past the edge.
		DrawingScene.Stroke(At(0.7f, 0));
	}

	[Fact]
	public void FinishedPicture_ShowsTheWin_SwapsPensToErase_AndResetsAWipedCanvas() {
		DrawnFinal drawn = DrawingScene.Build(MODE.TEXT);
		drawn.R = 60;
		drawn.myPen = new GameObject("pen");
		drawn.pen1 = new GameObject("pen1").transform;
		Pointer(At(0, 0), true);
		Pointer(At(0.6f, 0.6f), true);
		Assert.Contains(Engine.objects, g => g.name == "WinEffect(Clone)");
		Assert.False(drawn.myPen.activeSelf);
		Assert.Equal(drawn.coverTex.GetPixels(), Canvas(drawn).GetPixels());
		Pointer(At(0.6f, 0.6f), true);
		Input.mouseHeld = false;
		Assert.Same(drawn.pen1, drawn.pen);
		Run(0.4f);
		Assert.Equal(MODE.TEXT, drawn.mode);
		// The switch to DEL comes after 0.4 s of running but within 0.6 s.
		Run(0.2f);
		Assert.Equal(MODE.DEL, drawn.mode);
		drawn.pen1.position = new Vector3(0.6f, 0.6f);
		// With the pen over the picture in DEL, one frame wipes the canvas back to blank.
		Engine.Frame(DrawingScene.FrameTime);
		Assert.All(Canvas(drawn).GetPixels(), c => Assert.Equal(new Color(1, 1, 1, 0.002f), c));
	}

	[Fact]
	public void FillCheck_AllowsAtMostTenPercentOfTheCoverToDiffer() {
		DrawnFinal drawn = DrawingScene.Build(MODE.TEXT);
		Texture2D cover = DrawingScene.Disc(10, 10, Red);
		drawn.setCoverText(cover);
		Engine.Frame(DrawingScene.FrameTime);
		drawn.changeAllText(cover);
		// The 10 by 10 cover is all red, since a disc of radius 10 reaches every pixel. The loop
		// whitens row 0 and pixel (0, 1): 11 of 100 differ, over 10 percent; restoring (0, 1)
		// leaves 10, which passes.
		for (int i = 0; i < 11; i++) {
			Canvas(drawn).SetPixel(i % 10, i / 10, White);
		}
		Assert.False(drawn.checkFill());
		Canvas(drawn).SetPixel(0, 1, Red);
		Assert.True(drawn.checkFill());
	}

	[Fact]
	public void StrokeStart_IsSetBySetFromAndSetCanFill() {
		DrawnFinal drawn = DrawingScene.Build(MODE.CO);
		Pointer(At(0.3f, 0.05f), true);
		// setFrom takes the start in canvas pixels; the next held frame at pixel (89, 64) paints
		// from (29, 64), so (45, 64) turns blue.
		drawn.setFrom(new Vector3(29, 64));
		Pointer(At(0.3f, 0.05f), true);
		Assert.Equal(Blue, Canvas(drawn).GetPixel(45, 64));
		Input.mousePosition = At(-0.3f, 0.35f);
		// The pointer moves to pixel (29, 94) without a frame; setCanFill takes the start from it,
		// so the stroke to (89, 94) covers (45, 94).
		drawn.setCanFill(true);
		Pointer(At(0.3f, 0.35f), true);
		Assert.Equal(Blue, Canvas(drawn).GetPixel(45, 94));
	}

	[Fact]
	public void NewStroke_StartsAtItsOwnPoint_AfterARelease_OrAReset() {
		DrawnFinal drawn = DrawingScene.Build(MODE.CO);
		DrawingScene.Stroke(At(-0.3f, 0.05f));
		DrawingScene.Stroke(At(0.3f, 0.05f));
		Assert.Equal(White, Canvas(drawn).GetPixel(59, 64));
		Pointer(At(-0.3f, 0.35f), true);
		drawn.Reset();
		Pointer(At(0.3f, 0.35f), true);
		Assert.Equal(White, Canvas(drawn).GetPixel(59, 94));
	}

	[Fact]
	public void ThingsToCheck_NullPaints_EmptyBlocks_OtherwiseOneMustBeActive() {
		DrawnFinal drawn = DrawingScene.Build(MODE.CO);
		GameObject thing = new GameObject("thing");
		thing.SetActive(false);
		drawn.thing2Checks = new GameObject[0];
		Line();
		drawn.thing2Checks = new[] { thing };
		Line();
		// White shows that neither the stroke with an empty list nor the one with only an inactive
		// object painted.
		Assert.Equal(White, Canvas(drawn).GetPixel(70, 64));
		thing.SetActive(true);
		Line();
		Assert.Equal(Blue, Canvas(drawn).GetPixel(70, 64));
	}

	[Fact]
	public void PictureCalls_ReplaceThePicture_AndRemoveTheCanvas() {
		DrawnFinal drawn = DrawingScene.Build(MODE.CO);
		drawn.changeAllText(DrawingScene.Disc(16, 8, Green));
		Assert.Equal(Green, Canvas(drawn).GetPixel(8, 8));
		// White at (64, 64) shows the canvas is still larger than 16 pixels: GetPixel wraps, so a
		// 16 pixel canvas would read (0, 0), a transparent corner of the disc.
		Assert.Equal(White, Canvas(drawn).GetPixel(64, 64));
		Sprite sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
		drawn.SetText(sprite);
		Assert.Same(sprite, drawn.GetComponent<SpriteRenderer>().sprite);
		drawn.VisibleAnimator();
		Assert.DoesNotContain(drawn.gameObject, Engine.objects);
	}

	[Fact]
	public void PenTool_FollowsThePointer_ArmsTheCanvasesWhenShown_AndDisarmsThemWhenHidden() {
		DrawnFinal drawn = DrawingScene.Build(MODE.CO);
		ItemPrefabs tool = new GameObject("tool").AddComponent<ItemPrefabs>();
		Transform tip = new GameObject("tip").transform;
		tip.SetParent(tool.transform);
		tool.drawFinal = new[] { drawn };
		tool.texTure = DrawingScene.Disc(128, 50, Green);
		tool.type = ItemPrefabs.Type.TEXT;
		tool.gameObject.SetActive(false);
		// Hiding the tool disables the canvas; showing it enables it again and makes the tool's
		// child its pen.
		Assert.False(drawn.enabled);
		tool.gameObject.SetActive(true);
		Assert.True(drawn.enabled);
		Assert.Same(tip, drawn.pen);
		Pointer(At(0.3f, 0.05f), false);
		Pointer(At(0.3f, 0.05f), false);
		Near(new Vector3(0.3f, 0.05f, 10), tool.transform.position);
		Assert.Equal(Green, Canvas(drawn).GetPixel(89, 64));
		tool.type = ItemPrefabs.Type.DEL;
		tool.gameObject.SetActive(false);
		tool.gameObject.SetActive(true);
		// A hide and show passes the new type on, and DEL reaches the canvas as its mode.
		Assert.Equal(MODE.DEL, drawn.mode);
	}
}
