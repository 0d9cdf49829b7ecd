/*
 * Tests for motion and press-feedback components, each built on bare game objects and driven by
 * setting the pointer and stepping the engine through the helpers that Host inherits; the
 * constructor's camera makes the At screen points map back to world points. The checks cover how
 * far an eye moves toward the pointer, how a pop-up grows and spins, how a panel slides in, and
 * how a tween button handles presses.
 */
using UnityEngine;
using Xunit;

public class MotionTests : Host {
	public MotionTests() {
		// Built before each test, so pointer positions in screen pixels can be turned back into
		// world points.
		new GameObject("Main Camera").AddComponent<Camera>();
	}

	[Fact]
	public void Eye_Sits2HundredthsFromItsStartTowardThePointer() {
		// With no parent, the eye's local point (1, 0) is also its world point.
		GameObject eye = new GameObject("eye");
		eye.transform.localPosition = new Vector3(1, 0, 0);
		eye.AddComponent<MoveMat>();
		// An eye on a face at (2, 1) starts at the same world point.
		Transform face = new GameObject("face").transform;
		face.position = new Vector3(2, 1, 0);
		GameObject faceEye = new GameObject("faceEye");
		faceEye.transform.SetParent(face);
		faceEye.transform.localPosition = new Vector3(-1, -1, 0);
		faceEye.AddComponent<MoveMat>();
		// At(1, 2) is pixel (460, 420), straight above both eyes at world (1, 0).
		Pointer(At(1, 2), false);
		// Both eyes move 0.02 in local y toward the pointer. The face has no rotation or scale, so
		// its eye shows the same shift.
		Near(new Vector3(1, 0.02f, 0), eye.transform.localPosition);
		Near(new Vector3(-1, -0.98f, 0), faceEye.transform.localPosition);
	}

	[Fact]
	public void PopUp_GrowsToFullSizeWhileTurning1440DegreesInHalfASecond() {
		GameObject popUp = new GameObject("popUp");
		popUp.transform.localScale = Vector3.zero;
		popUp.AddComponent<PopUpScale>();
		// 0.27 seconds is just past half of the half second; the ranges allow for the frame step.
		Run(0.27f);
		Assert.InRange(popUp.transform.localScale.x, 0.45f, 0.55f);
		Assert.InRange(popUp.transform.rotation.eulerAngles.z, 650, 790);
		Run(0.3f);
		Near(new Vector3(1, 1, 0), popUp.transform.localScale);
		Near(new Vector3(0, 0, 1440), popUp.transform.rotation.eulerAngles);
	}

	[Theory]
	[InlineData(SetPosition.TypeMove.Ngang, -20, 2, 3, 2)]
	[InlineData(SetPosition.TypeMove.Doc, 5, 20, 5, 3)]
	public void SlideIn_StartsOffScreenAndReachesTargetMoveInOneSecond(SetPosition.TypeMove type, float startX, float startY, float endX, float endY) {
		GameObject panel = new GameObject("panel");
		panel.transform.position = new Vector3(5, 2, 0);
		SetPosition slide = panel.AddComponent<SetPosition>();
		slide.type = type;
		// For Ngang the panel ends at x = 3 and for Doc at y = 3, while its other axis stays as it
		// was.
		slide.targetMove = 3;
		// One frame lets the component start, and then the panel has to be off screen.
		Run(0.02f);
		Near(new Vector3(startX, startY, 0), panel.transform.position);
		Run(1.02f);
		Near(new Vector3(endX, endY, 0), panel.transform.position);
	}

	public class Receiver : MonoBehaviour {
		public int presses;

		/// <summary>
		/// Reached only by name, through MessageCallback.
		/// </summary>
		void Pressed() {
			presses++;
		}
	}

	static TweenPress Button(Receiver receiver) {
		TweenPress button = new GameObject("button").AddComponent<TweenPress>();
		// A 4 by 4 box centred on the origin, so a point at At(0, 0) hits it and one at x 0.6
		// still does.
		button.gameObject.AddComponent<Collider2D>().size = new Vector2(4, 4);
		button.OJCallback = receiver.gameObject;
		button.MessageCallback = "Pressed";
		button.EnableCallback = true;
		button.PlaySoundClick = true;
		// A clip one second long keeps isPlaying true for the rest of the test.
		button.audioclick = new AudioClip { length = 1 };
		button.timeEff = 0.1f;
		return button;
	}

	static void Click(Vector3 down, Vector3 up) {
		// Held in one frame and released in the next, so a drag can be modelled by moving the
		// point between frames.
		Pointer(down, true);
		Pointer(up, false);
	}

	[Fact]
	public void Button_PlaysTheClick_HidesHelp_TurnsOffColliderAndAnimator_AndCallsBackOnceAfterItsTweens() {
		Receiver receiver = new GameObject("receiver").AddComponent<Receiver>();
		TweenPress button = Button(receiver);
		button.myHelp = new GameObject("help");
		button.DisableCollider = button.DisableAnimator = true;
		Animator animator = button.gameObject.AddComponent<Animator>();
		Time.timeScale = 0;
		// While time is paused the click is ignored, so the animator stays on.
		Click(At(0, 0), At(0, 0));
		Assert.True(animator.enabled);
		Time.timeScale = 1;
		Click(At(0, 0), At(0, 0));
		// A second press through code straight after the click still gives only one callback.
		button.Press();
		Assert.True(button.GetComponent<AudioSource>().isPlaying);
		Assert.False(button.myHelp.activeSelf || button.GetComponent<Collider2D>().enabled || animator.enabled);
		Run(0.1f);
		// About 0.1 seconds in (timeEff), the button has shrunk to 0.8 and the callback has not
		// run yet.
		Assert.InRange(button.transform.localScale.x, 0.79f, 0.81f);
		Assert.Equal(0, receiver.presses);
		Run(0.2f);
		Assert.Equal(1, receiver.presses);
		Near(Vector3.one, button.transform.localScale);
	}

	[Fact]
	public void ButtonInUI_IgnoresADrag_ATouchOutsideItsMarkers_AndAPausedGame_AndSoundOffMutesIt() {
		Receiver receiver = new GameObject("receiver").AddComponent<Receiver>();
		TweenPress button = Button(receiver);
		button.PressInUI = button.CheckTouchByX = true;
		button.scaleType = TweenPress.ScaleType.None;
		(button.Min_x, button.Max_x) = (new GameObject("min").transform, new GameObject("max").transform);
		(button.Min_x.position, button.Max_x.position) = (new Vector3(-0.5f, 0), new Vector3(0.5f, 0));
		// A release 0.5 units (30 pixels) from the touch counts as a drag. The release at 0.3
		// below (18 pixels) still counts as a press.
		Click(At(0, 0), At(0.5f, 0));
		// x = 0.6 is inside the collider but outside the markers at ±0.5.
		Click(At(0.6f, 0), At(0.6f, 0));
		Time.timeScale = 0;
		Click(At(0, 0), At(0, 0));
		Time.timeScale = 1;
		Run(0.3f);
		Assert.Equal(0, receiver.presses);
		// With this setting the test expects the later press to play no sound.
		PlayerPrefs.SetInt("IsSound", 1);
		Click(At(0, 0), At(0.3f, 0));
		Run(0.3f);
		Assert.Equal(1, receiver.presses);
		Assert.False(button.GetComponent<AudioSource>().isPlaying);
	}
}
