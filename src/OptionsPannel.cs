/*
 * Backs the options panel. Two sliders set music and sound volume, and two buttons toggle mute for
 * each. Muting stores the slider value and sets the slider to 0, and unmuting puts the stored
 * value back. Every change is written into VolumeManager and saved, and the music volume is also
 * passed to SoundManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsPannel : MonoBehaviour {

	public GameObject musicButton;
	public GameObject soundButton;

	public Text musicButtonText;
	public Text soundButtonText;

	/// <summary>
	/// Static, so the mute state and the values stored before muting carry over between panels.
	/// </summary>
	private static bool _music_status = false;
	private static bool _sound_status = false;

	public Slider mainMusicSlider;
	public Slider mainSoundSlider;

	private static float musicValueAux;
	private static float soundValueAux;
	
	void Start() {

		musicButtonText = musicButton.GetComponentInChildren<Text>();
		// The sliders start from the stored volumes, so the panel shows the saved settings.
		mainMusicSlider.value = Singleton<VolumeManager>.Instance.volume.musicVolume;
		
		soundButtonText = soundButton.GetComponentInChildren<Text>();
		mainSoundSlider.value = Singleton<VolumeManager>.Instance.volume.soundVolume;

	}

	void Update() {
	}

	public void mute_music(){

		print ("mute music on/off");
		// The first press stores the value and zeroes it, and the next press restores it. The
		// stored value is static, so a panel opened while muted still restores the earlier level.
		if (!_music_status) {
			musicValueAux = mainMusicSlider.value;
			mainMusicSlider.value = 0.0f;

			
		}else{
			mainMusicSlider.value = musicValueAux;
						
		}
		_music_status= !_music_status;
		// The label reads A while muted and B otherwise.
		musicButtonText.text = (_music_status)?"A":"B";
		
		// Called here so that the zeroed or restored value reaches VolumeManager and is saved.
		volume_music_change ();
		
	}
	
	public void mute_sound(){
		
		print ("mute sound on/off");
		
		
		if (!_sound_status) {
			soundValueAux = mainSoundSlider.value;
			mainSoundSlider.value = 0.0f;
			
			
		}else{
			mainSoundSlider.value = soundValueAux;
			
		}
		
		_sound_status = ! _sound_status;
		soundButtonText.text = (_sound_status)?"A":"B";
		
		volume_sound_change ();
		
		
	}

	public void volume_sound_change(){
		Singleton<VolumeManager>.Instance.volume.soundVolume = mainSoundSlider.value;

		Singleton<VolumeManager>.Instance.volume.saveStatus ();
	}

	public void volume_music_change(){
		
		// Only music volume goes to SoundManager as well. Sound volume is only stored and is read
		// where each clip plays.
		SoundManager.SetVolume (mainMusicSlider.value);
		Singleton<VolumeManager>.Instance.volume.musicVolume = mainMusicSlider.value;
		
		Singleton<VolumeManager>.Instance.volume.saveStatus ();
	}

}
