using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 9 to 28: the operation scenes, loaded through the example's scene building.</summary>
public class SceneTests : World
{
	static string Loaded => Scenes.BuildList[Application.loadedLevel];

	[Fact]
	public void Chest_treatment_unlocks_its_tools_and_follows_the_xray_and_injection_flags()
	{
		var chest = Scene<ChestTreatment>("ChestTreatment");
		Assert.False(Game.isScene);
		Show(chest.Detole, chest.Eyebrow, chest.Shirt, chest.Cap);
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

		chest.onnextbuttonclick();
		EngineHost.Step();
		Assert.Equal(6, PlayerPrefs.GetInt("GameLevel"));
		Assert.Equal("LevelSelection", Loaded);
	}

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
