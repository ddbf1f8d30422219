/*
 * Places each small effect component on its own object, sets its public fields, then advances
 * EngineHost with Step and Wait and checks positions, scales, rotations, sprite alpha, renderer
 * visibility and camera zoom at chosen moments. The waits add up, so each check sits at the total
 * time since the first Step, not at the last Wait alone. The expected numbers fit the two
 * arguments of Tool<T> as each object's start position.
 */
using UnityEngine;
using Xunit;

/// <summary>The small effects.</summary>
public class EffectTests : World
{
	static Vector3 At(Component c) => c.transform.position;

	/// <summary>
	/// All effects run side by side on one clock, so the checks at 1.02, 2.02, 4.02 and 6.02
	/// seconds each test several effects at once.
	/// </summary>
	[Fact]
	public void Movers_scalers_and_turners_tween_their_objects_as_set()
	{
		var moveBy = Tool<moveTo>(1f, 1f);
		moveBy.MoveByFlag = moveBy.freezYpos = true;
		var loopBy = Tool<moveTo>(1f, 1f);
		loopBy.MoveByFlagInLoop = loopBy.freezXpos = true;
		var loopTo = Tool<moveTo>(1f, 1f);
		loopTo.MoveToFlagInLoop = true;
		var to = Tool<moveTo>(1f, 1f);
		to.MoveToFlag = true;
		foreach (var m in new[] { moveBy, loopBy, loopTo, to })
		{
			// With x 2 and y -1 over one second from (1, 1): moveBy adds x only and reaches (3,
			// 1); loopBy adds y only, reaching (1, 0) and returning to (1, 1) a second later;
			// loopTo goes to (2, -1) and back; to goes to (2, -1) and stays.
			m.xPos = 2f;
			m.yPos = -1f;
			m.time = 1f;
		}
		var pulseBy = Tool<HeartScaleUpDown>(0f, 0f);
		pulseBy.ScaleByFlag = true;
		var once = Tool<HeartScaleUpDown>(0f, 0f);
		once.ScaleToOnceFlag = true;
		foreach (var h in new[] { pulseBy, once })
		{
			// Both grow to scale 2 within one second; the ScaleByFlag one shrinks back to 1 by two
			// seconds, while the ScaleToOnceFlag one holds 2.
			h.xScale = h.yScale = 2f;
			h.time = 1f;
		}
		var pulse = Tool<ScaleUpDown>(0f, 0f);
		var half = Tool<RotatLeft>(0f, 0f);
		var swing = Tool<RotationItween>(0f, 0f);
		var balloons = Tool<BaloonParticle>(0f, 0f);
		var fromRight = Tool<MoveFromRightThenAnnimate>(1f, 2f);
		var dropDown = Tool<DropDownThenAnnimate>(1f, 2f);
		EngineHost.Step();
		// After one frame the two slide-in effects sit away from their set place (1, 2), at x 15
		// and at y 7, and by 1.02 seconds both have arrived.
		Assert.Equal(15f, At(fromRight).x);
		Assert.Equal(7f, At(dropDown).y);
		EngineHost.Wait(1.02f);
		Assert.Equal("(3, 1, 0)", At(moveBy).ToString());
		Assert.Equal("(1, 0, 0)", At(loopBy).ToString());
		Assert.Equal("(2, -1, 0)", At(loopTo).ToString());
		Assert.Equal("(2, -1, 0)", At(to).ToString());
		Assert.Equal(2f, pulseBy.transform.localScale.x, 2);
		Assert.Equal(2f, once.transform.localScale.x, 2);
		Assert.Equal(0.7f, pulse.transform.localScale.x, 2);
		Assert.Equal(180f, swing.transform.rotation.eulerAngles.z, 1);
		// The half turn is only near 90 degrees at one second; it reaches 180 at two, 0 at four
		// and comes back near 180 at six.
		Assert.InRange(half.transform.rotation.eulerAngles.z, 85f, 95f);
		Assert.Equal("(1, 2, 0)", At(fromRight).ToString());
		Assert.Equal("(1, 2, 0)", At(dropDown).ToString());
		Assert.True(fromRight.transform.localScale.x < 1f);
		EngineHost.Wait(1f);
		Assert.Equal("(1, 1, 0)", At(loopBy).ToString());
		Assert.Equal("(1, 1, 0)", At(loopTo).ToString());
		Assert.Equal("(3, 1, 0)", At(moveBy).ToString());
		Assert.Equal(1f, pulseBy.transform.localScale.x, 2);
		Assert.Equal(2f, once.transform.localScale.x, 2);
		Assert.Equal(1f, pulse.transform.localScale.x, 2);
		Assert.Equal(0f, swing.transform.rotation.eulerAngles.z, 1);
		Assert.Equal(180f, half.transform.rotation.eulerAngles.z, 1);
		Assert.Equal(16.8f, At(balloons).y, 3);
		EngineHost.Wait(2f);
		Assert.Equal(0f, half.transform.rotation.eulerAngles.z, 1);
		EngineHost.Wait(2f);
		Assert.InRange(half.transform.rotation.eulerAngles.z, 175f, 180f);

		// Disabling and then enabling makes the stub send OnDisable and OnEnable, so the effects
		// pick up the new out-of-screen flags; setting enabled to true alone would change nothing,
		// because the setter returns when the value is unchanged.
		to.MoveOutOfScreen = true;
		to.enabled = false;
		to.enabled = true;
		moveBy.MoveOutOfScreenRight = true;
		moveBy.enabled = false;
		moveBy.enabled = true;
		EngineHost.Wait(1.1f);
		Assert.Equal(-10f, At(to).x, 3);
		Assert.Equal(5f, At(moveBy).x, 3);
	}

