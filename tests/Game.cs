using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game through the example's scenes. The engine and the game's singletons live for the
/// whole process, so Load first puts back what a first start of the program has.
/// </summary>
static class Game
{
	static Game()
	{
		Scenes.Register();
	}

	public static void Load(string scene)
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		Engine.quit = false;
		foreach (string key in new[] { "up", "down", "left", "right" }) Engine.SetKey(key, false);
		Score score = Singleton<ScoreManager>.Instance.score;
		score.setUp();
		score.total_monkeys = score.total_ninjas = score.total_astronauts = score.total_mimos = score.total_pirates = 0;
		Singleton<VolumeManager>.Instance.volume.setUp();
		AchivmentGUIManager.achivment.Clear();
		foreach (FieldInfo f in typeof(Achivment).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
			if (f.GetValue(Singleton<Achivment>.Instance) is Dictionary<string, Item> list)
				foreach (Item item in list.Values) item.status = false;
		foreach (FieldInfo f in typeof(OptionsPannel).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			f.SetValue(null, f.FieldType == typeof(bool) ? (object)false : 0f);
		Engine.LoadScene(scene);
		Engine.Step();
	}

	public static GameObject Find(string name)
	{
		GameObject go = Engine.Find(name);
		Assert.True(go != null, "no active object named " + name);
		return go;
	}

	public static T Get<T>(string name) where T : Component
	{
		return Find(name).GetComponent<T>();
	}

	public static void Send(string name, string method, object value = null)
	{
		Engine.Send(Find(name), method, value);
	}

	public static void Touch(string a, string b)
	{
		Engine.Touch(Find(a), Find(b));
	}

	public static void Step(int frames)
	{
		for (int i = 0; i < frames; i++) Engine.Step();
	}

	/// <summary>Steps until the condition holds, at most the given frames; false if it never did.</summary>
	public static bool StepUntil(Func<bool> condition, int frames)
	{
		for (int i = 0; i < frames && !condition(); i++) Engine.Step();
		return condition();
	}

	public static bool Active(string name)
	{
		return Engine.Find(name) != null;
	}

	/// <summary>What the game prints (sounds, addresses, logs) while the action runs.</summary>
	public static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	public static Score Score { get { return Singleton<ScoreManager>.Instance.score; } }

	public static GameStatus Status { get { return Singleton<GameStatusManager>.Instance.gamestatus; } }
}
