/*
 * Builds the menu, map and consent scenes either through Scene<T> or by hand from Obj and Load,
 * then drives them with button methods, with EngineHost.Key for Escape and with EngineHost.Step or
 * Wait for frames. Results are read from the shared Game fields, PlayerPrefs,
 * Application.loadedLevel mapped through Scenes.BuildList, and the EngineHost log, whose lines
 * record opened URLs, sounds, ads and scene loads. After a button asks for a load, each test steps
 * a frame before reading the loaded level.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Consent, menus, level map, stage selection, loading, music and sounds.</summary>
public class MenuTests : World
{
	/// <summary>
	/// The first Load shows the panel and keeps level 0 until AcceptPolicy is called; the second
	/// runs with the acceptance already stored, so its panel is hidden at once and the next frame
	/// loads mainScene.
	/// </summary>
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
		// Clearing the log first makes the check prove that this frame logged the load, not an
		// earlier one.
		EngineHost.Log.Clear();
		EngineHost.Step();
		Assert.True(Logged("scene: mainScene"));
	}

	/// <summary>
	/// With two stages unlocked, levels[3] is locked (its button is not interactable, its animator
	/// is off and its first child is shown), while levels[2] is interactable and levels[1]
	/// animates.
	/// </summary>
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
		// StageSelectionPressed(13) leads to build index 2, while 3 stores 3 in
		// Game.SaveplayerPrefs and leads to HeartReplaceScene.
		stages.StageSelectionPressed(13);
		EngineHost.Step();
		Assert.Equal(2, Application.loadedLevel);
		stages.StageSelectionPressed(3);
		EngineHost.Step();
		Assert.Equal(3, Game.SaveplayerPrefs);
		Assert.Equal("HeartReplaceScene", Scenes.BuildList[Application.loadedLevel]);
	}

	/// <summary>
	/// Selecting stage 5 with 2 unlocked lifts the count to 5, opening levels[5] but not levels[6];
	/// reloading with stage 1 selected leaves the count at 5.
	/// </summary>
	[Fact]
	public void The_unlocked_stage_count_rises_to_the_selected_stage_and_never_falls()
	{
		Game.stagesUnlocked = 2;
		Game.StageSelected = 5;
		var stages = Scene<StageSelection>("StageSelection");
		Assert.Equal(5, Game.stagesUnlocked);
		Assert.True(stages.levels[5].GetComponent<Button>().interactable);
		Assert.False(stages.levels[6].GetComponent<Button>().interactable);
		Game.StageSelected = 1;
		Scene<StageSelection>("StageSelection");
		Assert.Equal(5, Game.stagesUnlocked);
	}

	[Fact]
	public void Stage_selection_goes_back_one_scene_in_build_order()
	{
		Scene<StageSelection>("StageSelection").changeScene();
		EngineHost.Step();
		Assert.Equal("mainScene", Scenes.BuildList[Application.loadedLevel]);
	}

	/// <summary>
	/// The copy is made after the load with the same components; one Step later it has been
	/// destroyed, which the implicit bool conversion reports as false, while Find still returns the
	/// first Music object.
	/// </summary>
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

	/// <summary>
	/// Every sound method logs its own clip name; a second SoundEffectHelper logs an error and
	/// leaves Instance on the first.
	/// </summary>
	[Fact]
	public void Each_sound_effect_plays_its_clip_and_a_second_helper_logs_an_error()
	{
		var helper = Scenes.Music();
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

	[Fact]
	public void The_menu_shows_the_overlay_on_later_starts_pauses_for_the_exit_menu_and_plays_the_music()
	{
		// Ad set to 1 makes this a later start, so the loading overlay shows; the saved
		// stagesUnlocked of 4 is read into Game.StageSelected.
		PlayerPrefs.SetInt("Ad", 1);
		PlayerPrefs.SetInt("stagesUnlocked", 4);
		var menu = Scene<mainScene>("mainScene");
		Assert.Equal(4, Game.StageSelected);
		Assert.True(menu.lodingImage.activeSelf);
		// While the overlay is up, Escape is ignored; once it hides after three seconds, Escape
		// toggles the exit menu, setting Time.timeScale to 0 while the menu is open and back to 1
		// when it closes.
		EngineHost.Key(KeyCode.Escape);
		Assert.False(menu.exitMenu.activeSelf);
		EngineHost.Wait(3f);
		Assert.False(menu.lodingImage.activeSelf);
		EngineHost.Key(KeyCode.Escape);
		Assert.True(menu.exitMenu.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		EngineHost.Key(KeyCode.Escape);
		Assert.False(menu.exitMenu.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		// NoExit closes the menu that this fourth Escape opened, restores the time scale and opens
		// a store URL.
		EngineHost.Key(KeyCode.Escape);
		menu.NoExit();
		Assert.False(menu.exitMenu.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Logged("url: market://details"));

		var music = GameObject.Find("Music").GetComponent<AudioSource>();
		menu.MusicOff();
		Assert.False(music.isPlaying);
		menu.MusicOn();
		Assert.True(music.isPlaying);
		menu.OpenFB();
		menu.MoreFun();
		Assert.True(Logged("url: https://www.facebook.com/taldefen"));
		Assert.True(Logged("url: market://search"));
		menu.YesExit();
		Assert.True(EngineHost.QuitRequested);
		menu.changeScene();
		EngineHost.Step();
		Assert.Equal("StageSelection", Scenes.BuildList[Application.loadedLevel]);
	}

	/// <summary>
	/// On the first load no interstitial is logged; coming back from LevelSelection logs one and
	/// sets Game.isDouble, and the muted music and the sound-off button carry over.
	/// </summary>
	[Fact]
	public void The_main_menu_slides_in_in_turn_shows_ads_on_returns_and_keeps_the_sound_choice()
	{
		var menu = Scene<MainMenu>("MainMenu");
		Assert.False(Logged("ShowInterstitial"));
		var buttons = menu.Buttons.transform;
		// The animated objects are shown first so that their motions run; at 0.6 seconds the logo
		// is at y 2.86 and the second button at y 0, and by 1.8 seconds the machine and both
		// buttons have reached their later places.
		Show(menu.Logo, menu.XrayMachine, menu.Buttons, buttons.GetChild(0).gameObject, buttons.GetChild(1).gameObject);
		EngineHost.Wait(0.6f);
		Assert.Equal(2.86f, menu.Logo.transform.position.y, 3);
		Assert.Equal(0f, buttons.GetChild(1).position.y, 3);
		EngineHost.Wait(1.2f);
		Assert.Equal(-2.070166f, menu.XrayMachine.transform.position.x, 3);
		Assert.Equal(2.143902f, buttons.GetChild(0).position.x, 3);
		Assert.Equal(-1.75f, buttons.GetChild(1).position.y, 3);

		menu.OnSoundOffClick();
		Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().mute);
		Assert.True(menu.SoundOffButton.activeSelf && !menu.SoundOnButton.activeSelf);
		menu.onRateUsButtonClick();
		menu.onMoregamesClick();
		Assert.True(Logged("url: market://details") && Logged("url: market://search"));
		EngineHost.Key(KeyCode.Escape);
		Assert.True(menu.ExitScreen.activeSelf);
		EngineHost.Key(KeyCode.Escape);
		Assert.False(menu.ExitScreen.activeSelf);
		menu.OnPlayButtonClick();
		EngineHost.Step();
		Assert.Equal("LevelSelection", Scenes.BuildList[Application.loadedLevel]);

		menu = Scene<MainMenu>("MainMenu");
		Assert.True(Logged("ShowInterstitial"));
		Assert.True(Game.isDouble);
		Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().mute);
		Assert.True(menu.SoundOffButton.activeSelf && !menu.SoundOnButton.activeSelf);
		menu.OnExitButtonClick();
		Assert.True(EngineHost.QuitRequested);
	}

	/// <summary>
	/// Builds twelve children at x 0 to 11, so child i sits at x = i and an x position on the map
	/// names a child index.
	/// </summary>
	static GameObject Row(string name) => Obj(name, 0f, 0f, true, Enumerable.Range(0, 12).Select(i => Obj(name + i, i, 0f)).ToArray());

	static LevelSelection Map(GameObject buttons, GameObject locks)
	{
		foreach (int i in Enumerable.Range(0, 12)) EngineHost.AddComponent(buttons.transform.GetChild(i).gameObject, typeof(tk2dButton), false);
		return Load<LevelSelection>(Obj("Map"), m =>
		{
			m.Buttons = buttons;
			m.Locks = locks;
			m.Glow = Obj("Glow");
			m.Background = Obj("Background");
			m.exitpopup = Obj("Popup", 0f, 0f, false);
		});
	}

	/// <summary>
	/// GameLevel 3 opens buttons 0 to 2 and shows the locks from index 3 on; the glow at x 2 marks
	/// child 2, the newest level reached. Game.isDouble, set before the load, is cleared without an
	/// interstitial being logged.
	/// </summary>
	[Fact]
	public void The_level_map_unlocks_the_reached_levels_marks_the_newest_and_loads_each_level()
	{
		PlayerPrefs.SetInt("GameLevel", 3);
		Game.isDouble = true;
		GameObject buttons = Row("Buttons"), locks = Row("Locks");
		var map = Map(buttons, locks);
		EngineHost.Wait(1.1f);
		Assert.False(Logged("ShowInterstitial"));
		Assert.False(Game.isDouble);
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal(i < 3, buttons.transform.GetChild(i).GetComponent<tk2dButton>().enabled);
			Assert.Equal(i >= 3, locks.transform.GetChild(i).gameObject.activeSelf);
		}
		Assert.Equal(2f, map.Glow.transform.position.x, 3);
		Assert.Equal(-2.247054f, map.Background.transform.position.x, 3);
		map.onHomeClick();
		Assert.True(map.exitpopup.activeSelf);
		EngineHost.Key(KeyCode.Escape);
		Assert.False(map.exitpopup.activeSelf);

		string[] levels = { "NurseMakeOver", "BackBoneXray", "BackTreatMent", "BackBoneSurgery", "ChestTreatment", "ChestSurgery", "ChestBoneScene", "StitchingScene", "checkUpScene", "SkinCuttingScene", "RibsCuttingScene", "HeartReplaceScene" };
		for (int i = 0; i < 12; i++)
		{
			// The handlers are found by name, OnLevel1Click to OnLevel12Click, so renaming one
			// makes GetMethod return null and the call throw.
			typeof(LevelSelection).GetMethod("OnLevel" + (i + 1) + "Click").Invoke(map, null);
			EngineHost.Step();
			Assert.Equal(levels[i], Scenes.BuildList[Application.loadedLevel]);
			// Only levels 10 to 12, indexes 9 to 11, set Game.isDental.
			Assert.Equal(i >= 9, Game.isDental);
		}
		map.onyesClick();
		EngineHost.Step();
		Assert.Equal("MainMenu", Scenes.BuildList[Application.loadedLevel]);
	}

	/// <summary>
	/// The bar's x scale starts at 0, is near half at 1.5 seconds and is exactly 1 once the overlay
	/// hides by 3.1 seconds.
	/// </summary>
	[Fact]
	public void The_loading_bar_fills_over_three_seconds_then_the_overlay_hides()
	{
		var bar = Obj("Bar");
		bar.transform.localScale = new Vector3(0f, 1f, 1f);
		var overlay = Obj("LoadingScreen", 0f, 0f, true, bar);
		overlay.AddComponent<LoadingScreen>();
		EngineHost.Wait(1.5f);
		Assert.True(overlay.activeSelf);
		Assert.InRange(bar.transform.localScale.x, 0.4f, 0.6f);
		EngineHost.Wait(1.6f);
		Assert.False(overlay.activeSelf);
		Assert.Equal(1f, bar.transform.localScale.x, 3);
	}
}
