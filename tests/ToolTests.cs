/*
 * Drives each drag tool through simulated input and checks its effects. Each test builds the tool
 * and the objects it acts on with the World helpers, then sends press, drag and release through
 * EngineHost. It advances time with Wait or Step and asserts positions, scales, active flags and
 * the static Game fields. Those Game fields are shared across tests, so a test that reads isScene,
 * isXrayDone or isInjection sets them first. Assert.False on a tool passes once the tool is
 * destroyed, because a destroyed UnityEngine.Object converts to false.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The drag tools, wired to their objects as a scene file would.</summary>
public class ToolTests : World
{
	[Fact]
	public void The_injection_dropped_on_its_pointer_makes_the_patient_sad_then_undresses_him()
	{
		// The shirt is switched on so that its later slide can be measured.
		var chest = Scene<ChestTreatment>("ChestTreatment");
		chest.Shirt.SetActive(true);
		// The press at the tool's own spot (2, -4) is what picks it up.
		var injection = (DragInjection)Scenes.Add("DragInjection", 2f, -4f);
		EngineHost.Down(2f, -4f);
		Assert.True(injection.Pointer.activeSelf);
		// This first drop at (1, -2.5) misses the target. After 0.3 s the tool is back at x = 2
		// and Game.isInjection is still false.
		EngineHost.Drag(1f, -2.5f);
		EngineHost.Up();
		EngineHost.Wait(0.3f);
		Assert.Equal(2f, injection.transform.position.x, 3);
		Assert.False(Game.isInjection);

		// This second drag reaches the origin. The hit registers while the tool is still held, so
		// isInjection and the sad face are already on before release.
		EngineHost.Down(2f, -4f);
		EngineHost.Drag(0f, 0f);
		Assert.True(Game.isInjection);
		Assert.True(chest.SadFace.activeSelf);
		EngineHost.Up();
		Assert.Equal(0f, injection.transform.position.x, 3);
		// 1.5 s after the release the face clears, the particle shows and the injection is
		// destroyed. A further 0.5 s leaves the shirt at x = 1.076915.
		EngineHost.Wait(1.5f);
		Assert.False(chest.SadFace.activeSelf);
		Assert.True(injection.ToolParticle.activeSelf);
		Assert.False(injection);
		EngineHost.Wait(0.5f);
		Assert.Equal(1.076915f, chest.Shirt.transform.position.x, 3);
	}

	[Fact]
	public void Drag_and_collide_slides_in_calls_on_press_snaps_back_and_hits_its_target_once()
	{
		var scene = Scene<CheckUpScene>("checkUpScene");
		var tooth = Obj("Tooth", 0f, 1f);
		tooth.AddComponent<BoxCollider>();
		// Setting XPos_moveOnActive and startposx both to 3 makes the slide-in target the same
		// spot the tool snaps back to.
		var cloth = Load<DragAndColide>(Obj("Cloth", 5f, -4f), d =>
		{
			d.collisionObject = tooth;
			d.targetObject = scene.gameObject;
			d.targetFunctionOnClick = "ClothBtnPressed";
			d.targetFunction = "ClothCollidedWithTooth";
			d.XPos_moveOnActive = d.startposx = 3f;
			d.startposy = -4f;
		});
		var pulse = cloth.gameObject.AddComponent<HeartScaleUpDown>();
		pulse.xScale = pulse.yScale = 0.5f;
		pulse.time = 1f;
		// 1.1 s is longer than the pulse's 1 s, and it lets the slide-in settle at x = 3.
		EngineHost.Wait(1.1f);
		Assert.Equal(3f, cloth.transform.position.x, 3);
		EngineHost.Down(3f, -4f);
		Assert.True(scene.pointer.activeSelf);
		EngineHost.Wait(0.3f);
		// Scale reaches 1.2 within 0.3 s while held, and falls below 1 again after release.
		Assert.Equal(1.2f, cloth.transform.localScale.x, 3);
		EngineHost.Up();
		// Comparing formatted strings means only the rounded coordinates must match.
		Assert.Equal(new Vector3(3f, -4f).ToString(), cloth.transform.position.ToString());
		EngineHost.Wait(0.3f);
		Assert.True(cloth.transform.localScale.x < 1f);

		// The drag passes (0.2, 1) and then (0, 1), both on the tooth's box. The tool stays at x =
		// 0.2 and ToolCounter is 1, so only the first contact counted and later drags no longer
		// move it.
		EngineHost.Down(3f, -4f);
		EngineHost.Drag(0.2f, 1f);
		EngineHost.Drag(0f, 1f);
		EngineHost.Up();
		Assert.False(scene.pointer.activeSelf);
		Assert.Equal(1, Game.ToolCounter);
		Assert.Equal(0.2f, cloth.transform.position.x, 3);
	}

	[Fact]
	public void The_drill_bores_six_holes_each_after_the_tray_timer_then_raises_the_rod()
	{
		Scenes.Music();
		// Six holes, each with a BoxCollider, sit at y = 1 and x = 1.5i − 4: −4, −2.5, −1, 0.5, 2
		// and 3.5.
		var holes = Obj("DrillHoles", 0f, 0f, true, Enumerable.Range(0, 6).Select(i => With("Hole", typeof(BoxCollider))).ToArray());
		for (int i = 0; i < 6; i++) holes.transform.GetChild(i).position = new Vector3(1.5f * i - 4f, 1f);
		// The held sprite starts inactive and is parented to the drill, so it moves with the
		// drill.
		var held = Obj("DrillAfterPick", 0f, 0f, false);
		held.AddComponent<BoxCollider>();
		var drill = With("Drill", typeof(AudioSource), typeof(Animator), typeof(MeshRenderer));
		drill.transform.position = new Vector3(0f, -4.0211f);
		held.transform.parent = drill.transform;
		var rod = Obj("Rod", 0f, -8f);
		var script = Load<DragDrill>(drill, d => { d.DrillAfterPick = held; d.Pointer = Obj("Pointer"); d.DrillHoles = holes; d.Rod = rod; d.Tray = Obj("Tray"); d.ToolParticle = Obj("ToolParticle"); });
		for (int i = 0; i < 6; i++)
		{
			var hole = holes.transform.GetChild(i);
			EngineHost.Down(0f, -4f);
			// Each press points the Pointer at the next hole in child order.
			Assert.Equal(hole.position.x, script.Pointer.transform.position.x, 3);
			// The drop lands 0.02 above the hole's centre, inside its collider.
			EngineHost.Drag(hole.position.x, hole.position.y + 0.02f);
			EngineHost.Up();
			// One second after the drop the hole is active but still growing. By 2.4 s it has
			// reached full scale.
			EngineHost.Wait(1f);
			Assert.True(hole.gameObject.activeSelf);
			Assert.True(hole.localScale.x < 1f);
			EngineHost.Wait(1.4f);
			Assert.Equal(1f, hole.localScale.x, 3);
		}
		// 0.7 s after the sixth hole, the rod has risen from y = −8 to −4 and the drill is gone.
		EngineHost.Wait(0.7f);
		Assert.Equal(-4f, rod.transform.position.y, 3);
		Assert.False(script);
	}

	[Fact]
	public void The_wrench_tightens_five_screws_then_opens_the_first_retractor()
	{
		Scenes.Music();
		var wrench = Tool<DragWrench>(0f, -4.0211f);
		var placed = wrench.ScrewAfterPlacing;
		Show(placed, wrench.ScrewAfterTightening);
		for (int i = 0; i < 5; i++)
		{
			// The screws sit at x = −3, −1.5, 0, 1.5 and 3, each with a collider so the drop can
			// hit it.
			placed.transform.GetChild(i).position = new Vector3(1.5f * i - 3f, 1f);
			placed.transform.GetChild(i).gameObject.AddComponent<BoxCollider>();
		}
		// One frame runs so the tool sees the placed screws before the first press.
		EngineHost.Step();
		for (int i = 0; i < 5; i++)
		{
			var screw = placed.transform.GetChild(i).position;
			EngineHost.Down(0f, -4f);
			Assert.True(wrench.Pointer.activeSelf);
			EngineHost.Drag(screw.x, screw.y);
			Assert.True(wrench.WrenchAfterPick.activeSelf);
			EngineHost.Up();
			// Each screw gets 2 s before the next press.
			EngineHost.Wait(2f);
		}
		Assert.True(wrench.RetracterPointer.activeSelf);
		Assert.True(wrench.Retracter1.GetComponent<tk2dButton>().enabled);
		Assert.False(wrench);
	}

	[Fact]
	public void Each_stethoscope_brings_the_machine_runs_the_current_then_sends_the_machine_away()
	{
		Scenes.Music();
		foreach (var stethoscope in new MonoBehaviour[] { Tool<DragStethoscope1>(0f, -4.4f), Tool<DragStethoscope2>(0f, -4.4f) })
		{
			// dynamic reads the same-named fields of the two unrelated tool types.
			dynamic tool = stethoscope;
			Show(tool.Machine, tool.Current, tool.Electrode, tool.Stethoscope2, tool.StethoscopeAfterPick2);
			EngineHost.Step();
			EngineHost.Down(0f, -4.4f);
			// A press and release with no drag leaves the scale back at 1.
			EngineHost.Up();
			EngineHost.Wait(0.3f);
			Assert.Equal(1f, stethoscope.transform.localScale.x, 3);
			EngineHost.Down(0f, -4.4f);
			Vector3 pointer = tool.Pointer.transform.position;
			EngineHost.Drag(pointer.x, pointer.y);
			EngineHost.Up();
			// The timeline after the drop is as follows. At 1 s the machine is at x = −1.929748.
			// At 3 s the current is at 7.13. At 4.2 s the machine has gone back to −4.85, the tool
			// is at −8 and the particle shows.
			EngineHost.Wait(1f);
			Assert.Equal(-1.929748f, ((GameObject)tool.Machine).transform.position.x, 3);
			EngineHost.Wait(2f);
			Assert.Equal(7.13f, ((GameObject)tool.Current).transform.position.x, 3);
			EngineHost.Wait(1.2f);
			Assert.Equal(-4.85f, ((GameObject)tool.Machine).transform.position.x, 3);
			Assert.Equal(-8f, stethoscope.transform.position.x, 3);
			Assert.True(((GameObject)tool.ToolParticle).activeSelf);
			tool.Pointer.SetActive(false);
		}
	}

	[Fact]
	public void The_electrodes_take_the_xray_and_only_outside_the_back_scenes_mark_it_done()
	{
		// The loop runs the main scene first, then a back scene.
		Scenes.Music();
		foreach (bool inBackScene in new[] { false, true })
		{
			Game.isScene = inBackScene;
			Game.isXrayDone = false;
			MonoBehaviour electrode = inBackScene ? Tool<DragElectrode2>(1.1f, -4.4f) : Tool<DragElectrode1>(-0.7f, -4.2f);
			dynamic tool = electrode;
			Show(tool.Machine, tool.Background, tool.ElectrodeAfterPick2, tool.NextButton);
			tk2dSprite background = tool.Background.AddComponent<tk2dSprite>();
			// The background starts fully transparent, so its fade-in can be checked against alpha
			// 0.5.
			background.color = new Color(1f, 1f, 1f, 0f);
			EngineHost.Step();
			var start = electrode.transform.position;
			EngineHost.Down(start.x, start.y);
			Vector3 pointer = tool.Pointer.transform.position;
			EngineHost.Drag(pointer.x, pointer.y);
			EngineHost.Up();
			// At 1 s the background is over half opaque. At 2 s the X-ray shows. At 4.5 s the next
			// button stands at x = 2.47.
			EngineHost.Wait(1f);
			Assert.True(background.color.a > 0.5f);
			EngineHost.Wait(1f);
			Assert.True(((GameObject)tool.Xray).activeSelf);
			EngineHost.Wait(2.5f);
			Assert.Equal(2.47f, ((GameObject)tool.NextButton).transform.position.x, 3);
			// isXrayDone ends true only when Game.isScene was false.
			Assert.Equal(!inBackScene, Game.isXrayDone);
			Assert.False(electrode);
		}
	}

	static Vector3 At(GameObject g) => g.transform.position;

	/// <summary>Presses the tool, drags it onto the spot its press points at, releases it and lets its steps run.</summary>
	static void Drop(MonoBehaviour tool, GameObject pointer, float seconds)
	{
		// The press is at the tool's current position so that it picks the tool up wherever it
		// stands.
		var at = tool.transform.position;
		EngineHost.Down(at.x, at.y);
		DragTo(tool, At(pointer));
		EngineHost.Wait(seconds);
	}

	[Fact]
	public void A_dragged_object_follows_the_pointer_only_inside_the_play_area()
	{
		var dragged = Tool<DragObject>(0f, 0f);
		EngineHost.Down(0f, 0f);
		// The object follows an in-bounds drag exactly.
		EngineHost.Drag(2f, 1f);
		Assert.Equal(new Vector3(2f, 1f).ToString(), At(dragged.gameObject).ToString());
		// Drags to (6, 1) and (2, 3.5) leave it at (2, 1). The drag to (−4.5, −2.5) is accepted
		// and kept after release.
		EngineHost.Drag(6f, 1f);
		EngineHost.Drag(2f, 3.5f);
		Assert.Equal(new Vector3(2f, 1f).ToString(), At(dragged.gameObject).ToString());
		EngineHost.Drag(-4.5f, -2.5f);
		EngineHost.Up();
		Assert.Equal(new Vector3(-4.5f, -2.5f).ToString(), At(dragged.gameObject).ToString());
	}

	[Fact]
	public void Screws_go_into_the_slots_in_turn_the_second_and_third_mirrored_then_the_screwdriver_comes()
	{
		Scenes.Music();
		var screw = Tool<DragScrew>(0f, -4.0211f);
		Show(screw.ScrewAfterPlacing, screw.ScrewDriver);
		// The four slots sit at y = 1 and x = −2, −0.5, 1 and 2.5.
		for (int i = 0; i < 4; i++) screw.ScrewAfterPlacing.transform.GetChild(i).position = new Vector3(1.5f * i - 2f, 1f);
		EngineHost.Step();
		for (int i = 0; i < 4; i++)
		{
			EngineHost.Down(0f, -4f);
			// Each press aims the Pointer at the next slot in order.
			Assert.Equal(At(screw.ScrewAfterPlacing.transform.GetChild(i).gameObject).x, At(screw.Pointer).x, 3);
			DragTo(screw, At(screw.Pointer));
			EngineHost.Wait(1.1f);
			Assert.True(screw.ScrewAfterPlacing.transform.GetChild(i).gameObject.activeSelf);
			// After slots 0 and 1 the sprite's x scale is −1. After slots 2 and 3 it is 1.
			Assert.Equal(i < 2 ? -1f : 1f, screw.GetComponent<tk2dSprite>().scale.x);
		}
		EngineHost.Wait(0.3f);
		// 0.3 s after the last slot, the screwdriver is at y = −4 and the screw tool is destroyed.
		Assert.Equal(-4f, At(screw.ScrewDriver).y, 3);
		Assert.False(screw);
	}

	[Fact]
	public void The_screwdriver_tightens_six_screws_then_brings_the_clamp()
	{
		Scenes.Music();
		var driver = Tool<DragScrewDriver>(0f, -4.0211f);
		// The picked-up sprite is parented to the driver so it travels with the drag.
		driver.ScrewDriverAfterPick.transform.parent = driver.transform;
		Show(driver.ScrewAfterPlacing, driver.Clamp);
		// The six screws sit at y = 1 and x = −4 to 3.5 in steps of 1.5.
		for (int i = 0; i < 6; i++) driver.ScrewAfterPlacing.transform.GetChild(i).position = new Vector3(1.5f * i - 4f, 1f);
		EngineHost.Step();
		for (int i = 0; i < 6; i++)
		{
			EngineHost.Down(0f, -4f);
			DragTo(driver, At(driver.Pointer));
			Assert.True(driver.ScrewDriverAnim.activeSelf);
			// Each screw needs 3.4 s of animation before its tightened copy shows.
			EngineHost.Wait(3.4f);
			Assert.True(driver.ScrewAfterTightening.transform.GetChild(i).gameObject.activeSelf);
		}
		EngineHost.Wait(0.3f);
		Assert.Equal(-4f, At(driver.Clamp).y, 3);
		Assert.False(driver);
	}

	[Fact]
	public void The_rod_tool_places_two_rods_then_brings_the_screw()
	{
		Scenes.Music();
		var rod = Tool<DragRod>(0f, -4.0211f);
		Show(rod.Rods, rod.Screw, rod.holes);
		// Only children 1 and 2 are targets, at x = −1 and 2. Child 0 is left where it is.
		for (int i = 1; i < 3; i++) rod.Rods.transform.GetChild(i).position = new Vector3(3f * i - 4f, 1f);
		EngineHost.Step();
		for (int i = 1; i < 3; i++)
		{
			// Each rod gets 0.6 s to show and a further 0.4 s before the next drop.
			Drop(rod, rod.Rods.transform.GetChild(i).gameObject, 0.6f);
			Assert.True(rod.Rods.transform.GetChild(i).gameObject.activeSelf);
			EngineHost.Wait(0.4f);
		}
		Assert.False(rod.holes.activeSelf);
		Assert.Equal(-4f, At(rod.Screw).y, 3);
	}

	[Fact]
	public void The_retractor_places_two_blades_zooms_in_opens_the_skin_and_zooms_out()
	{
		Scenes.Music();
		Game.isScene = true;
		var retractor = Tool<DragRetractor>(0f, -4f);
		Show(retractor.Cut, retractor.NextButton);
		var zoom = retractor.tk2dCam.GetComponent<tk2dCamera>();
		EngineHost.Step();
		// The first drop shows Retracter1 and leaves the tool at y = −4.2, not at its start of −4.
		Drop(retractor, retractor.Pointer, 1.1f);
		Assert.True(retractor.Retracter1.activeSelf);
		Assert.Equal(-4.2f, At(retractor.gameObject).y, 3);
		// The second drop shows Retracter2 and zooms the camera past 1.2.
		Drop(retractor, retractor.Pointer, 1f);
		Assert.True(retractor.Retracter2.activeSelf);
		Assert.True(zoom.ZoomFactor > 1.2f);
		EngineHost.Wait(4.2f);
		// The blades opened once: no tween of theirs runs again after the skin opened.
		Assert.Empty(EngineHost.ComponentsOf(retractor.Retracter2).OfType<iTween>());
		// At 8.1 s in total the following hold. The skin animation runs, Retracter1 has moved to x
		// = 1.761038, the cut is hidden, the zoom is back near 1 and the next button is at 2.47.
		EngineHost.Wait(1.8f);
		Assert.True(retractor.SkinOpening.GetComponent<Animator>().enabled);
		Assert.Equal(1.761038f, At(retractor.Retracter1).x, 3);
		Assert.False(retractor.Cut.activeSelf);
		Assert.InRange(zoom.ZoomFactor, 0.99f, 1.01f);
		Assert.Equal(2.47f, At(retractor.NextButton).x, 3);
		Assert.False(retractor);
	}

	[Fact]
	public void The_scalpel_draws_the_cut_from_the_mark_then_brings_the_retractor()
	{
		Scenes.Music();
		var scalpel = Tool<DragScalpel>(2f, -4.2f);
		Show(scalpel.Cut, scalpel.Retractor, scalpel.Marker.transform.GetChild(0).gameObject, scalpel.Marker);
		scalpel.Cut.transform.position = new Vector3(0f, 2f);
		EngineHost.Step();
		// 2.1 s after the drop on the cut, the cut's x scale has reached 0.6.
		Drop(scalpel, scalpel.Cut, 2.1f);
		Assert.Equal(0.6f, scalpel.Cut.transform.localScale.x, 3);
		// 0.4 s later the retractor is up at y = −4 and the marker's first child is hidden.
		EngineHost.Wait(0.4f);
		Assert.Equal(-4f, At(scalpel.Retractor).y, 3);
		Assert.False(scalpel.Marker.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(scalpel);
	}

	[Fact]
	public void The_clamp_opens_the_bones_then_the_tongs_come()
	{
		Scenes.Music();
		var clamp = Tool<DragClamp>(2f, -4f);
		Show(clamp.BoneToEXtract, clamp.UpperBone, clamp.LowerBone, clamp.UpperClamp, clamp.LowerClamp, clamp.Tongs);
		clamp.BoneToEXtract.transform.position = new Vector3(0f, 1f);
		EngineHost.Step();
		// 2.1 s after the drop, the upper bone is at y = −0.6 and the tongs are at y = −4.
		Drop(clamp, clamp.BoneToEXtract, 2.1f);
		Assert.Equal(-0.6f, At(clamp.UpperBone).y, 3);
		// eulerAngles reports 0 to 360 degrees, so a tilt of −5 degrees would read 355.
		Assert.Equal(355f, clamp.LowerClamp.transform.rotation.eulerAngles.z, 1);
		Assert.Equal(-4f, At(clamp.Tongs).y, 3);
	}

	[Fact]
	public void The_tongs_take_the_bone_to_the_tray_then_bring_the_fusion_bone()
	{
		Scenes.Music();
		var tongs = Tool<DragTongs>(2f, -4f);
		Show(tongs.BoneToExtract, tongs.Tray, tongs.FusionBone);
		tongs.BoneToExtract.transform.position = new Vector3(0f, 1f);
		EngineHost.Step();
		// 0.1 s after the drop the loose bone is hidden and the tongs show it held.
		Drop(tongs, tongs.BoneToExtract, 0.1f);
		Assert.False(tongs.BoneToExtract.activeSelf);
		Assert.True(tongs.TongsWithBone.activeSelf);
		// 2.7 s later the fusion bone is up, the particle shows and the tongs are destroyed.
		EngineHost.Wait(2.7f);
		Assert.Equal(-4f, At(tongs.FusionBone).y, 3);
		Assert.True(tongs.Toolparticle.activeSelf);
		Assert.False(tongs);
	}

	[Fact]
	public void The_rib_picker_lifts_the_rib_and_the_stapler_comes()
	{
		Scenes.Music();
		var picker = Tool<DragRibPicker>(2f, -4.3f);
		Show(picker.Rib, picker.Riobs, picker.Stapler);
		picker.Rib.transform.position = new Vector3(0f, 1f);
		EngineHost.Step();
		// 1.7 s after the drop the rib has moved to x = −2.444111, Ribs is shown, Riobs is hidden
		// and the rib's renderer is off.
		Drop(picker, picker.Rib, 1.7f);
		Assert.Equal(-2.444111f, At(picker.Rib).x, 3);
		Assert.True(picker.Ribs.activeSelf && !picker.Riobs.activeSelf);
		Assert.False(picker.Rib.GetComponent<MeshRenderer>().enabled);
		// The stapler rises to y = −4.3, the picker's own start height.
		EngineHost.Wait(0.4f);
		Assert.Equal(-4.3f, At(picker.Stapler).y, 3);
	}

	[Fact]
	public void The_stapler_pins_the_rib_then_the_next_button_comes()
	{
		Scenes.Music();
		var stapler = Tool<DragStapler>(2f, -4.3f);
		Show(stapler.Rib, stapler.StaplerAnim, stapler.pins, stapler.pins.transform.GetChild(0).gameObject, stapler.NextButton);
		// The first pin starts hidden so that the drop's effect on it can be seen.
		stapler.pins.transform.GetChild(0).gameObject.SetActive(false);
		// The animation and the rib share (0, 1), so the drop on the rib lands on both.
		stapler.StaplerAnim.transform.position = stapler.Rib.transform.position = new Vector3(0f, 1f);
		EngineHost.Step();
		Drop(stapler, stapler.Rib, 0.6f);
		Assert.True(stapler.pins.transform.GetChild(0).gameObject.activeSelf);
		// 3.6 s after the pin shows, the next button stands at x = 2.47 and the stapler's animator
		// is disabled.
		EngineHost.Wait(3.6f);
		Assert.Equal(2.47f, At(stapler.NextButton).x, 3);
		Assert.False(stapler.StaplerAnim.GetComponent<Animator>().enabled);
		Assert.False(stapler);
	}

	[Fact]
	public void The_bandage_slides_and_stretches_further_in_the_back_scenes()
	{
		Scenes.Music();
		// The back scene runs first, then the main scene. Each run uses a new bandage.
		foreach (bool back in new[] { true, false })
		{
			Game.isScene = back;
			var bandage = Tool<DragBandage>(2f, -4f);
			Show(bandage.WoundPart, bandage.BandageApply, bandage.NextButton);
			bandage.WoundPart.transform.position = bandage.BandageApply.transform.position = new Vector3(0f, 1f);
			EngineHost.Step();
			Drop(bandage, bandage.WoundPart, 3.1f);
			// The bandage stretches to a y scale of 1 in the back scene and 0.9 otherwise.
			Assert.Equal(back ? 1f : 0.9f, bandage.BandageApply.transform.localScale.y, 3);
			Assert.Equal(2.47f, At(bandage.NextButton).x, 3);
			Assert.False(bandage);
		}
	}

	[Fact]
	public void The_stethoscope_goes_back_when_dropped_short_and_ends_the_stage_on_its_spot()
	{
		Scenes.Music();
		var stethoscope = Tool<DragStethoScop>(1.05f, -4.0211f);
		Show(stethoscope.NextButton);
		EngineHost.Step();
		// The press shows both the picked-up sprite and the Pointer.
		EngineHost.Down(1.05f, -4f);
		Assert.True(stethoscope.StethoScopAfterPick.activeSelf && stethoscope.Pointer.activeSelf);
		// A drop at (2, −2) is short of the spot. 0.3 s later the tool is back at x = 1.05 and the
		// Pointer is hidden again.
		EngineHost.Drag(2f, -2f);
		EngineHost.Up();
		EngineHost.Wait(0.3f);
		Assert.Equal(1.05f, At(stethoscope.gameObject).x, 3);
		Assert.False(stethoscope.Pointer.activeSelf);
		Drop(stethoscope, stethoscope.Pointer, 1.1f);
		Assert.True(stethoscope.StethoScop.activeSelf);
		// A correct drop logs the stage-completion sound and brings the next button.
		Assert.True(Logged("SoundEffects plays StageCompletion"));
		Assert.Equal(2.47f, At(stethoscope.NextButton).x, 3);
		Assert.False(stethoscope);
	}

	[Fact]
	public void The_patient_is_dressed_with_shirt_cap_and_blanket_each_dropped_on_its_spot()
	{
		Scenes.Music();
		var shirt = Tool<DragShirt>(2f, -4f);
		var cap = Tool<DragCap>(2f, -4f);
		var blanket = Tool<DragBlanket>(2f, -4f);
		Show(blanket.Mask);
		EngineHost.Step();
		Drop(shirt, shirt.Pointer, 0.6f);
		Assert.True(shirt.Shirt.activeSelf);
		// Placing the shirt enables the mask's animator and collider.
		Assert.True(shirt.Mask.GetComponent<Animator>().enabled && shirt.Mask.GetComponent<BoxCollider>().enabled);
		Drop(cap, cap.Pointer, 0.6f);
		Assert.True(cap.Cap.activeSelf && !cap.Hairs.activeSelf);
		// Placing the cap hides the hair and enables the stethoscope's collider.
		Assert.True(cap.StethoScop.GetComponent<BoxCollider>().enabled);
		Drop(blanket, blanket.Pointer, 1.1f);
		Assert.True(blanket.BlanketAfterPick.activeSelf);
		// Placing the blanket brings the mask to x = 0, and the blanket tool is destroyed.
		Assert.Equal(0f, At(blanket.Mask).x, 3);
		Assert.False(blanket);

		var patientShirt = Tool<DragPatientShirt>(2f, -4f);
		var patientCap = Tool<DragPatientCap>(-2f, -4f);
		// The two patient tools are cross-wired so that each can reach the objects the other
		// holds.
		patientShirt.Cap = patientCap.Cap;
		patientCap.Shirt = patientShirt.Shirt;
		patientCap.Stethoscope = patientShirt.Stethoscope;
		Show(patientShirt.Stethoscope);
		patientShirt.Stethoscope.transform.position = new Vector3(5f, 0f);
		EngineHost.Step();
		Drop(patientShirt, patientShirt.Pointer, 0.6f);
		Assert.True(patientShirt.Shirt.activeSelf);
		// After the shirt alone, the stethoscope stays at x = 5. Only the cap's drop moves it to
		// 0.
		Assert.Equal(5f, At(patientShirt.Stethoscope).x, 3);
		Drop(patientCap, patientCap.Pointer, 1f);
		Assert.True(patientCap.Cap.activeSelf && !patientCap.Head.activeSelf);
		Assert.Equal(0f, At(patientShirt.Stethoscope).x, 3);
	}

	[Fact]
	public void The_needle_makes_six_stitches_then_shows_the_bandage_or_hands_the_heart_on()
	{
		var skin = Scene<SkinJoiningScene>("skinJoiningScene");
		foreach (bool heart in new[] { false, true })
		{
			var needle = Tool<NeedelScript>(0f, -4.35f);
			needle.isheart = heart;
			Show(needle.Bandage);
			// The bandage is switched off so that only the needle's final step can show it again.
			needle.Bandage.SetActive(false);
			needle.NeedelPoint.transform.position = new Vector3(0f, 2f);
			EngineHost.Step();
			for (int i = 0; i < 6; i++)
			{
				Drop(needle, needle.NeedelPoint, 0.7f);
				// Each stitch shows the wound's next child, starting at child 1. Child 0 is never
				// checked.
				Assert.True(needle.WoundS.transform.GetChild(i + 1).gameObject.activeSelf);
			}
			// After six stitches the needle is deactivated, not destroyed.
			Assert.False(needle.gameObject.activeSelf);
			Assert.Equal(!heart, needle.Bandage.activeSelf);
			// With isheart set, the needle raises ToolCounter to 1 instead of showing the bandage.
			// The plain pass leaves it at 0.
			Assert.Equal(heart ? 1 : 0, Game.ToolCounter);
		}
	}
}
