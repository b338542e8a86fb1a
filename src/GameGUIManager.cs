/*
 * Runs the in-level HUD. Start gets the player, siren and end sensor from ManagerReferencias and
 * registers itself with EndGameSensor. While the level runs, it drains level gold, shows the
 * game-over panel two seconds after death, pauses and resumes through Time.timeScale, and forwards
 * the on-screen buttons to CarController. It shares GameStatus.isLevelDone and ScoreManager's
 * levelGold with other code.
 */
using UnityEngine;

public class GameGUIManager: MonoBehaviour
{
	
	public GameObject 	pausePannel;
	public GameObject 	gamePannel;
	public GameObject 	gameOverPannel;
	public GameObject 	wellDonePannel;

	private 			Animation[] panelAnimationlist;
	
	private SMSceneManager sceneManager;
	
	private int 		framecounter;
	
	CarController 		_playerController;
	
	GameObject 			player;
	
	GameObject 			sirena;
	AudioSource 		sirena_sound;
	
	
	EndGameSensor 		_end_sensor;
	
	
	/// <summary>
	/// pauseGame saves the timeScale here and resumeTime restores it. Starting at 1 means a resume
	/// without a prior pause gives normal speed.
	/// </summary>
	float last_delta_saved_time = 1.0f;
	
	private bool _dead_call;
	private bool _pause;
	
	private bool hasMoreApps;
	
	/// <summary>
	/// levelGold drops by levelCounterDecrement once every TOTAL_FRAMECOUNTER fixed steps, so 10
	/// every 20 steps.
	/// </summary>
	private int levelCounterDecrement = 10;
	private int TOTAL_FRAMECOUNTER = 20;
	
	void Start ()
	{
		sceneManager = SMGameEnvironment.Instance.SceneManager;
		
		sirena = Singleton<ManagerReferencias>.Instance.ObtenerReferencia(NombresReferencias.NOMBRES_REFERENCIAS.SIRENA);
		player = Singleton<ManagerReferencias>.Instance.ObtenerReferencia(NombresReferencias.NOMBRES_REFERENCIAS.PLAYER);
		
		// The siren sound is the player's AudioSource, not a component on the siren object.
		sirena_sound = player.GetComponent<AudioSource>();
		
		_playerController = Singleton<ManagerReferencias>.Instance.ObtenerReferencia(NombresReferencias.NOMBRES_REFERENCIAS.PLAYER).GetComponent<CarController>();
		_end_sensor = Singleton<ManagerReferencias>.Instance.ObtenerReferencia(NombresReferencias.NOMBRES_REFERENCIAS.END_SENSOR).GetComponent<EndGameSensor>();
		_end_sensor.setGuiManager(this);
		
		panelAnimationlist = gamePannel.GetComponentsInChildren<Animation>();
		
	}
	
	
	void Update ()
	{
		// _dead_call limits this to once per death. It is skipped after the level is done, so a
		// crash after finishing does not show game over.
		if(!_dead_call && _playerController.isDead() && !Singleton<GameStatusManager>.Instance.gamestatus.isLevelDone)
		{
				sirena.SetActive(false);

				gamePannel.SetActive(false);
				Invoke("dead_call",2f);
				_dead_call = true;
		}
		
		
	}
	
	void FixedUpdate()
	{
		if(!_playerController.isDead() && !Singleton<GameStatusManager>.Instance.gamestatus.isLevelDone)
		{
			
			
			// framecounter starts at 0, so the first step subtracts 10, resets to 20 and
			// decrements to 19. The next subtraction comes 20 steps later. Only a positive balance
			// is reduced, but by the full amount, so 5 becomes -5.
			if(framecounter<=0)
			{
				if(Singleton<ScoreManager>.Instance.score.levelGold > 0 )
				{
					Singleton<ScoreManager>.Instance.score.levelGold-=levelCounterDecrement;
				}
				
				framecounter = TOTAL_FRAMECOUNTER;
			}
			
			framecounter--;
		}
	}
	