	/// <summary>
	/// The blink is checked as active at 1.0 and 4.1 seconds and inactive at 1.1 and 4.6, all
	/// counted from the first Wait.
	/// </summary>
	[Fact]
	public void Blink_fades_image_swaps_and_camera_zoom_run_frame_by_frame()
	{
		var blink = Tool<BlinkEffect>(0f, 0f);
		var fadeIn = Tool<FadeOut>(0f, 0f);
		fadeIn.FadingIn = true;
		var fadeOut = Tool<FadeOut>(0f, 0f);
		fadeOut.FadingOut = true;
		fadeIn.alphaRate = fadeOut.alphaRate = 0.02f;
		var fading = Tool<FadeinOut>(0f, 0f);
		var swap = Tool<ImageChanging>(0f, 0f);
		Show(swap.afterObject);
		var zoom = Tool<ZoomCamera>(0f, 0f);
		zoom.maxZoom = 1.2f;
		zoom.Zooming = Zoom.zoomIn;
		var camera = zoom.GetComponent<tk2dCamera>();
		// The swap checks compare against the renderer's first state, so they hold whichever way
		// it starts: flipped at 0.5 seconds, back at 1.0, then left as it is once the component is
		// disabled.
		bool shown = swap.GetComponent<MeshRenderer>().enabled;
		EngineHost.Wait(0.5f);
		// The fade in and the fade out share alphaRate 0.02 and end at 0.6 and 0.4 after half a
		// second, mirror images that sum to one.
		Assert.Equal(0.6f, fadeIn.GetComponent<tk2dSprite>().color.a, 2);
		Assert.Equal(0.4f, fadeOut.GetComponent<tk2dSprite>().color.a, 2);
		Assert.Equal(0.7f, fading.GetComponent<tk2dSprite>().color.a, 2);
		Assert.Equal(!shown, swap.GetComponent<MeshRenderer>().enabled);
		Assert.Equal(shown, swap.afterObject.GetComponent<MeshRenderer>().enabled);
		EngineHost.Wait(0.5f);
		Assert.True(blink.gameObject.activeSelf);
		Assert.Equal(shown, swap.GetComponent<MeshRenderer>().enabled);
		// The zoom reaches maxZoom 1.2 within a second and, after switching to zoomOut, is back at
		// 1 by 2.1 seconds.
		Assert.Equal(1.2f, camera.ZoomFactor, 2);
		swap.enabled = false;
		zoom.Zooming = Zoom.zoomOut;
		EngineHost.Wait(0.1f);
		Assert.False(blink.gameObject.activeSelf);
		EngineHost.Wait(1f);
		Assert.Equal(1f, camera.ZoomFactor, 2);
		Assert.InRange(fading.GetComponent<tk2dSprite>().color.a, 0.2f, 0.35f);
		Assert.Equal(shown, swap.GetComponent<MeshRenderer>().enabled);
		EngineHost.Wait(2f);
		Assert.True(blink.gameObject.activeSelf);
		EngineHost.Wait(0.5f);
		Assert.False(blink.gameObject.activeSelf);
	}
}
