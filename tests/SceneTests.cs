/*
 * Loads each operation scene through Scene<T>, presses its buttons directly or by name through
 * reflection, moves drag tools with Dmc, Spots and DragTo, and advances time with EngineHost.Wait
 * to check what shows, moves and animates at each point. The theories cover the next and back
 * buttons and the isScene flag across many scenes, while each fact walks one scene's whole
 * procedure. Game.ToolCounter is the shared step counter: it rises as each tool's stage ends and
 * goes back to 0 when a scene moves on. PlayerPrefs GameLevel and stagesUnlocked hold the saved
 * progress that the buttons write.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The operation scenes, loaded through the example's scene building.</summary>
public class SceneTests : World
{
	static string Loaded => Scenes.BuildList[Application.loadedLevel];

	static Vector3 At(GameObject g) => g.transform.position;

	/// <summary>Tools that a scene keeps still until they are unlocked: animator and collider off.</summary>
	static void Lock(params GameObject[] tools)
	{
		// The chained assignment turns the collider off and then gives the animator the same
		// false.
		foreach (var t in tools) t.GetComponent<Animator>().enabled = t.GetComponent<BoxCollider>().enabled = false;
	}

	/// <summary>
	/// GetMethod finds only public methods, and a wrong name gives null, so the Invoke throws.
	/// </summary>
	static void Press(MonoBehaviour scene, string button) => scene.GetType().GetMethod(button).Invoke(scene, null);

	/// <summary>
	/// Each row starts one level below the scene's own; for example, BackBoneXray with GameLevel 2
	/// stores 3, sets Game.LevelId to 2 and loads LevelSelection. A second press with GameLevel
	/// already at 12 must leave it at 12.
	/// </summary>
	[Theory]
	[InlineData("NurseMakeOver", "onnextbuttonclick", 2, "LevelSelection")]
	[InlineData("BackBoneXray", "onnextbuttonclick", 3, "LevelSelection")]
	[InlineData("BackTreatMent", "onnextbuttonclick", 4, "LevelSelection")]
	[InlineData("BackBoneSurgery", "onnextbuttonclick", 5, "SmilyFace")]
	[InlineData("ChestTreatment", "onnextbuttonclick", 6, "LevelSelection")]
	[InlineData("ChestSurgery", "onnextbuttonclick", 7, "LevelSelection")]
	[InlineData("ChestBoneScene", "onnextbuttonclick", 8, "LevelSelection")]
	[InlineData("StitchingScene", "onnextbuttonclick", 9, "LevelSelection")]
	[InlineData("checkUpScene", "NextScene", 10, "LevelSelection")]
	[InlineData("SkinCuttingScene", "NextScene", 11, "LevelSelection")]
	[InlineData("RibsCuttingScene", "NextScene", 12, "LevelSelection")]
	public void Next_raises_the_saved_level_by_one_and_never_lowers_it(string scene, string next, int level, string target)
	{
		PlayerPrefs.SetInt("GameLevel", level - 1);
		Press(Scene<MonoBehaviour>(scene), next);
		EngineHost.Step();
		Assert.Equal(level, PlayerPrefs.GetInt("GameLevel"));
		Assert.Equal(level - 1, Game.LevelId);
		Assert.Equal(target, Loaded);
		PlayerPrefs.SetInt("GameLevel", 12);
		Press(Scene<MonoBehaviour>(scene), next);
		EngineHost.Step();
		Assert.Equal(12, PlayerPrefs.GetInt("GameLevel"));
	}

	/// <summary>
	/// The joining scenes go back along the operation (RibsJoiningScene to HeartReplaceScene,
	/// skinJoiningScene to RibsJoiningScene), BoneCureScene goes back to SkinCuttingScene, and the
	/// others go to the map. ToolCounter starts at 2 so that the reset has something to undo.
	/// </summary>
	[Theory]
	[InlineData("NurseMakeOver", "onbackbuttonclick", "LevelSelection")]
	[InlineData("BackBoneXray", "onbackbuttonclick", "LevelSelection")]
	[InlineData("BackTreatMent", "onbackbuttonclick", "LevelSelection")]
	[InlineData("BackBoneSurgery", "onbackbuttonclick", "LevelSelection")]
	[InlineData("ChestTreatment", "onbackbuttonclick", "LevelSelection")]
	[InlineData("ChestSurgery", "onbackbuttonclick", "LevelSelection")]
	[InlineData("ChestBoneScene", "onbackbuttonclick", "LevelSelection")]
	[InlineData("StitchingScene", "onbackbuttonclick", "LevelSelection")]
	[InlineData("checkUpScene", "PreviousScene", "LevelSelection")]
	[InlineData("SkinCuttingScene", "PreviousScene", "LevelSelection")]
	[InlineData("RibsCuttingScene", "PreviousScene", "LevelSelection")]
	[InlineData("HeartReplaceScene", "PreviousScene", "LevelSelection")]
	[InlineData("RibsJoiningScene", "PreviousScene", "HeartReplaceScene")]
	[InlineData("skinJoiningScene", "PreviousScene", "RibsJoiningScene")]
	[InlineData("Cleaning", "PreviousScene", "LevelSelection")]
	[InlineData("StuntScene", "PreviousScene", "LevelSelection")]
	[InlineData("CheckUpBone", "PreviousScene", "LevelSelection")]
	[InlineData("BoneCureScene", "PreviousScene", "SkinCuttingScene")]
	public void Back_returns_to_the_map_or_the_scene_before(string scene, string back, string target)
	{
		Game.ToolCounter = 2;
		Press(Scene<MonoBehaviour>(scene), back);
		EngineHost.Step();
		Assert.Equal(target, Loaded, ignoreCase: true);
		// The scenes that walk their tools through the shared counter leave it at 0 for the next.
		if (back == "PreviousScene") Assert.Equal(0, Game.ToolCounter);
	}

	/// <summary>
	/// Game.isScene is first set to the opposite of the expected value, so the assertion proves
	/// that loading the scene wrote it.
	/// </summary>
	[Theory]
	[InlineData("BackBoneXray", true)]
	[InlineData("BackTreatMent", true)]
	[InlineData("BackBoneSurgery", true)]
	[InlineData("ChestTreatment", false)]
	[InlineData("ChestSurgery", false)]
	public void The_back_scenes_set_isScene_and_the_chest_scenes_clear_it(string scene, bool isScene)
	{
		Game.isScene = !isScene;
		Scene<MonoBehaviour>(scene);
		Assert.Equal(isScene, Game.isScene);
	}

	/// <summary>
	/// Both tools start locked; the first cap unlocks only the plucker, and the injection's
	/// collider stays off until its own cap is clicked.
	/// </summary>
	[Fact]
	public void Back_treatment_caps_unlock_the_plucker_and_the_injection()
	{
		var back = Scene<BackTreatment>("BackTreatMent");
		Show(back.BottleCap, back.BottolPoint, back.InjectionBottleCap, back.injbottlepoint);
		Lock(back.Plucker, back.Injection);
		back.OnBottleCapClick();
		Assert.False(back.BottleCap.activeSelf || back.BottolPoint.activeSelf);
		Assert.True(back.Plucker.GetComponent<Animator>().enabled && back.Plucker.GetComponent<BoxCollider>().enabled);
		Assert.False(back.Injection.GetComponent<BoxCollider>().enabled);
		back.OnInjectionBottleCapClick();
		Assert.False(back.InjectionBottleCap.activeSelf || back.injbottlepoint.activeSelf);
		Assert.True(back.Injection.GetComponent<Animator>().enabled && back.Injection.GetComponent<BoxCollider>().enabled);
	}

	/// <summary>
	/// Times add up from the first click: Retracter1 reaches x 6 and Retracter2's button comes on
	/// by 1.1 seconds; after the second click Wound2 is still hidden at 1.1 seconds and shown, with
	/// its animator off, at 2.1; the pin is at y -4 at 2.5.
	/// </summary>
	[Fact]
	public void Back_bone_surgery_slides_the_retractors_out_in_turn_and_shows_the_second_wound()
	{
		var surgery = Scene<BackBoneSurgery>("BackBoneSurgery");
		Show(surgery.Retracter1, surgery.Retracter2, surgery.pointer, surgery.Pin, surgery.Rods, surgery.screwAfterTightening);
		surgery.OnRetracter1Click();
		Assert.False(surgery.pointer.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(surgery.Retracter2.GetComponent<tk2dButton>().enabled);
		EngineHost.Wait(1.1f);
		Assert.Equal(6f, At(surgery.Retracter1).x, 3);
		Assert.True(surgery.Retracter2.GetComponent<tk2dButton>().enabled);
		Assert.True(surgery.pointer.transform.GetChild(1).gameObject.activeSelf);
		surgery.OnRetracter2Click();
		Assert.True(surgery.Backview2.activeSelf && surgery.woundanim.activeSelf);
		EngineHost.Wait(1.1f);
		Assert.False(surgery.Rods.activeSelf || surgery.screwAfterTightening.activeSelf);
		Assert.False(surgery.Wound2.activeSelf);
		EngineHost.Wait(1f);
		Assert.True(surgery.Wound2.activeSelf);
		Assert.False(surgery.Wound2.GetComponent<Animator>().enabled);
		Assert.False(surgery.pointer.activeSelf);
		EngineHost.Wait(0.4f);
		Assert.Equal(-4f, At(surgery.Pin).y, 3);
	}

	/// <summary>
	/// The test calls the AnimationMethods event methods itself, between the scene calls, in the
	/// order the procedure needs them.
	/// </summary>
	[Fact]
	public void Check_up_walks_the_patient_through_cloth_picker_gel_injection_and_oxymeter()
	{
		var check = Scene<CheckUpScene>("checkUpScene");
		var mask = check.masks.transform.GetChild(0).gameObject;
		Assert.DoesNotContain(EngineHost.ComponentsOf(mask), c => c is BoxCollider);
		var events = Load<AnimationMethods>(Obj("Animations"), a => a.CheckUpScene_Objects = check);
		check.ClothBtnPressed();
		Assert.True(check.pointer.activeSelf);
		check.ClothCollidedWithTooth();
		Assert.False(check.pointer.activeSelf);
		Assert.True(check.character1.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(1, Game.ToolCounter);
		Assert.True(check.gpTools[1].activeSelf && !check.gpTools[0].activeSelf);
		check.CapPressed();
		Assert.True(check.picker.GetComponent<BoxCollider>().enabled && check.picker.GetComponent<HeartScaleUpDown>().enabled);
		// Touching the cotton retargets the picker's drag to the gel bottle and switches its
		// sprite to picker2; the event calls that follow show the gel and picker3.
		check.pickerCollidedWithCotton();
		Assert.Same(check.gelBottle, check.picker.GetComponent<DragAndColide>().collisionObject);
		Assert.Equal("picker2", check.picker.GetComponent<tk2dSprite>().spriteName);
		check.pickerCollidedWithBottle();
		Assert.False(check.gelBottle.GetComponent<BoxCollider>().enabled);
		events.cottonIsColliding();
		events.changeCottonImage();
		Assert.True(check.gel.activeSelf);
		Assert.Equal("picker3", check.picker.GetComponent<tk2dSprite>().spriteName);
		events.ShowNextTool();
		check.injectionBtnPressed();
		check.InjectionCollidedWithPointer();
		Assert.True(check.injectionPerform.activeSelf && !check.injectionPointer.activeSelf);
		check.OxyBtnPressed();
		check.OxyWireCollidedWithPointer();
		Assert.True(check.oxyWire.GetComponent<moveTo>().enabled);
		// The oxy wire's moveTo runs for under 1.2 seconds, and by 4.2 seconds the wire has been
		// sent out of screen and the balloons and next button show.
		EngineHost.Wait(1.2f);
		Assert.False(check.oxyWire.GetComponent<moveTo>().enabled);
		EngineHost.Wait(3f);
		Assert.True(check.oxyWire.GetComponent<moveTo>().MoveOutOfScreen);
		Assert.True(check.Balloons.activeSelf && check.nextButton.activeSelf);
		check.NextScene();
		// NextScene resets ToolCounter at once, before any Step.
		Assert.Equal(0, Game.ToolCounter);
	}

	/// <summary>
	/// The marker's stage takes about five seconds; the scalpel's Cut is placed where its drag
	/// ends, at (0, 2).
	/// </summary>
	[Fact]
	public void Skin_cutting_draws_the_line_cuts_opens_the_chest_with_a_zoom_and_ends_with_balloons()
	{
		var skin = Scene<SkinCuttingScene>("SkinCuttingScene");
		skin.MarkerBtnPressed();
		Assert.True(skin.markerPointer.activeSelf);
		skin.MarkerCollidedWithPointer();
		Assert.True(skin.markerLine.activeSelf && skin.marker.GetComponent<moveTo>().enabled);
		EngineHost.Wait(5.2f);
		Assert.True(skin.marker.GetComponent<moveTo>().MoveOutOfScreen);
		Assert.Equal(1, Game.ToolCounter);

		var scalpel = Dmc<ScalpelDMC>(3f, -4f, skin, "ScalpelBtnPressed");
		scalpel.skinCutting_Objects = skin;
		scalpel.Cut.SetActive(true);
		scalpel.Cut.transform.position = new Vector3(0f, 2f);
		DragTo(scalpel, new Vector3(0f, 2f));
		Assert.True(skin.scalpelPointers.activeSelf);
		Assert.False(scalpel.collisionObject.activeSelf);
		EngineHost.Wait(1.6f);
		// At 1.6 seconds after the cut, the Cut's x scale is 0.78, the finished cut shows and the
		// marker line is gone; the counter reaches 2 by 2.7 seconds.
		Assert.Equal(0.78f, scalpel.Cut.transform.localScale.x, 3);
		Assert.True(skin.cutComplete.activeSelf && !skin.markerLine.activeSelf);
		EngineHost.Wait(1.1f);
		Assert.Equal(2, Game.ToolCounter);

		Show(skin.leftOpener);
		skin.leftOpennerCollidedWithPointer();
		Assert.True(skin.rightOpener.activeSelf);
		// The left opener first stops at x -1.04; after the right one, the camera zooms past 1.4
		// at 1.5 seconds, the openers reach -1.91 and 2.08 with the chest open by 4.1, and the
		// zoom is back under 1.01 by 7.1.
		Assert.Equal(-1.04f, At(skin.leftOpener).x, 3);
		skin.RightOpennerCollidedWithPointer();
		EngineHost.Wait(1.5f);
		Assert.True(Scenes.Camera2D.ZoomFactor > 1.4f);
		EngineHost.Wait(2.6f);
		Assert.True(skin.OpenChest.activeSelf && !skin.cutComplete.activeSelf);
		Assert.Equal(-1.91f, At(skin.leftOpener).x, 3);
		Assert.Equal(2.08f, At(skin.rightOpener).x, 3);
		EngineHost.Wait(3f);
		Assert.True(Scenes.Camera2D.ZoomFactor < 1.01f);
		Assert.True(skin.Balloons.activeSelf && skin.nextButton.activeSelf);
	}

	/// <summary>
	/// Spots gives the cutter six collision spots, and each drag shows that spot's first child;
	/// once all six are cut, the cutter's second child stops animating and, by 2.2 seconds, the
	/// cutter leaves and the counter is 1.
	/// </summary>
	[Fact]
	public void Ribs_cutting_makes_six_cuts_then_carries_three_ribs_to_the_tray_which_empties()
	{
		var ribs = Scene<RibsCuttingScene>("RibsCuttingScene");
		var cutter = Dmc<CutterDMC>(3f, -4f, ribs, "CutterBtnPressed");
		ribs.cutter = cutter.gameObject;
		var cuts = Spots(cutter.collisionObjects, 6, 2f);
		for (int i = 0; i < 6; i++) DragTo(cutter, At(cuts[i]));
		Assert.All(cuts.Take(6), c => Assert.True(c.transform.GetChild(0).gameObject.activeSelf));
		Assert.False(cutter.transform.GetChild(1).GetComponent<Animator>().enabled);
		EngineHost.Wait(2.2f);
		Assert.True(cutter.GetComponent<moveTo>().MoveOutOfScreen);
		Assert.Equal(1, Game.ToolCounter);

		var picker = Dmc<BonePickerDMC>(3f, -4f, ribs, "BonePickerBtnPressed");
		ribs.BonePicker = picker.gameObject;
		picker.BoneInBP = picker.transform.GetChild(1).gameObject;
		Spots(picker.collisionObjects, 3, 2f);
		Spots(picker.Ribs, 3, 3f);
		Show(ribs.tray);
		ribs.tray.transform.position = new Vector3(-3f, -4f, 0.5f);
		// Each is carried over the third rib too, which the picker, holding a bone, leaves.
		for (int i = 0; i < 3; i++) DragTo(picker, At(picker.collisionObjects[i]), At(picker.collisionObjects[2]), At(ribs.tray));
		// All three bones land in the tray, the third rib's third child shows and the tray's
		// collider turns off.
		Assert.All(picker.BoneInTray.Take(3), b => Assert.True(b.activeSelf));
		Assert.True(picker.Ribs[2].transform.GetChild(2).gameObject.activeSelf);
		Assert.False(ribs.tray.GetComponent<BoxCollider>().enabled);
		// The tray is at y -5.5 and empty at 3 seconds, then back at y -4.12 with the next button
		// showing by 5 seconds.
		EngineHost.Wait(3f);
		Assert.Equal(-5.5f, At(ribs.tray).y, 3);
		Assert.All(picker.BoneInTray.Take(3), b => Assert.False(b.activeSelf));
		EngineHost.Wait(2f);
		Assert.Equal(-4.12f, At(ribs.tray).y, 3);
		Assert.True(ribs.nextButton.activeSelf && ribs.Balloons.activeSelf);
	}

	/// <summary>
	/// The scene starts with the heart in HeartBeatingAni; the clamp, scissor, wire and new heart
	/// stages each raise ToolCounter by one, from 1 to 4, and NextScene sets it back to 0 while
	/// loading RibsJoiningScene.
	/// </summary>
	[Fact]
	public void Heart_replacement_clamps_cuts_wires_places_the_new_heart_and_joins_it()
	{
		var heart = Scene<HeartReplaceScene>("HeartReplaceScene");
		Assert.Equal("HeartBeatingAni", heart.Heart.GetComponent<Animator>().state);
		// A pulse to 1.5 over one second is added to the brown clamp pointer; a scale of exactly 1
		// a second later shows that the scene stopped it, since an untouched pulse would be near
		// 1.5 at that point.
		var pulse = heart.brownCPointer.AddComponent<HeartScaleUpDown>();
		pulse.ScaleByFlag = true;
		pulse.xScale = pulse.yScale = 1.5f;
		pulse.time = 1f;
		heart.GreenClampBtnPressed();
		heart.greenClampCollidedWithPointer();
		Assert.True(heart.purpleClamp.activeSelf && !heart.greenClamp.activeSelf);
		heart.purpleClampCollidedWithPointer();
		heart.BrownClampBtnPressed();
		EngineHost.Wait(0.5f);
		heart.brownClampCollidedWithPointer();
		EngineHost.Wait(0.5f);
		Assert.Equal(1f, heart.brownCPointer.transform.localScale.x, 3);
		Assert.True(heart.brownCPointer.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(1, Game.ToolCounter);

		var scissor = Dmc<ScissorDMC>(3f, -4f, heart, "ScissorBtnPressed");
		Show(heart.tray);
		var veins = Spots(scissor.collisionObjects, 3, 2f);
		// After the third vein is cut, the heart switches to HeartGoingInTray; by 2.1 seconds
		// heartInTray replaces it, heartInTray hides by 4.1, and the wires show at 6.1 with the
		// counter at 2.
		for (int i = 0; i < 3; i++) DragTo(scissor, At(veins[i]));
		Assert.True(heart.VeinPointers.activeSelf);
		Assert.Equal("HeartGoingInTray", heart.Heart.GetComponent<Animator>().state);
		EngineHost.Wait(2.1f);
		Assert.True(heart.heartInTray.activeSelf && !heart.Heart.activeSelf);
		EngineHost.Wait(2f);
		Assert.False(heart.heartInTray.activeSelf);
		EngineHost.Wait(2f);
		Assert.Equal(2, Game.ToolCounter);
		Assert.True(heart.wires.activeSelf);

		heart.GreenWireBtnPressed();
		heart.greenWireCollidedWithPointer();
		heart.BrownWireBtnPressed();
		heart.brownWireCollidedWithPointer();
		// The scan machine waits for all three wires, not just two.
		Assert.False(heart.ScanMachine.activeSelf);
		heart.PurpleWireBtnPressed();
		heart.purpleWireCollidedWithPointer();
		Assert.True(heart.ScanMachine.activeSelf);
		EngineHost.Wait(2.1f);
		Assert.True(heart.current.activeSelf);
		Assert.Equal(3, Game.ToolCounter);
		heart.NewHeartBtnPressed();
		heart.NewHeartCollidedWithPointer();
		EngineHost.Wait(1.1f);
		Assert.Equal(4, Game.ToolCounter);
		Assert.True(heart.newHeart.GetComponent<Animator>().enabled);
		heart.leftJointBtnPressed();
		heart.LeftJointCollidedWithPointer();
		heart.middleJointBtnPressed();
		heart.MiddleJointCollidedWithPointer();
		// The next button waits for the third joint.
		Assert.False(heart.nextButton.activeSelf);
		heart.rightJointBtnPressed();
		heart.RightJointCollidedWithPointer();
		Assert.True(heart.Balloons.activeSelf && heart.nextButton.activeSelf);
		heart.NextScene();
		EngineHost.Step();
		Assert.Equal("RibsJoiningScene", Loaded);
		Assert.Equal(0, Game.ToolCounter);
	}

	[Fact]
	public void Ribs_joining_shows_an_ad_and_takes_bones_from_the_tray_to_the_ribs()
	{
		var joining = Scene<RibsJoiningScene>("RibsJoiningScene");
		Assert.True(Logged("ShowInterstitial"));
		var joiner = Dmc<BoneJoinerDMC>(3f, -4f, joining, "BonePickerBtnPressed");
		joining.BonePicker = joiner.gameObject;
		joiner.BoneInBP = joiner.transform.GetChild(0).gameObject;
		// Only the first collision object comes from Spots; the second is placed by hand at (-2.5,
		// 2). Each drag goes to the tray first and then to the rib, and after the first drag the
		// next bone shows in the tray.
		Spots(joiner.collisionObjects, 1, 2f);
		joiner.collisionObjects[1].transform.position = new Vector3(-2.5f, 2f);
		Show(joining.tray, joiner.bonesInTray[0]);
		joining.tray.transform.position = new Vector3(-3f, -4f, 0.5f);
		DragTo(joiner, At(joining.tray), At(joiner.collisionObjects[0]));
		Assert.True(joiner.Ribs[0].GetComponent<MeshRenderer>().enabled);
		Assert.True(joiner.bonesInTray[1].activeSelf);
		DragTo(joiner, At(joining.tray), At(joiner.collisionObjects[1]));
		Assert.True(joiner.Ribs[1].GetComponent<MeshRenderer>().enabled);
		EngineHost.Wait(1.1f);
		Assert.True(joining.Balloons.activeSelf && joining.nextButton.activeSelf);
		joining.NextScene();
		EngineHost.Step();
		Assert.Equal("skinJoiningScene", Loaded);
	}

	/// <summary>
	/// After both openers, the zoom passes 1.1 at 2 seconds, the chest opens by 3.1, and by 7.1 the
	/// counter is 1 and the zoom is back under 1.01.
	/// </summary>
	[Fact]
	public void Skin_joining_removes_the_openers_closes_the_chest_stitches_and_bandages()
	{
		var skin = Scene<SkinJoiningScene>("skinJoiningScene");
		skin.LeftOpenerBtnPressed();
		Assert.True(skin.leftOpener.GetComponent<moveTo>().enabled && skin.rightOpenerPointer.activeSelf);
		skin.RightOpenerBtnPressed();
		EngineHost.Wait(2f);
		Assert.True(Scenes.Camera2D.ZoomFactor > 1.1f);
		EngineHost.Wait(1.1f);
		Assert.True(skin.OpenChest.activeSelf && !skin.cutComplete.activeSelf);
		EngineHost.Wait(4f);
		Assert.Equal(1, Game.ToolCounter);
		Assert.True(Scenes.Camera2D.ZoomFactor < 1.01f);

		skin.NeedleBtnPressed();
		skin.NeedleCollidedWithPointer();
		EngineHost.Log.Clear();
		EngineHost.Wait(11.1f);
		// The log is cleared just before the needle's 11.1 seconds, so exactly seven entries of
		// the stitching sound line come from this run.
		Assert.Equal(7, EngineHost.Log.Count(l => l == "sound: woundStichingAni plays nothing"));
		Assert.True(skin.needle.GetComponent<moveTo>().MoveOutOfScreen);
		Assert.Equal(2, Game.ToolCounter);
		skin.BandageBtnPressed();
		skin.BandageCollidedWithPointer();
		EngineHost.Wait(1.1f);
		Assert.True(skin.bandage.activeSelf);
		EngineHost.Wait(3.5f);
		Assert.True(skin.Balloons.activeSelf && skin.nextButton.activeSelf);
		skin.NextScene();
		EngineHost.Step();
		Assert.True(Game.isDental);
		Assert.Equal("SmilyFace", Loaded);
	}

	/// <summary>
	/// The same scene lays itself out by Game.isDental: after a dental run, Home, Replay and
	/// NextSurgery sit at x -2.4, 2.4 and 0, and the FineBanner grows from 0 to near 1 by 1.1
	/// seconds and then shrinks below 0.95; otherwise NextSurgery is at 2.17 and Home at 0, and yes
	/// leads to LevelSelection instead of MainMenu.
	/// </summary>
	[Fact]
	public void The_smiling_face_offers_home_and_replay_after_dental_runs_and_confirms_the_choice()
	{
		Game.isDental = true;
		var smily = Scene<SmilyScene>("SmilyFace");
		Assert.True(Logged("ShowCrossPromotion"));
		smily.FineBanner.transform.localScale = new Vector3(0f, 0f, 1f);
		Show(smily.HomeButton, smily.ReplayButton, smily.NextSurgery, smily.FineBanner);
		EngineHost.Wait(1.1f);
		Assert.Equal(-2.4f, At(smily.HomeButton).x, 3);
		Assert.Equal(2.4f, At(smily.ReplayButton).x, 3);
		Assert.Equal(0f, At(smily.NextSurgery).x, 3);
		Assert.InRange(smily.FineBanner.transform.localScale.x, 0.95f, 1f);
		EngineHost.Wait(0.35f);
		Assert.InRange(smily.FineBanner.transform.localScale.x, 0.8f, 0.95f);
		smily.onHomebuttonclick();
		Assert.True(smily.exitpopup.activeSelf);
		EngineHost.Key(KeyCode.Escape);
		Assert.False(smily.exitpopup.activeSelf);
		Assert.Equal(0, Game.level);
		smily.onyesClick();
		EngineHost.Step();
		Assert.Equal("MainMenu", Loaded);

		Game.isDental = false;
		smily = Scene<SmilyScene>("SmilyFace");
		Show(smily.HomeButton, smily.NextSurgery);
		EngineHost.Wait(0.6f);
		Assert.Equal(2.17f, At(smily.NextSurgery).x, 3);
		Assert.Equal(0f, At(smily.HomeButton).x, 3);
		smily.onNextSurgeryclick();
		smily.onyesClick();
		EngineHost.Step();
		Assert.Equal("LevelSelection", Loaded);
	}

	/// <summary>
	/// Game.SaveplayerPrefs 7 is what NextScene stores in stagesUnlocked, with no Step needed. Each
	/// laser drag starts the ScaleUpDown on the bump's first child, and the laser's scale is back
	/// to 1 after 2.3 seconds.
	/// </summary>
	[Fact]
	public void Cleaning_burns_five_bumps_with_the_laser_creams_them_and_stores_the_stage()
	{
		Game.SaveplayerPrefs = 7;
		var cleaning = Scene<HeartCleaning>("Cleaning");
		var laser = Dmc<LazerDMC>(3f, -4f, cleaning, "LazerBtnPressed");
		var bumps = Spots(laser.collisionObjects, 5, 2f);
		for (int i = 0; i < 5; i++)
		{
			DragTo(laser, At(bumps[i]));
			Assert.True(laser.Bumps[i].transform.GetChild(0).GetComponent<ScaleUpDown>().enabled);
			EngineHost.Wait(2.3f);
			Assert.Equal(1f, laser.transform.localScale.x, 3);
		}
		EngineHost.Wait(2f);
		Assert.False(cleaning.Pointers.activeSelf);
		Assert.Equal(1, Game.ToolCounter);

		var cream = Dmc<CreamDMC>(3f, -4f, cleaning, "CreamBtnPressed");
		// The cream reuses the laser's spots and bumps, so its drags reach the same five places.
		cream.collisionObjects = laser.collisionObjects;
		cream.Bumps = laser.Bumps;
		for (int i = 0; i < 5; i++)
		{
			DragTo(cream, At(bumps[i]));
			Assert.True(cleaning.Drop.activeSelf);
			Assert.True(laser.Bumps[i].transform.GetChild(1).gameObject.activeSelf);
			EngineHost.Wait(2.3f);
			Assert.True(laser.Bumps[i].GetComponent<ScaleUpDown>().enabled);
		}
		EngineHost.Wait(2f);
		Assert.True(cleaning.Balloons.activeSelf && cleaning.nextButton.activeSelf);
		cleaning.NextScene();
		Assert.Equal(7, PlayerPrefs.GetInt("stagesUnlocked"));
	}

	/// <summary>
	/// The creams on four stains, three cuts, the openers and the removal of both openers raise the
	/// counter to 4 before the needle; SaveplayerPrefs 8 ends up in stagesUnlocked.
	/// </summary>
	[Fact]
	public void The_stent_operation_creams_the_stains_cuts_opens_places_the_stent_and_closes()
	{
		Game.SaveplayerPrefs = 8;
		var stunt = Scene<StuntScene>("StuntScene");
		var cream = Dmc<StainsCreamDMC>(3f, -4f, stunt, "CreamBtnPressed");
		var stains = Spots(cream.collisionObjects, 4, 2f);
		for (int i = 0; i < 4; i++)
		{
			DragTo(cream, At(stains[i]));
			Assert.True(cream.Stains[i].transform.GetChild(0).gameObject.activeSelf);
			EngineHost.Wait(2.3f);
		}
		EngineHost.Wait(2f);
		Assert.Equal(1, Game.ToolCounter);

		var scalpel = Dmc<StuntScalpelDMC>(3f, -4f, stunt, "ScalpelBtnPressed");
		var cuts = Spots(scalpel.collisionObjects, 3, 2f);
		for (int i = 0; i < 3; i++) DragTo(scalpel, At(cuts[i]));
		Assert.True(stunt.woundPointers.activeSelf);
		EngineHost.Wait(1.1f);
		Assert.True(stunt.cutComplete.activeSelf && !stunt.woundPointers.activeSelf);
		EngineHost.Wait(1.1f);
		Assert.Equal(2, Game.ToolCounter);

		stunt.leftOpennerCollidedWithPointer();
		Assert.True(stunt.rightOpener.activeSelf);
		stunt.RightOpennerCollidedWithPointer();
		EngineHost.Wait(2.1f);
		Assert.True(stunt.OpenChest.activeSelf);
		EngineHost.Wait(4f);
		Assert.Equal(3, Game.ToolCounter);
		Assert.True(stunt.gpTools[2].activeSelf && stunt.gpTools[3].activeSelf);
		stunt.StuntBtnPressed();
		stunt.StuntCollidedWithPointer();
		Assert.True(stunt.closeVein.activeSelf && !stunt.OpenChest.activeSelf);
		EngineHost.Wait(3.1f);
		// The opener buttons come on only in turn: the left one 3.1 seconds after the stent, the
		// right one once the left is removed.
		Assert.True(stunt.leftOpener.GetComponent<tk2dButton>().enabled);
		stunt.RemoveLeftOpenerBtnPressed();
		Assert.True(stunt.rightOpener.GetComponent<tk2dButton>().enabled);
		stunt.RemoveRightOpenerBtnPressed();
		EngineHost.Wait(1.1f);
		Assert.True(stunt.closeVein.GetComponent<tk2dSpriteAnimator>().enabled);
		EngineHost.Wait(4f);
		Assert.Equal(4, Game.ToolCounter);
		stunt.NeedleBtnPressed();
		stunt.NeedleCollidedWithPointer();
		EngineHost.Wait(11.1f);
		Assert.True(stunt.Balloons.activeSelf && stunt.nextButton.activeSelf);
		stunt.NextScene();
		Assert.Equal(8, PlayerPrefs.GetInt("stagesUnlocked"));
	}

	/// <summary>
	/// characterID 2 picks character2 on load. The cloth and picker stages bring the counter to 2
	/// and the oxy wire to 3; the electrodes bring in the x-ray machine at 1.2 seconds and its
	/// first child at 3.2, and they leave to the right by 7.2.
	/// </summary>
	[Fact]
	public void Bone_check_up_dresses_the_chosen_character_and_takes_the_xray()
	{
		Game.characterID = 2;
		Game.SaveplayerPrefs = 10;
		var bone = Scene<BoneCheckUpScene>("CheckUpBone");
		Assert.True(bone.character2.activeSelf && !bone.character1.activeSelf);
		var events = Load<BCUAnimationMethods>(Obj("Animations"), a => a.CheckUpScene_Objects = bone);
		bone.ClothBtnPressed();
		bone.ClothCollidedWithTooth();
		Assert.False(bone.clothBtn.activeSelf);
		Assert.False(bone.character2.GetComponent<MeshRenderer>().enabled);
		Assert.True(bone.character2.transform.GetChild(1).gameObject.activeSelf);
		bone.CapPressed();
		Assert.True(bone.picker.GetComponent<ScaleUpDown>().enabled && bone.cotton.GetComponent<ScaleUpDown>().enabled);
		bone.pickerCollidedWithCotton();
		bone.pickerCollidedWithBottle();
		Assert.True(bone.picker.GetComponent<Animator>().enabled);
		events.cottonIsColliding();
		events.ShowNextTool();
		Assert.True(bone.gel.activeSelf);
		Assert.Equal(2, Game.ToolCounter);
		bone.injectionBtnPressed();
		bone.InjectionCollidedWithPointer();
		Assert.True(bone.injectionPerform.activeSelf);
		bone.OxyBtnPressed();
		bone.OxyWireCollidedWithPointer();
		EngineHost.Wait(4.2f);
		Assert.Equal(3, Game.ToolCounter);
		bone.ElectrodeBtnPressed();
		Assert.True(bone.xrayPointer.activeSelf);
		bone.electrodeCollidedWithPointer();
		EngineHost.Wait(1.2f);
		Assert.True(bone.xray_machine.activeSelf);
		EngineHost.Wait(2f);
		Assert.True(bone.xray_machine.transform.GetChild(0).gameObject.activeSelf);
		EngineHost.Wait(4f);
		Assert.True(bone.electrodes.GetComponent<moveTo>().MoveOutOfScreenRight);
		Assert.True(bone.Balloons.activeSelf && bone.nextButton.activeSelf);
		bone.NextScene();
		Assert.Equal(10, PlayerPrefs.GetInt("stagesUnlocked"));
	}

	/// <summary>
	/// Each piece takes two drags, to the piece and then to the tray, with 0.6 seconds after each;
	/// the picker's first child shows after the first drag and BoneInTray[i] after the second. The
	/// tray hides 1.5 seconds after the third piece, and the joiner animates for three seconds,
	/// then stops and moves off with its moveTo.
	/// </summary>
	[Fact]
	public void Bone_cure_carries_three_pieces_to_the_tray_then_the_joiner_works_three_seconds()
	{
		Game.SaveplayerPrefs = 12;
		var cure = Scene<BoneCureScene>("BoneCureScene");
		var picker = Dmc<BonePartsPicker>(3f, -4f, cure, "BoneJoinerBtnPressed");
		cure.BonePicker = picker.gameObject;
		var pieces = Spots(picker.collisionObjects, 3, 2f);
		Show(cure.tray);
		cure.tray.transform.position = new Vector3(-5.18f, -4f, 0.5f);
		for (int i = 0; i < 3; i++)
		{
			DragTo(picker, At(pieces[i]));
			Assert.True(picker.transform.GetChild(0).gameObject.activeSelf);
			EngineHost.Wait(0.6f);
			DragTo(picker, At(cure.tray));
			Assert.True(picker.BoneInTray[i].activeSelf);
			EngineHost.Wait(0.6f);
		}
		EngineHost.Wait(1.5f);
		Assert.False(cure.tray.activeSelf);
		Assert.Equal(1, Game.ToolCounter);

		cure.BoneJoinerBtnPressed();
		cure.BoneJoinerCollidedWithPointer();
		Assert.True(cure.BoneJoiner.GetComponent<Animator>().enabled);
		EngineHost.Wait(3.1f);
		Assert.False(cure.BoneJoiner.GetComponent<Animator>().enabled);
		Assert.True(cure.BoneJoiner.GetComponent<moveTo>().enabled);
		Assert.True(cure.Balloons.activeSelf && cure.nextButton.activeSelf);
		cure.NextScene();
		EngineHost.Step();
		Assert.Equal(12, PlayerPrefs.GetInt("stagesUnlocked"));
		Assert.Equal("skinJoiningScene", Loaded);
	}

	/// <summary>
	/// Loading LastScene alone resets ToolCounter from 4 to 0.
	/// </summary>
	[Fact]
	public void The_last_scene_resets_the_tool_counter_and_links_to_more_games_and_the_map()
	{
		Game.ToolCounter = 4;
		var last = Scene<LastScene>("LastScene");
		Assert.Equal(0, Game.ToolCounter);
		last.MoreFun();
		Assert.True(Logged("url: market://search"));
		last.changeScene();
		EngineHost.Step();
		Assert.Equal("LevelSelection", Loaded);
	}

	/// <summary>
	/// Game flags drive the scene frame by frame: isXrayDone moves Detole to x -0.3 within 0.6
	/// seconds and is cleared; isInjection shows SadFace and turns the eyebrow to 15 degrees;
	/// isInjectionComplete undoes both and slides Shirt and Cap to their end places.
	/// </summary>
	[Fact]
	public void Chest_treatment_unlocks_its_tools_and_follows_the_xray_and_injection_flags()
	{
		var chest = Scene<ChestTreatment>("ChestTreatment");
		Assert.False(Game.isScene);
		Show(chest.Detole, chest.Eyebrow, chest.Shirt, chest.Cap);
		Lock(chest.Plucker, chest.Injection);
		chest.OnBottleCapClick();
		chest.OnInjectionBottleCapClick();
		Assert.True(chest.Plucker.GetComponent<Animator>().enabled && chest.Plucker.GetComponent<BoxCollider>().enabled);
		Assert.True(chest.Injection.GetComponent<Animator>().enabled && chest.Injection.GetComponent<BoxCollider>().enabled);

		Game.isXrayDone = true;
		EngineHost.Wait(0.6f);
		Assert.Equal(-0.3f, chest.Detole.transform.position.x, 3);
		Assert.False(Game.isXrayDone);
		Game.isInjection = true;
		EngineHost.Wait(0.4f);
		Assert.True(chest.SadFace.activeSelf);
		Assert.Equal(15f, chest.Eyebrow.transform.rotation.eulerAngles.z, 2);
		Game.isInjection = false;
		Game.isInjectionComplete = true;
		EngineHost.Wait(0.6f);
		Assert.False(chest.SadFace.activeSelf);
		Assert.Equal(0f, chest.Eyebrow.transform.rotation.eulerAngles.z, 2);
		Assert.Equal(1.076915f, chest.Shirt.transform.position.x, 3);
		Assert.Equal(-1.285869f, chest.Cap.transform.position.x, 3);

		// This test sets no GameLevel, yet next stores 6, the same value the theory reaches from
		// 5.
		chest.onnextbuttonclick();
		EngineHost.Step();
		Assert.Equal(6, PlayerPrefs.GetInt("GameLevel"));
		Assert.Equal("LevelSelection", Loaded);
	}

	/// <summary>
	/// GameLevel 8 becomes 9; the second Step gives the loaded map a frame before its buttons are
	/// read, and button index 8, which is level 9, is open while index 9 is not.
	/// </summary>
	[Fact]
	public void Stitching_next_unlocks_level_nine_on_the_map()
	{
		PlayerPrefs.SetInt("GameLevel", 8);
		Scene<StitchingScene>("StitchingScene").onnextbuttonclick();
		EngineHost.Step();
		EngineHost.Step();
		Assert.Equal(9, PlayerPrefs.GetInt("GameLevel"));
		Assert.Equal(8, Game.LevelId);
		var map = (LevelSelection)Scenes.Controller;
		Assert.True(map.Buttons.transform.GetChild(8).GetComponent<tk2dButton>().enabled);
		Assert.False(map.Buttons.transform.GetChild(9).GetComponent<tk2dButton>().enabled);
	}
}
