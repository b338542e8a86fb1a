/*
 * Drives the level-complete screen. On enable it builds one placeholder icon for each goal of
 * every kind. FixedUpdate then works on a tick counter: it moves level gold into total gold in
 * steps of 100, and once level gold reaches zero it reveals one collected item per tick. When no
 * collected items remain, it shows the next button. If no goals are left uncollected, it also
 * shows the perfect panel and reports achievements. resume_all moves the remaining gold at once,
 * and play_next saves and loads the next level.
 */
using UnityEngine;
using UnityEngine.UI;

public class WellDone : MonoBehaviour {

	//OBJETOS BALIZA
	public Text LevelDisplayScore;
	public Text totalDisplayScore;
	
	//SOUND
	public AudioClip cash;
	public AudioClip cashRegister;
	public AudioClip itemAdquiered;
	public AudioClip welldonesound;
	
	public GameObject pannelItemContainer;
	
	public GameObject monekey_container;
	public GameObject astronauta_container;
	public GameObject ninja_container;
	public GameObject pirata_container;
	public GameObject mimo_container;
	
	public GameObject monkey_gui;
	public GameObject astronauta_gui;
	public GameObject ninja_gui;
	public GameObject pirata_gui;
	public GameObject mimo_gui;
	
	public GameObject monkey_gui_to_collect;
	public GameObject astronauta_gui_to_collect;
	public GameObject ninja_gui_to_collect;
	public GameObject pirata_gui_to_collect;
	public GameObject mimo_gui_to_collect;

	public GameObject perfectPannel;
	public GameObject nextButton;
	
	private SMSceneManager sceneManager;

	private int frameUpdater = 0;

	/// <summary>
	/// This is the number of FixedUpdate steps between ticks: HIGHT_SPEED (2) while gold is moving
	/// and SLOW_SPEED (10) after that.
	/// </summary>
	private int counterFrameSpeed;
	
	//velocidad de suma y descuento de dinero
	private int HIGHT_SPEED =2;
	private int SLOW_SPEED = 10;
	
	//cantidad de suma y descuento de dinero
	private int DESCOUNTER_AMMOUNT =100;

	/// <summary>
	/// Stops the perfect panel, sound and achievements from firing again, because adding_items
	/// keeps running on later ticks.
	/// </summary>
	private bool welldoneshooted = false;

	/// <summary>
	/// Never cleared, so adding_items keeps running every SLOW_SPEED ticks after gold reaches zero.
	/// </summary>
	private bool add_items = true;

	private GameObject _cameraController;
	private GameObject _perfectEffect;
	
	/// <summary>
	/// Placeholder icons made in adding_goals. Each list is indexed by its kind's *_number counter
	/// as items are revealed.
	/// </summary>
	private System.Collections.Generic.List<GameObject> monkeyList 	= new System.Collections.Generic.List<GameObject>();
	private System.Collections.Generic.List<GameObject> astronautaList= new System.Collections.Generic.List<GameObject>();
	private System.Collections.Generic.List<GameObject> ninjaList	= new System.Collections.Generic.List<GameObject>();
	private System.Collections.Generic.List<GameObject> pirateList	= new System.Collections.Generic.List<GameObject>();
	private System.Collections.Generic.List<GameObject> mimoList	= new System.Collections.Generic.List<GameObject>();	

	/// <summary>
	/// Index of the next placeholder to reveal for each kind, incremented once per revealed item.
	/// </summary>
	private int mimo_number = 0;
    private int astronaut_number = 0;
    private int ninja_number = 0;
    private int monkey_number = 0;
    private int pirate_number = 0;

	private GameObject partieclesActivated; 
	/// <summary>
	/// The particle emitter found through the reference manager. It is switched off when the
	/// perfect result is shown.
	/// </summary>
	private EllipsoidParticleEmitter end_level_emiter; 

