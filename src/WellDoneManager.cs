/*
 * Runs the final results screen. At Start it hides the congratulation and score objects, and
 * stores totalGold as the best score if it beats the saved one. Every tenth FixedUpdate step it
 * spends one item from the totals and spawns that item's icon into the panel. After all totals
 * reach zero, successive ticks show the congratulation, then the score label, then the menu
 * button, each with a sound. Update keeps the gold label current.
 */
using UnityEngine;

public class WellDoneManager : MonoBehaviour {

	public AudioClip itemAdquiered;
	public AudioClip scoreAdquiered;

	public GameObject pannel;
	public GameObject monkey_gui;
	public GameObject astronauta_gui;
	public GameObject ninja_gui;
	public GameObject pirata_gui;
	public GameObject mimo_gui;
	public GameObject menu_button;
	public GameObject score_gameobject;
	public GameObject contrats_gameobject;
	
	private UnityEngine.UI.Text totalScoreText;

	private SMSceneManager sceneManager;

	private int frameUpdater = 0;


	// Use this for initialization
	void Start () {
		sceneManager = SMGameEnvironment.Instance.SceneManager;
		totalScoreText = score_gameobject.GetComponent<UnityEngine.UI.Text>();
		contrats_gameobject.SetActive(false);
		score_gameobject.SetActive(false);
		
		// The best-score key joins the bundle ID with ScoreManager's key name. A missing key reads
		// as 0, so any positive gold is stored the first time.
		if (Singleton<ScoreManager>.Instance.score.totalGold > PlayerPrefs.GetInt (Singleton<GameStatusManager>.Instance.gamestatus.bundleID+ Singleton<ScoreManager>.Instance.score.BEST_SCORE_GOLD)) {
			PlayerPrefs.SetInt (Singleton<GameStatusManager>.Instance.gamestatus.bundleID +Singleton<ScoreManager>.Instance.score.BEST_SCORE_GOLD, Singleton<ScoreManager>.Instance.score.totalGold);
		}
	}

	void FixedUpdate () {

		frameUpdater ++;
		if (frameUpdater == 10) {

			adding_items();
			frameUpdater=0;
		}
	}

	void Update () {
		update_scores ();
	}
	
	void adding_items(){
		
		// Kinds are spent in the order monkeys, astronauts, ninjas, pirates, mimos, one item per
		// tick. For example, totals of 2 and 1 take three ticks before the closing steps start.
		if (Singleton<ScoreManager>.Instance.score.total_monkeys > 0) {
			
			set_up_gui_reward (ref Singleton<ScoreManager>.Instance.score.total_monkeys, monkey_gui, pannel);
		} else if (Singleton<ScoreManager>.Instance.score.total_astronauts > 0) {
			
			set_up_gui_reward (ref Singleton<ScoreManager>.Instance.score.total_astronauts, astronauta_gui, pannel);
			
		} else if (Singleton<ScoreManager>.Instance.score.total_ninjas > 0) {
			
			set_up_gui_reward (ref Singleton<ScoreManager>.Instance.score.total_ninjas, ninja_gui, pannel);
		}else if (Singleton<ScoreManager>.Instance.score.total_pirates > 0) {
			set_up_gui_reward (ref Singleton<ScoreManager>.Instance.score.total_pirates, pirata_gui, pannel);
		}else if (Singleton<ScoreManager>.Instance.score.total_mimos > 0) {
			
			set_up_gui_reward (ref Singleton<ScoreManager>.Instance.score.total_mimos, mimo_gui, pannel);
		}else if(!contrats_gameobject.activeInHierarchy){

			// The activeInHierarchy checks make each closing step run once. After all three
			// objects are active, further ticks do nothing.
			AudioSource.PlayClipAtPoint (scoreAdquiered, transform.position, Singleton<VolumeManager>.Instance.volume.soundVolume);
			contrats_gameobject.SetActive(true);
			
		}else if(!score_gameobject.activeInHierarchy){

			AudioSource.PlayClipAtPoint (scoreAdquiered, transform.position, Singleton<VolumeManager>.Instance.volume.soundVolume);
			score_gameobject.SetActive(true);
		}else if(!menu_button.activeInHierarchy){

			AudioSource.PlayClipAtPoint (scoreAdquiered, transform.position, Singleton<VolumeManager>.Instance.volume.soundVolume);
			menu_button.SetActive(true);
		}
	}
	
	void update_scores(){
		totalScoreText.text = string.Format("{0:0000000000}",Singleton<ScoreManager>.Instance.score.totalGold);
	}
	
	void set_up_gui_reward (ref int total_reward,GameObject object_reward,GameObject container){
		
		AudioSource.PlayClipAtPoint (itemAdquiered, transform.position, Singleton<VolumeManager>.Instance.volume.soundVolume);
		
		// Decrements the ScoreManager total itself, so the totals are zero once all icons have
		// been spawned.
		total_reward--;
		
		intance_element (object_reward, container);
		
	}
	
	void intance_element(GameObject object_reward,GameObject container){
		GameObject temp = (GameObject)Instantiate (object_reward, Vector3.zero, transform.rotation);
		// The copy is activated explicitly, because it keeps the template's active state.
		temp.SetActive (true);
		temp.transform.parent = container.transform;
	}
	

	public void go_to_main_menu(){

		sceneManager.LoadScreen(ScreenNames.MAIN_MENU); 
	}
}
