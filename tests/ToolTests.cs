using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 29 to 48: the drag tools, wired to their objects as a scene file would.</summary>
public class ToolTests : World
{
	[Fact]
	public void The_injection_dropped_on_its_pointer_makes_the_patient_sad_then_undresses_him()
	{
		var chest = Scene<ChestTreatment>("ChestTreatment");
		chest.Shirt.SetActive(true);
		var injection = (DragInjection)Scenes.Add("DragInjection", 2f, -4f);
		EngineHost.Down(2f, -4f);
		Assert.True(injection.Pointer.activeSelf);
		EngineHost.Drag(1f, -2.5f);
		EngineHost.Up();
		EngineHost.Wait(0.3f);
		Assert.Equal(2f, injection.transform.position.x, 3);
		Assert.False(Game.isInjection);

		EngineHost.Down(2f, -4f);
		EngineHost.Drag(0f, 0f);
		Assert.True(Game.isInjection);
		Assert.True(chest.SadFace.activeSelf);
		EngineHost.Up();
		Assert.Equal(0f, injection.transform.position.x, 3);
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
		EngineHost.Wait(1.1f);
		Assert.Equal(3f, cloth.transform.position.x, 3);
		EngineHost.Down(3f, -4f);
		Assert.True(scene.pointer.activeSelf);
		EngineHost.Wait(0.3f);
		Assert.Equal(1.2f, cloth.transform.localScale.x, 3);
		EngineHost.Up();
		Assert.Equal(new Vector3(3f, -4f).ToString(), cloth.transform.position.ToString());
		EngineHost.Wait(0.3f);
		Assert.True(cloth.transform.localScale.x < 1f);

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
		Music();
		var holes = Obj("DrillHoles", 0f, 0f, true, Enumerable.Range(0, 6).Select(i => With("Hole", typeof(BoxCollider))).ToArray());
		for (int i = 0; i < 6; i++) holes.transform.GetChild(i).position = new Vector3(1.5f * i - 4f, 1f);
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
			Assert.Equal(hole.position.x, script.Pointer.transform.position.x, 3);
			EngineHost.Drag(hole.position.x, hole.position.y + 0.02f);
			EngineHost.Up();
			EngineHost.Wait(1f);
			Assert.True(hole.gameObject.activeSelf);
			Assert.True(hole.localScale.x < 1f);
			EngineHost.Wait(1.4f);
			Assert.Equal(1f, hole.localScale.x, 3);
		}
		EngineHost.Wait(0.7f);
		Assert.Equal(-4f, rod.transform.position.y, 3);
		Assert.False(script);
	}

	[Fact]
	public void The_wrench_tightens_five_screws_then_opens_the_first_retractor()
	{
		Music();
		var wrench = Tool<DragWrench>(0f, -4.0211f);
		var placed = wrench.ScrewAfterPlacing;
		Show(placed, wrench.ScrewAfterTightening);
		for (int i = 0; i < 5; i++)
		{
			placed.transform.GetChild(i).position = new Vector3(1.5f * i - 3f, 1f);
			placed.transform.GetChild(i).gameObject.AddComponent<BoxCollider>();
		}
		EngineHost.Step();
		for (int i = 0; i < 5; i++)
		{
			var screw = placed.transform.GetChild(i).position;
			EngineHost.Down(0f, -4f);
			Assert.True(wrench.Pointer.activeSelf);
			EngineHost.Drag(screw.x, screw.y);
			Assert.True(wrench.WrenchAfterPick.activeSelf);
			EngineHost.Up();
			EngineHost.Wait(2f);
		}
		Assert.True(wrench.RetracterPointer.activeSelf);
		Assert.True(wrench.Retracter1.GetComponent<tk2dButton>().enabled);
		Assert.False(wrench);
	}

	[Fact]
	public void Each_stethoscope_brings_the_machine_runs_the_current_then_sends_the_machine_away()
	{
		Music();
		foreach (var stethoscope in new MonoBehaviour[] { Tool<DragStethoscope1>(0f, -4.4f), Tool<DragStethoscope2>(0f, -4.4f) })
		{
			dynamic tool = stethoscope;
			Show(tool.Machine, tool.Current, tool.Electrode, tool.Stethoscope2, tool.StethoscopeAfterPick2);
			EngineHost.Step();
			EngineHost.Down(0f, -4.4f);
			Vector3 pointer = tool.Pointer.transform.position;
			EngineHost.Drag(pointer.x, pointer.y);
			EngineHost.Up();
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
		Music();
		foreach (bool inBackScene in new[] { false, true })
		{
			Game.isScene = inBackScene;
			Game.isXrayDone = false;
			MonoBehaviour electrode = inBackScene ? Tool<DragElectrode2>(1.1f, -4.4f) : Tool<DragElectrode1>(-0.7f, -4.2f);
			dynamic tool = electrode;
			Show(tool.Machine, tool.Background, tool.ElectrodeAfterPick2, tool.NextButton);
			tk2dSprite background = tool.Background.AddComponent<tk2dSprite>();
			background.color = new Color(1f, 1f, 1f, 0f);
			EngineHost.Step();
			var start = electrode.transform.position;
			EngineHost.Down(start.x, start.y);
			Vector3 pointer = tool.Pointer.transform.position;
			EngineHost.Drag(pointer.x, pointer.y);
			EngineHost.Up();
			EngineHost.Wait(1f);
			Assert.True(background.color.a > 0.5f);
			EngineHost.Wait(1f);
			Assert.True(((GameObject)tool.Xray).activeSelf);
			EngineHost.Wait(2.5f);
			Assert.Equal(2.47f, ((GameObject)tool.NextButton).transform.position.x, 3);
			Assert.Equal(!inBackScene, Game.isXrayDone);
			Assert.False(electrode);
		}
	}
}