	void Start () {
		// Ticking starts fast because the gold transfer begins straight away.
		counterFrameSpeed = HIGHT_SPEED;
		sceneManager = SMGameEnvironment.Instance.SceneManager;

		_cameraController = Singleton<ManagerReferencias>.Instance.ObtenerReferencia (NombresReferencias.NOMBRES_REFERENCIAS.CAMARA_JUEGO);
		partieclesActivated = Singleton<ManagerReferencias>.Instance.ObtenerReferencia (NombresReferencias.NOMBRES_REFERENCIAS.END_PARTICLE_EMITER);
		end_level_emiter = partieclesActivated.GetComponent<EllipsoidParticleEmitter> ();
		// The perfect effect is taken as the game camera's first child, so it has to stay at index
		// 0.
		_perfectEffect = _cameraController.transform.GetChild (0).gameObject;
	}
	
	/// <summary>
	/// On the first enable this runs before Start. adding_goals uses only inspector fields and
	/// singletons, so it does not depend on Start. Each further enable adds another set of
	/// placeholders.
	/// </summary>
	void OnEnable(){
		adding_goals ();
	}

	void FixedUpdate (){
		frameUpdater ++;
		// Acts once every counterFrameSpeed physics steps, and the counter goes back to 0 after
		// each tick.
		if (frameUpdater == counterFrameSpeed) {

			if(Singleton<ScoreManager>.Instance.score.levelGold>0){
				
				counterFrameSpeed = HIGHT_SPEED;
				
				//mover el cashout
				if (Singleton<ScoreManager>.Instance.score.levelGold >= DESCOUNTER_AMMOUNT) {
					// For example, a levelGold of 250 moves 100, then 100, then the last 50
					// through the else branch, over three ticks two steps apart.
					Singleton<ScoreManager>.Instance.score.levelGold -= DESCOUNTER_AMMOUNT;
					Singleton<ScoreManager>.Instance.score.totalGold += DESCOUNTER_AMMOUNT;
				} else {
					Singleton<ScoreManager>.Instance.score.totalGold += Singleton<ScoreManager>.Instance.score.levelGold;
					Singleton<ScoreManager>.Instance.score.levelGold = 0;
				}
				update_scores ();
				
				// The cash sound plays on every tick that moves gold.
				AudioSource.PlayClipAtPoint (cash,transform.position,Singleton<VolumeManager>.Instance.volume.soundVolume);
			} else {
				//estamos llegando al final reduzco la velocidad
				counterFrameSpeed = SLOW_SPEED;
				if(add_items){
					adding_items ();
				}
			}
			
			frameUpdater=0;
		}
	}
	
	/// <summary>
	/// Moves all remaining level gold into total gold at once, plays the register sound and
	/// refreshes the labels. If levelGold is already 0, this only resets the tick counter.
	/// </summary>
	public void resume_all(){
		frameUpdater = 0;
		//cobramos el resto
		if( Singleton<ScoreManager>.Instance.score.levelGold != 0 ){
			Singleton<ScoreManager>.Instance.score.totalGold += Singleton<ScoreManager>.Instance.score.levelGold;
			Singleton<ScoreManager>.Instance.score.levelGold = 0;
			AudioSource.PlayClipAtPoint (cashRegister,transform.position,Singleton<VolumeManager>.Instance.volume.soundVolume);
			update_scores ();
		}
	}
	
	/// <summary>
	/// The per-level notify uses the loaded scene name. The combined check reads fixed keys for
	/// level_1 to level_7 and needs each of them to be 1 in PlayerPrefs.
	/// </summary>
	void check_achivments(){
		
		Singleton<Achivment>.Instance.doNotify ("achievement_completed_perfect_" + Application.loadedLevelName);
		
		if (
			PlayerPrefs.GetInt ("achievement_completed_perfect_level_1") == 1 &&
			PlayerPrefs.GetInt ("achievement_completed_perfect_level_2") == 1 &&
			PlayerPrefs.GetInt ("achievement_completed_perfect_level_3") == 1 &&
			PlayerPrefs.GetInt ("achievement_completed_perfect_level_4") == 1 &&
			PlayerPrefs.GetInt ("achievement_completed_perfect_level_5") == 1 &&
			PlayerPrefs.GetInt ("achievement_completed_perfect_level_6") == 1 &&
			PlayerPrefs.GetInt ("achievement_completed_perfect_level_7") == 1
		) {
			
			Singleton<Achivment>.Instance.doNotify ("achievement_completed_perfect_all");
			
		}
		
	}
	
