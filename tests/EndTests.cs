/*
 * Checks the end of a level and the end of the game by driving scenes through the Game helpers:
 * loading, stepping frames, touching colliders and sending messages. Each test then asserts on
 * score fields, UI objects and PlayerPrefs keys. FinishLevel is the shared path to a finished
 * level: it collects both coins and the listed patients, touches the end sensor and waits for the
 * well-done panel. The last test runs the built program twice as a separate process against one
 * temporary prefs file, to check that a total saved in one run loads in the next.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndTests
{
	/// <summary>
	/// Passing all five of these to FinishLevel touches every patient; the icon names checked later
	/// differ from these object names.
	/// </summary>
	static readonly string[] KINDS = { "Orangutan", "Ninja", "Astronauta", "Mimo", "Pirata" };

	static void FinishLevel(string level, params string[] rescued)
	{
		Engine.LoadScene(level);
		// Lets the loaded scene run a frame before any contact is sent.
		Game.Step(1);
		Game.Touch("Car", "Coin1");
		Game.Touch("Car", "Coin2");
		foreach (string patient in rescued) Game.Touch("Car", patient);
		Game.Touch("EndSensor", "Wheel");
		// StepUntil reports whether the condition came true within the frame limit, so a panel
		// that never opens fails here.
		Assert.True(Game.StepUntil(() => Game.Active("WellDonePanel"), 110));
	}

	static Color Icon(string name)
	{
		return Game.Get<Image>(name + "(Clone)").color;
	}

	[Fact]
	public void WellDoneMovesTheGoldTalliesEveryRescueShowsPerfectAndPlaysTheNextLevel()
	{
		Game.Load("MainMenu");
		FinishLevel("level_1", KINDS);
		// Each coin is worth 100 here, so two coins give 200. After two frames the drain has moved
		// 100 into totalGold, and TotalScore shows it padded to ten digits.
		Assert.Equal(200, Game.Score.levelGold);
		string output = Game.Output(() => Game.Step(2));
		Assert.Contains("sound cash at 1", output);
		Assert.Equal(100, Game.Score.levelGold);
		Assert.Equal(100, Game.Score.totalGold);
		Assert.Equal("0000000100", Game.Get<Text>("TotalScore").text);
		Assert.True(Game.StepUntil(() => Game.Active("nextButton"), 100));
		Assert.Equal(200, Game.Score.totalGold);
		foreach (string icon in new[] { "Monkey", "Ninja", "Pirata", "Astronauta", "Mimo" })
			Assert.Equal(Color.white.ToString(), Icon(icon).ToString());
		Assert.True(Game.Active("perfectPannel"));
		Assert.True(Game.Active("PerfectEffect"));
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_completed_perfect_level_1"));

		Game.Send("WellDonePanel", "play_next");
		Assert.Equal("level_2", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("level_1_finished"));
	}

	[Fact]
	public void WellDoneSkipsTheDrainTalliesInOrderAndIsNotPerfectWithAPatientLeft()
	{
		Game.Load("MainMenu");
		FinishLevel("level_1", "Pirata", "Orangutan");
		// Skipping the drain moves all 200 at once and plays the register sound instead of the
		// per-step cash sound.
		string output = Game.Output(() => Game.Send("WellDonePanel", "resume_counter_cash"));
		Assert.Contains("sound cashRegister at 1", output);
		Assert.Equal(0, Game.Score.levelGold);
		Assert.Equal(200, Game.Score.totalGold);
		// Icons turn white (red channel 1) one by one in tally order, so Monkey lights before
		// Pirata; Ninja was not rescued and stays unlit even 50 frames after the Next button.
		Assert.True(Game.StepUntil(() => Icon("Monkey").r == 1f, 20));
		Assert.NotEqual(1f, Icon("Pirata").r);
		Assert.True(Game.StepUntil(() => Icon("Pirata").r == 1f, 20));
		Assert.True(Game.StepUntil(() => Game.Active("nextButton"), 20));
		Game.Step(50);
		Assert.NotEqual(1f, Icon("Ninja").r);
		Assert.False(Game.Active("perfectPannel"));
		Assert.Equal(0, PlayerPrefs.GetInt("achievement_completed_perfect_level_1"));
	}

	[Fact]
	public void PerfectLevelSevenUnlocksItsBadgeAndPerfectAll()
	{
		Game.Load("MainMenu");
		// Levels 1 to 6 are already marked perfect, so a perfect level 7 completes the set and
		// also earns the all-perfect badge.
		for (int i = 1; i <= 6; i++) PlayerPrefs.SetInt("achievement_completed_perfect_level_" + i, 1);
		FinishLevel("level_7", KINDS);
		Assert.True(Game.StepUntil(() => Game.Active("achivment_perfect_level_7"), 1000));
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_completed_perfect_level_7"));
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_completed_perfect_all"));
		Game.Send("WellDonePanel", "play_next");
		Assert.Equal(Scenes.END_SCREEN, Application.loadedLevelName);
	}

	[Fact]
	public void AchievementPopUpShowsEachNewBadgeOnceAndOneAtATime()
	{
		Game.Load("level_1");
		// One coin from 7450 earns both cash badges at once; the pop-up shows the 7500 badge first
		// and the 5000 badge only after the first one closes.
		Game.Score.totalGold = 7450;
		Game.Touch("Car", "Coin1");
		Game.Step(1);
		Assert.True(Game.Active("achivment_cash_7500"));
		Assert.False(Game.Active("achivment_cash_5000"));
		Assert.True(Game.StepUntil(() => Game.Active("achivment_cash_5000"), 150));
		Assert.False(Game.Active("achivment_cash_7500"));
		Assert.True(Game.StepUntil(() => !Game.Active("achivment_cash_5000"), 150));

		// After a restart the same coin brings neither badge back, because each badge is shown
		// only once.
		Game.Send("HUD", "restart_level");
		Game.Step(1);
		Game.Touch("Car", "Coin1");
		Assert.False(Game.StepUntil(() => Game.Active("achivment_cash_5000") || Game.Active("achivment_cash_7500"), 150));
	}

	[Fact]
	public void AchievementObserversStoreOnlyTheirOwnNamesAndNeverTwice()
	{
		Game.Load("MainMenu");
		const string GOLD = "achievement_5000_of_gold";
		// The observer knows only the gold name, so a level name is neither queued nor stored.
		// Repeating the gold name, even through a second observer, leaves one stored flag and one
		// queued pop-up.
		AchievementCash cash = new AchievementCash(new Dictionary<string, Item> { { GOLD, new Item("ID_16", GOLD) } });
		cash.onNotify("achievement_completed_level_1");
		Assert.Empty(AchivmentGUIManager.achivment);
		Assert.Equal(0, PlayerPrefs.GetInt("achievement_completed_level_1"));
		cash.onNotify(GOLD);
		cash.onNotify(GOLD);
		new AchievementCash(new Dictionary<string, Item> { { GOLD, new Item("ID_16", GOLD) } }).onNotify(GOLD);
		Assert.Equal(1, PlayerPrefs.GetInt(GOLD));
		Assert.Single(AchivmentGUIManager.achivment);

		// The singleton passes on only names that some observer knows: the unknown name changes
		// nothing, while the perfect-level name adds a second queued pop-up.
		Singleton<Achivment>.Instance.doNotify("achievement_unknown");
		Assert.Single(AchivmentGUIManager.achivment);
		Assert.Equal(0, PlayerPrefs.GetInt("achievement_unknown"));
		Singleton<Achivment>.Instance.doNotify("achievement_completed_perfect_level_2");
		Assert.Equal(2, AchivmentGUIManager.achivment.Count);
	}

	[Fact]
	public void FinalScreenStoresTheBestScoreAndShowsEachRescueThenCongratsScoreAndMenu()
	{
		Game.Load("MainMenu");
		Game.Score.totalGold = 3000;
		Game.Score.total_monkeys = 1;
		Game.Score.total_mimos = 1;
		string best = "com.pg.ambulance" + Game.Score.BEST_SCORE_GOLD;
		PlayerPrefs.SetInt(best, 1000);
		Engine.LoadScene(Scenes.END_SCREEN);
		Game.Step(1);
		// Opening the end screen raises the stored best from 1000 to 3000; the rerun with 500 at
		// the end shows that a lower total never lowers it.
		Assert.Equal(3000, PlayerPrefs.GetInt(best));
		Assert.False(Game.Active("Congrats"));
		// With one monkey and one mimo rescued, the icons appear one at a time, followed in order
		// by Congrats, Score and the menu button, each within 10 frames.
		Assert.True(Game.StepUntil(() => Game.Active("MonkeyIcon(Clone)"), 10));
		Assert.False(Game.Active("MimoIcon(Clone)"));
		Assert.True(Game.StepUntil(() => Game.Active("MimoIcon(Clone)"), 10));
		Assert.True(Game.StepUntil(() => Game.Active("Congrats"), 10));
		Assert.False(Game.Active("Score"));
		Assert.True(Game.StepUntil(() => Game.Active("Score"), 10));
		Assert.Equal("0000003000", Game.Get<Text>("Score").text);
		Assert.True(Game.StepUntil(() => Game.Active("menu_button"), 10));

		Game.Send("WellDoneManager", "go_to_main_menu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Game.Score.totalGold = 500;
		Engine.LoadScene(Scenes.END_SCREEN);
		Game.Step(1);
		Assert.Equal(3000, PlayerPrefs.GetInt(best));
	}

	/// <summary>
	/// Runs the built assembly with the prefs path as its argument and writes the commands one per
	/// line to its input. Closing the input lets the program reach the end of its commands, and
	/// reading all output before WaitForExit keeps a full output buffer from blocking the child.
	/// </summary>
	static string Start(string prefs, params string[] commands)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
		start.ArgumentList.Add(typeof(Scenes).Assembly.Location);
		start.ArgumentList.Add(prefs);
		using (Process program = Process.Start(start))
		{
			program.StandardInput.Write(string.Join("\n", commands) + "\n");
			program.StandardInput.Close();
			string output = program.StandardOutput.ReadToEnd();
			program.WaitForExit();
			return output;
		}
	}

	[Fact]
	public void GoldTotalIsSavedWhenTheWellDoneScreenIsLeftAndLoadedAtTheNextStart()
	{
		string prefs = Path.GetTempFileName();
		Start(prefs, "load level_1", "step 1", "touch Car Coin1", "touch Car Coin2", "touch EndSensor Wheel", "step 150", "send WellDonePanel play_next", "quit");
		// The prefs file holds one tab-separated line per key with the key, its type and its
		// value; Single fails if the key is missing or appears twice.
		string saved = File.ReadAllLines(prefs).Single(l => l.StartsWith("GameGoldSavedTotal\t"));
		Assert.Equal("GameGoldSavedTotal\tint\t200", saved);

		// The second run starts from the saved file, so 25 frames into the end screen the score
		// shows the 200 from the first run.
		string output = Start(prefs, "load " + Scenes.END_SCREEN, "step 25", "show");
		Assert.Contains("Canvas/Score (0, 0, 0), text \"0000000200\"", output);
		// The temporary file is removed only when every assertion above has passed.
		File.Delete(prefs);
	}
}
