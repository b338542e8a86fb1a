/*
 * Ends the level when a collider not tagged Item or Player enters this 2D trigger. On the first
 * entry it plays the end sound, sets isLevelDone, hides the game panel through the GameGUIManager
 * passed to setGuiManager, and shows the end screen two seconds later. setGuiManager must be
 * called before any entry.
 */
using UnityEngine;

public class EndGameSensor : MonoBehaviour
{
	public EllipsoidParticleEmitter partieclesUnactived;
	public EllipsoidParticleEmitter partieclesActivated;
	public AudioClip endSound;

	private GameGUIManager _gameGuiManager;
	
	private bool _isActive;
	
	
	void OnTriggerEnter2D( Collider2D other )
	{
		if( other.tag != TagList.ITEM && other.tag != TagList.PLAYER) 
		{
			// This guard stops the sound, the flag and the delayed end screen from repeating on
			// later entries. Later entries only set the particle emitters again.
			if(!_isActive)
			{
				AudioSource.PlayClipAtPoint(endSound,this.transform.position, Singleton<VolumeManager>.Instance.volume.soundVolume);
				Singleton<GameStatusManager>.Instance.gamestatus.isLevelDone = true;
				_gameGuiManager.hide_game_panel();
				Invoke("game_ends",2);
			}
			_isActive = true;
			partieclesUnactived.emit = false;
			partieclesActivated.emit = true;
		}
	}
	
	void game_ends()
	{
		_gameGuiManager.display_game_ends();
	}
		
	
	
	
	public void setGuiManager(GameGUIManager _g)
	{
		_gameGuiManager = _g;
	}
	
	public bool isActive
	{
		get{return _isActive;}
		set{_isActive=value;}
	}
	

}
