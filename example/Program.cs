/*
 * Drives the game from console text. Main loads the prefs, registers the scene builders, opens the
 * main menu and then passes each input line to Run. Run maps the first word to one Engine call and
 * reports bad input instead of stopping.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: loads PlayerPrefs from the file named by the argument, loads MainMenu, runs the typed
/// commands until quit, end of input or Application.Quit, then saves PlayerPrefs.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// With no argument, the prefs file is game.prefs, relative to the working directory.
		PlayerPrefs.Load(args.Length > 0 ? args[0] : "game.prefs");
		Scenes.Register();
		Engine.LoadScene(ScreenNames.MAIN_MENU);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			// A failing command is reported and the loop goes on; step abc, for example, throws
			// from int.Parse.
			try { Run(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)); }
			catch (Exception e) { Console.WriteLine("cannot run " + line + ": " + e.Message); }
		}
		PlayerPrefs.Save();
	}

	public static void Run(string[] words)
	{
		if (words.Length == 0) return;
		string command = words[0];
		if (command == "step" && words.Length == 2)
		{
			// step 50 runs up to 50 frames and stops early once a frame sets quit. A zero or
			// negative count runs none.
			for (int i = int.Parse(words[1]); i > 0 && !Engine.quit; i--) Engine.Step();
		}
		else if (command == "show") Engine.Show();
		else if (command == "load" && words.Length == 2) Engine.LoadScene(words[1]);
		else if (command == "key" && words.Length == 3) Engine.SetKey(words[1], words[2] == "down");
		else if ((command == "send" && words.Length >= 3) || command == "slide" && words.Length == 3 || command == "move" && words.Length == 4)
		{
			// send needs at least three words and passes a fourth as an int when it parses, else
			// as a string: send Btn Click 3 gives 3, send Btn Click x gives "x". slide needs
			// exactly three words, and move needs exactly four and keeps the object's z.
			GameObject go = Engine.Find(words[1]);
			if (go == null) Console.WriteLine("no active object named " + words[1]);
			else if (command == "send") Engine.Send(go, words[2], words.Length < 4 ? null : int.TryParse(words[3], out int n) ? (object)n : words[3]);
			else if (command == "slide") go.GetComponent<Slider>().value = Number(words[2]);
			else go.transform.position = new Vector3(Number(words[2]), Number(words[3]), go.transform.position.z);
		}
		else if ((command == "touch" || command == "part") && words.Length == 3)
		{
			GameObject a = Engine.Find(words[1]), b = Engine.Find(words[2]);
			if (a == null || b == null) Console.WriteLine("no active object named " + (a == null ? words[1] : words[2]));
			else if (command == "touch") Engine.Touch(a, b);
			else Engine.Part(a, b);
		}
		else Console.WriteLine("unknown command: " + string.Join(" ", words));
	}

	static float Number(string text)
	{
		// The invariant culture makes 0.5 parse the same under every system locale.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}
}
