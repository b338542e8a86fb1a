// Stand-in for the scene manager package (SM*): the level order and the scene loads that src/ calls.
using System;
using UnityEngine;

public class SMGameEnvironment
{
    private static SMGameEnvironment instance;

    public static SMGameEnvironment Instance { get { return instance ?? (instance = new SMGameEnvironment()); } }

    public SMSceneManager SceneManager { get; } = new SMSceneManager();
}

public class SMSceneManager
{
    /// <summary>The level names in play order, and the screen shown after the last one.</summary>
    public string[] Levels = new string[0];
    public string ScreenAfterLastLevel;

    public void LoadLevel(string level) { Engine.LoadScene(level); }

    public void LoadScreen(string screen) { Engine.LoadScene(screen); }

    public void LoadFirstLevel() { LoadLevel(Levels[0]); }

    public void LoadNextLevel()
    {
        int next = Array.IndexOf(Levels, Application.loadedLevelName) + 1;
        if (next < Levels.Length) LoadLevel(Levels[next]);
        else LoadScreen(ScreenAfterLastLevel);
    }

    public void SetLevelAsFinished(string level) { PlayerPrefs.SetInt(level + "_finished", 1); }
}