	/// <summary>
	/// Counts come from GameStatusManager's per-level goal totals, which adding_items later
	/// decrements. Each placeholder is parented to its kind's container and added to its list in
	/// creation order.
	/// </summary>
	void adding_goals () {
		
		int i = 0;
		
		/*ya levantado del GameManager*/
		for (i = 0; i < Singleton<GameStatusManager>.Instance.gamestatus.total_level_monkeys; i++) {
			GameObject temp = (GameObject)Instantiate(monkey_gui_to_collect,Vector3.zero,transform.rotation);
			temp.transform.parent = monekey_container.transform;
			monkeyList.Add(temp);
		}
		
		for (i = 0; i < Singleton<GameStatusManager>.Instance.gamestatus.total_level_ninjas; i++) {
			GameObject temp = (GameObject)Instantiate(ninja_gui_to_collect,Vector3.zero,transform.rotation);
			temp.transform.parent = ninja_container.transform;
			ninjaList.Add(temp);
		}
		
		for (i = 0; i < Singleton<GameStatusManager>.Instance.gamestatus.total_level_pirates; i++) {
			GameObject temp = (GameObject)Instantiate(pirata_gui_to_collect,Vector3.zero,transform.rotation);
			temp.transform.parent = pirata_container.transform;
			pirateList.Add(temp);
		}
		
		for (i = 0; i < Singleton<GameStatusManager>.Instance.gamestatus.total_level_astronautas; i++) {
			GameObject temp = (GameObject)Instantiate(astronauta_gui_to_collect,Vector3.zero,transform.rotation);
			temp.transform.parent = astronauta_container.transform;
			astronautaList.Add(temp);
		}
		
		for (i = 0; i < Singleton<GameStatusManager>.Instance.gamestatus.total_level_mimos; i++) {
			GameObject temp = (GameObject)Instantiate(mimo_gui_to_collect,Vector3.zero,transform.rotation);
			temp.transform.parent = mimo_container.transform;
			mimoList.Add(temp);
		}
	}
	
	
	/// <summary>
	/// Reveals at most one item per call, checking monkeys, ninjas, pirates, astronauts and mimos
	/// in that order. Each reveal whitens the next placeholder, lowers the level count, raises the
	/// total and lowers the remaining goal count. For example, level_monkeys 2 and level_ninjas 1
	/// take three ticks: monkey placeholders 0 and 1, then ninja placeholder 0.
	/// </summary>
	void adding_items(){

		
		if (Singleton<ScoreManager>.Instance.score.level_monkeys > 0) {
			// The index assumes this kind's collected count is no more than the number of
			// placeholders built in adding_goals.
			monkeyList[monkey_number].GetComponent<Image>().color=Color.white;
			set_up_gui_reward (ref Singleton<ScoreManager>.Instance.score.level_monkeys, monkey_gui, monekey_container);
			monkey_number ++;
			Singleton<ScoreManager>.Instance.score.total_monkeys++;
			Singleton<GameStatusManager>.Instance.gamestatus.total_level_monkeys--;
			
		} else if (Singleton<ScoreManager>.Instance.score.level_ninjas > 0) {
			ninjaList[ninja_number].GetComponent<Image>().color=Color.white;
			set_up_gui_reward (ref Singleton<ScoreManager>.Instance.score.level_ninjas, ninja_gui, ninja_container);
			ninja_number ++;
			Singleton<ScoreManager>.Instance.score.total_ninjas++;
			Singleton<GameStatusManager>.Instance.gamestatus.total_level_ninjas--;
			
		}else if (Singleton<ScoreManager>.Instance.score.level_pirates > 0) {
			pirateList[pirate_number].GetComponent<Image>().color=Color.white;
			set_up_gui_reward (ref Singleton<ScoreManager>.Instance.score.level_pirates, pirata_gui, pirata_container);
			pirate_number ++;
			Singleton<ScoreManager>.Instance.score.total_pirates++;
			Singleton<GameStatusManager>.Instance.gamestatus.total_level_pirates--;
			
		}else if (Singleton<ScoreManager>.Instance.score.level_astronauts > 0) {
			astronautaList[astronaut_number].GetComponent<Image>().color=Color.white;
			set_up_gui_reward (ref Singleton<ScoreManager>.Instance.score.level_astronauts, astronauta_gui, astronauta_container);
			astronaut_number ++;
			Singleton<ScoreManager>.Instance.score.total_astronauts++;
			Singleton<GameStatusManager>.Instance.gamestatus.total_level_astronautas--;
		}else if (Singleton<ScoreManager>.Instance.score.level_mimos > 0) {
			mimoList[mimo_number].GetComponent<Image>().color=Color.white;
			set_up_gui_reward (ref Singleton<ScoreManager>.Instance.score.level_mimos, mimo_gui, mimo_container);
			mimo_number++;
			Singleton<ScoreManager>.Instance.score.total_mimos++;
			Singleton<GameStatusManager>.Instance.gamestatus.total_level_mimos--;
			
		}else{
			// Once there is nothing left to reveal, this branch runs on this tick and on every
			// later tick.
			nextButton.SetActive(true);

		/* when the player nails all the quests */

			if (
				Singleton<GameStatusManager>.Instance.gamestatus.total_level_monkeys +
				Singleton<GameStatusManager>.Instance.gamestatus.total_level_ninjas +
				Singleton<GameStatusManager>.Instance.gamestatus.total_level_pirates +
				Singleton<GameStatusManager>.Instance.gamestatus.total_level_astronautas +
				Singleton<GameStatusManager>.Instance.gamestatus.total_level_mimos == 0 
				&& !welldoneshooted
				){
					
					// The goal counts reach a sum of zero only when every placeholder built at
					// enable has been matched by a collected item.
					perfectPannel.SetActive(true);
					_perfectEffect.SetActive(true);
					
					AudioSource.PlayClipAtPoint (welldonesound,transform.position,Singleton<VolumeManager>.Instance.volume.soundVolume);
					welldoneshooted = true;
					
					// Stops the end-of-level particles once the perfect result appears.
					end_level_emiter.emit = false;
					
					/*achievment*/
					check_achivments ();
			}
		}
	}
	
