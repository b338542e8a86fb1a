/*
 * Loads and saves sound and music volume in PlayerPrefs, using keys prefixed with
 * GameStatus.bundleID. setUp writes the defaults of 1.0 and 0.5 on the first run, and otherwise
 * reads the saved floats.
 */
using UnityEngine;

public class Volume : Singleton <Volume>
{
	static Volume Instance { get { return null; } }

	public float soundVolume = 1.0f;
	public float musicVolume = 0.5f;
	
	public readonly string SOUND_VOLUME = "SoundSavedVolume";
	public readonly string MUSIC_VOLUME = "MusicSavedVolume";

	protected Volume(){}

	public void setUp()
	{
		// GetInt returns 0 for a missing key, which marks the first run. Setting the key to 1
		// makes later runs read the saved values.
		if(PlayerPrefs.GetInt(Singleton<GameStatusManager>.Instance.gamestatus.bundleID) == 0)
		{
			soundVolume = 1.0f;
			musicVolume = 0.5f;
			PlayerPrefs.SetInt(Singleton<GameStatusManager>.Instance.gamestatus.bundleID,1);
			saveStatus();
		}
		else
		{
			// The key is the bundle ID followed by "SoundSavedVolume", the same key that
			// saveStatus writes.
			soundVolume = PlayerPrefs.GetFloat(Singleton<GameStatusManager>.Instance.gamestatus.bundleID + SOUND_VOLUME);
			musicVolume = PlayerPrefs.GetFloat(Singleton<GameStatusManager>.Instance.gamestatus.bundleID + MUSIC_VOLUME);
		}
	}
	
	public void saveStatus()
	{
		PlayerPrefs.SetFloat(Singleton<GameStatusManager>.Instance.gamestatus.bundleID+SOUND_VOLUME, soundVolume);
		PlayerPrefs.SetFloat(Singleton<GameStatusManager>.Instance.gamestatus.bundleID+MUSIC_VOLUME, musicVolume);
	}
}
