/*
 * Tests for the menu scenes, driven through MenuManager, LevelSelect and OptionsPanel messages.
 * They check which panels are active, which scene is loaded, what PlayerPrefs holds and what the
 * VolumeManager's volume reads. Slider changes are expected in prefs at once, and the saved
 * volumes are expected to carry into level sounds. Game.Load clears prefs and the OptionsPannel
 * statics, so the mute memory of one test cannot leak into the next.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// The pref keys for the saved music and sound volumes, read back directly to check what was
	/// stored.
	/// </summary>
	const string MUSIC_KEY = "com.pg.ambulanceMusicSavedVolume";
	const string SOUND_KEY = "com.pg.ambulanceSoundSavedVolume";

	[Fact]
	public void MainMenuPanelsEachSwapWithTheMainPanel()
	{
		Game.Load("MainMenu");
		Assert.True(Game.Active("MainPanel"));
		// Each pair is a menu message and the panel it opens. Sending the message a second time
		// must bring back the main panel.
		foreach (string[] pair in new[] { new[] { "options_on_off", "OptionsPanel" }, new[] { "achivments_on_off", "AchievementsPanel" }, new[] { "popupexitpannel", "ExitQuestionPanel" } })
		{
			Game.Send("MenuManager", pair[0]);
			Assert.False(Game.Active("MainPanel"));
			Assert.True(Game.Active(pair[1]));
			Game.Send("MenuManager", pair[0]);
			Assert.True(Game.Active("MainPanel"));
			Assert.False(Game.Active(pair[1]));
		}
	}

	[Fact]
	public void ExitLoadsTheExitSceneThatQuitsTwoSecondsLater()
	{
		Game.Load("MainMenu");
		Game.Send("MenuManager", "exit_game");
		Assert.Equal("Exit", Application.loadedLevelName);
		// Quit fires between 96 and 105 frames after the exit scene loads.
		Game.Step(95);
		Assert.False(Engine.quit);
		Game.Step(10);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MoreGamesOpensTheStoreAddress()
	{
		Game.Load("MainMenu");
		// Opening the address is seen only as console output, which Game.Output captures.
		string output = Game.Output(() => Game.Send("MenuManager", "more_games"));
		Assert.Contains("open https://store.example/apps/details?id=com.example.ambulancegame", output);
	}

	[Fact]
	public void PlayLoadsTheFirstLevel()
	{
		Game.Load("MainMenu");
		Game.Send("MenuManager", "play");
		Assert.Equal("level_1", Application.loadedLevelName);
		Assert.True(Game.Active("Car"));
	}

	[Fact]
	public void LevelSelectLoadsLevelNWhoseEndUnlocksItsAchievement()
	{
		Game.Load("LevelSelect");
		Game.Send("LevelSelect", "play_level", 3);
		Assert.Equal("level_3", Application.loadedLevelName);
		// One frame lets level_3 set up before its end sensor is touched.
		Game.Step(1);
		Game.Touch("EndSensor", "Wheel");
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_completed_level_3"));
	}

	[Fact]
	public void AchievementsListShowsEachBadgeFromTheStoredFlags()
	{
		Game.Load("MainMenu");
		PlayerPrefs.SetInt("achievement_completed_level_2", 1);
		PlayerPrefs.SetInt("achievement_medicine_all", 1);
		// The best-score pref key is this prefix followed by the Score's BEST_SCORE_GOLD constant.
		PlayerPrefs.SetInt("com.pg.ambulance" + Game.Score.BEST_SCORE_GOLD, 4200);
		Game.Send("MenuManager", "achivments_on_off");
		Game.Step(1);
		// Each badge has a plain object shown when its flag is set and a variant ending in B shown
		// when it is not. Level 1 and 20000 gold have no flag, so their variants show.
		Assert.True(Game.Active("levelAchivment_2"));
		Assert.False(Game.Active("levelAchivment_2B"));
		Assert.True(Game.Active("levelMedicine_All"));
		Assert.True(Game.Active("levelAchivment_1B"));
		Assert.False(Game.Active("levelAchivment_1"));
		Assert.True(Game.Active("gold_collected_20000b"));
		Assert.Equal(74f, Game.Get<GridLayoutGroup>("Grid").cellSize.x);
		Assert.Equal("4200", Game.Get<Text>("BestScore").text);
	}

	[Fact]
	public void OptionsSaveTheVolumesAndMuteSwapsToZeroAndBack()
	{
		Game.Load("MainMenu");
		Game.Send("MenuManager", "options_on_off");
		Game.Step(1);
		// Music defaults to 0.5 on a first start.
		Assert.Equal(0.5f, Game.Get<Slider>("MusicSlider").value);
		Game.Get<Slider>("MusicSlider").value = 0.3f;
		Game.Get<Slider>("SoundSlider").value = 0.4f;
		// Moving a slider saves its value to prefs at once, and SoundManager.volume follows the
		// music slider.
		Assert.Equal(0.3f, PlayerPrefs.GetFloat(MUSIC_KEY));
		Assert.Equal(0.4f, PlayerPrefs.GetFloat(SOUND_KEY));
		Assert.Equal(0.3f, SoundManager.volume);

		Game.Send("OptionsPanel", "mute_music");
		// Mute sets slider and pref to 0 and changes the button's label. A second mute restores
		// the 0.3 from before.
		Assert.Equal(0f, Game.Get<Slider>("MusicSlider").value);
		Assert.Equal(0f, PlayerPrefs.GetFloat(MUSIC_KEY));
		Assert.Equal("A", Game.Find("MusicButton").GetComponentInChildren<Text>().text);
		Game.Send("OptionsPanel", "mute_music");
		Assert.Equal(0.3f, Game.Get<Slider>("MusicSlider").value);
		Assert.Equal(0.3f, Singleton<VolumeManager>.Instance.volume.musicVolume);

		Game.Send("MenuManager", "play");
		string output = Game.Output(() => Game.Step(1));
		// Engine sound at 0.35 × the 0.4 sound volume = 0.14.
		Assert.Contains("sound engine at 0.14", output);
	}

	[Fact]
	public void UnmutingAfterTheMenuIsReopenedRestoresTheValuesBeforeMuting()
	{
		Game.Load("MainMenu");
		Game.Send("MenuManager", "options_on_off");
		Game.Step(1);
		Game.Send("OptionsPanel", "mute_music");
		Game.Send("OptionsPanel", "mute_sound");
		Game.Send("MenuManager", "play");
		Game.Step(1);
		Game.Send("HUD", "back_to_menu");
		Game.Send("MenuManager", "options_on_off");
		Game.Step(1);
		// After a level and back to the menu, the sliders still read the muted 0.
		Assert.Equal(0f, Game.Get<Slider>("MusicSlider").value);

		Game.Send("OptionsPanel", "mute_music");
		Game.Send("OptionsPanel", "mute_sound");
		// Unmuting after the menu was reopened must bring back the values from before muting: 0.5
		// music and 1 sound, both in the sliders and in prefs.
		Assert.Equal(0.5f, Game.Get<Slider>("MusicSlider").value);
		Assert.Equal(0.5f, Singleton<VolumeManager>.Instance.volume.musicVolume);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat(MUSIC_KEY));
		Assert.Equal(1f, Game.Get<Slider>("SoundSlider").value);
		Assert.Equal(1f, PlayerPrefs.GetFloat(SOUND_KEY));
	}

	[Fact]
	public void VolumeSavesTheDefaultsOnTheFirstStartAndLoadsTheSavedValuesLater()
	{
		Volume volume = Singleton<VolumeManager>.Instance.volume;
		PlayerPrefs.DeleteAll();
		volume.soundVolume = volume.musicVolume = 0.2f;
		// With prefs empty, setUp saves the defaults of 1 for sound and 0.5 for music and
		// overwrites the 0.2 held in memory.
		volume.setUp();
		Assert.Equal(1f, PlayerPrefs.GetFloat(SOUND_KEY));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat(MUSIC_KEY));
		Assert.Equal(0.5f, volume.musicVolume);

		PlayerPrefs.SetFloat(SOUND_KEY, 0.7f);
		PlayerPrefs.SetFloat(MUSIC_KEY, 0.1f);
		// With values already saved, setUp loads them instead of the defaults.
		volume.setUp();
		Assert.Equal(0.7f, volume.soundVolume);
		Assert.Equal(0.1f, volume.musicVolume);
	}
}
