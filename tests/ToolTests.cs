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
}
