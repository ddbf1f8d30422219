using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 1 to 8: consent, menus, level map, stage selection, loading, music and sounds.</summary>
public class MenuTests : World
{
	[Fact]
	public void Consent_shows_the_panel_until_accepted_then_skips_it()
	{
		var panel = Obj("Panel");
		var policy = Load<PrivacyPolicyScript>(Obj("Policy"), p => p.Panel = panel);
		EngineHost.Step();
		Assert.True(panel.activeSelf);
		Assert.Equal(0, Application.loadedLevel);
		policy.readMore();
		Assert.True(Logged("url: http://www.gamestudio.example/privacy-policy/"));
		policy.AcceptPolicy();
		EngineHost.Step();
		Assert.True(PlayerPreFX.GetBool("ACCEPT_POLICY"));
		Assert.Equal(1, Application.loadedLevel);

		var again = Obj("Panel");
		Load<PrivacyPolicyScript>(Obj("Policy"), p => p.Panel = again);
		Assert.False(again.activeSelf);
		EngineHost.Log.Clear();
		EngineHost.Step();
		Assert.True(Logged("scene: mainScene"));
	}

	[Fact]
	public void Stage_selection_locks_the_stages_past_the_unlocked_count_and_loads_the_chosen_one()
	{
		Game.stagesUnlocked = 2;
		Game.StageSelected = 1;
		var stages = Scene<StageSelection>("StageSelection");
		stages.lodingImage.SetActive(true);
		var locked = stages.levels[3];
		Assert.False(locked.GetComponent<Button>().interactable);
		Assert.False(locked.GetComponent<Animator>().enabled);
		Assert.True(locked.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(stages.levels[2].GetComponent<Button>().interactable);
		Assert.True(stages.levels[1].GetComponent<Animator>().enabled);
		EngineHost.Wait(3f);
		Assert.False(stages.lodingImage.activeSelf);

		stages.characterNumber(2);
		Assert.Equal(2, Game.characterID);
		stages.StageSelectionPressed(13);
		EngineHost.Step();
		Assert.Equal(2, Application.loadedLevel);
		stages.StageSelectionPressed(3);
		EngineHost.Step();
		Assert.Equal(3, Game.SaveplayerPrefs);
		Assert.Equal("HeartReplaceScene", Scenes.BuildList[Application.loadedLevel]);
	}

	[Fact]
	public void Stage_selection_goes_back_one_scene_in_build_order()
	{
		Scene<StageSelection>("StageSelection").changeScene();
		EngineHost.Step();
		Assert.Equal("mainScene", Scenes.BuildList[Application.loadedLevel]);
	}

	[Fact]
	public void The_first_music_survives_scene_loads_and_later_copies_destroy_themselves()
	{
		Scene<mainScene>("mainScene");
		var music = GameObject.Find("Music");
		Application.LoadLevel("MainMenu");
		EngineHost.Step();
		var copy = With("Music", typeof(AudioSource), typeof(MusicControllar), typeof(DontDestoryObject));
		EngineHost.Step();
		Assert.True(music);
		Assert.False(copy);
		Assert.Same(music, GameObject.Find("Music"));
	}

	[Fact]
	public void Each_sound_effect_plays_its_clip_and_a_second_helper_logs_an_error()
	{
		var helper = Music();
		helper.ToolCompletionSound();
		helper.StageCompletionSound();
		helper.ToolPickerSound();
		helper.ScrewPlacingSound();
		helper.PlayTraySound();
		helper.PlayXraySound();
		foreach (var clip in new[] { "ToolSound", "StageCompletion", "ToolPickSound", "ScrewSound", "TraySound", "XrayAnimSound" })
		{
			Assert.True(Logged("SoundEffects plays " + clip), clip);
		}
		With("Second", typeof(AudioSource), typeof(SoundEffectHelper));
		Assert.True(Logged("error: Multiple instances of SoundEffectsHelper!"));
		Assert.Same(helper, SoundEffectHelper.Instance);
	}
}
