using UnityEngine;

public class ScreenNames
{
	
	public static string MAIN_MENU = "MainMenu";
	public static string LEVEL_SELECT = "LevelSelect";
	public static string EXIT_SCREEN = "Exit";
	
	/// <summary>
	/// Prefix only. Callers append the level number, so 2 gives level_2.
	/// </summary>
	public static string LEVEL_ = "level_";
}