	private void dead_call()
	{
		pausePannel.SetActive(false);
		
		

		
		gameOverPannel.SetActive(true);
	}
	
	public void 		pauseGame()
	{
		last_delta_saved_time = Time.timeScale;
		
		Time.timeScale = 0;
		_pause = true;
		
		pausePannel.SetActive(true);
		gamePannel.SetActive(false);
	}
	
	public void 		unpause()
	{
		resumeTime();
		
		gamePannel.SetActive(true);
		pausePannel.SetActive(false);
		
		_pause = false;
	}
	
	public void 		restart_level()
	{
		resumeTime();
		
		// Time is resumed first because Time.timeScale is global and stays the same across scene
		// loads.
		sceneManager.LoadLevel(Application.loadedLevelName);
	}
	
	void resumeTime()
	{
		Time.timeScale = last_delta_saved_time;
	}
	
	public void 		back_to_menu()
	{
		Debug.Log("back to main menu");
		sceneManager.LoadScreen(ScreenNames.MAIN_MENU);
		
	}
	
	/// <summary>
	/// Restores timeScale so that leaving the scene while paused does not carry a frozen timeScale
	/// into the next scene.
	/// </summary>
	void OnDisable()
	{
		resumeTime();
	}
	
	
	public void display_game_ends()
	{
		hide_game_panel();
		
		gamePannel.SetActive(false);
		wellDonePannel.SetActive(true);	
			
	}
	
	/// <summary>
	/// EndGameSensor calls this when the level ends, and display_game_ends calls it again two
	/// seconds later. Setting speed to -1 and time to the clip length plays each HUD animation
	/// backwards from its end.
	/// </summary>
	public void hide_game_panel()
	{
		sirena.SetActive(false);
		sirena_sound.Stop();
		
		check_achivments();
		
		foreach(Animation anim in panelAnimationlist)
		{
			foreach (AnimationState state in anim) {
			    
				state.speed = -1;
	        	state.time = state.length;
				
			}			
		
			anim.Play();
		}
	
			
	}
	
	void check_achivments()
	{
		
			// The key comes from the scene name. For example, scene "level_3" gives
			// "achievement_completed_level_3", which matches a key in AchivmentGUIManager.
			Singleton<Achivment>.Instance.doNotify("achievement_completed_"+Application.loadedLevelName);
			
			// The all-levels achievement fires only when all seven level keys are stored as 1 in
			// PlayerPrefs.
			if(
				PlayerPrefs.GetInt("achievement_completed_level_1") == 1 &&
				PlayerPrefs.GetInt("achievement_completed_level_2") == 1 &&
				PlayerPrefs.GetInt("achievement_completed_level_3") == 1 &&
				PlayerPrefs.GetInt("achievement_completed_level_4") == 1 &&
				PlayerPrefs.GetInt("achievement_completed_level_5") == 1 &&
				PlayerPrefs.GetInt("achievement_completed_level_6") == 1 &&
				PlayerPrefs.GetInt("achievement_completed_level_7") == 1
				)
			{
				Singleton<Achivment>.Instance.doNotify("achievement_completed_all_levels_done");
			}
			
			
			
	}

	public void more_games( )
	{
		
	}
	
	
	public void left_button_pushed()
	{
		_playerController.turn_left_on();
	}
	
	public void left_button_released()
	{
		_playerController.turn_left_off();
	}
	
	public void right_button_pushed()
	{
		_playerController.turn_right_on();
	}
	
	public void right_button_released()
	{
		_playerController.turn_right_off();
	}
	
	
	public void gas_peddal_pushed()
	{
		_playerController.gas_on();
	}
	
	public void gas_peddal_released()
	{
		_playerController.gas_off();
	}
	
	public void brake_peddal_pushed()
	{
		_playerController.brake_on();
	}
	
	public void brake_peddal_released()
	{
		_playerController.brake_off();
	}

}