	/// <summary>
	/// Plays the item sound and decrements the level count by reference, so the caller's
	/// ScoreManager field is changed. object_reward and container are not used here.
	/// </summary>
	void set_up_gui_reward (ref int total_reward,GameObject object_reward,GameObject container){

		AudioSource.PlayClipAtPoint (itemAdquiered,transform.position,Singleton<VolumeManager>.Instance.volume.soundVolume);
	
		total_reward--;		
	}

	/// <summary>
	/// The labels show ten zero-padded digits, so 1250 displays as 0000001250.
	/// </summary>
	void update_scores(){
		LevelDisplayScore.text = string.Format("{0:0000000000}",Singleton<ScoreManager>.Instance.score.levelGold);
		totalDisplayScore.text = string.Format("{0:0000000000}",Singleton<ScoreManager>.Instance.score.totalGold);
	}

	/// <summary>
	/// The score's fixStatus and saveStatus run before the level is marked finished and the next
	/// scene loads.
	/// </summary>
	public void play_next (){
		Singleton<ScoreManager>.Instance.score.fixStatus ();
		Singleton<ScoreManager>.Instance.score.saveStatus ();
		sceneManager.SetLevelAsFinished(Application.loadedLevelName);
		sceneManager.LoadNextLevel ();
	}

	/// <summary>
	/// Public entry point that calls resume_all.
	/// </summary>
	public void resume_counter_cash(){
		resume_all ();
	}
}
