/*
 * Handles the main-menu buttons. It swaps panel pairs by flipping each panel's active state,
 * starts the first level, loads the Exit screen and opens the store page.
 */
using UnityEngine;

public class MenuManager: MonoBehaviour {
	
		private SMSceneManager sceneManager;
		
		public GameObject mainPanel;
		public GameObject yesnopanel;
		public GameObject optionsPannel;
		public GameObject achivmentsPanel;
		
		private static bool _sound_status = true;
		
		private bool hasMoreApps;
		
		private int frameCount = 0;
		
		
	// Use this for initialization
	void Start () 
	{
		sceneManager = SMGameEnvironment.Instance.SceneManager;
	}
	


	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void play()
	{
		sceneManager.LoadFirstLevel();
		
		
	}
	
	public void exit()
	{
		
	}
	
	public void more_games(  )
	{
		Application.OpenURL("https://store.example/apps/details?id=com.example.ambulancegame");
		
	}
	
	public void popupexitpannel()
	{
		// Flipping both panels swaps them only while exactly one of the pair is active, and each
		// call reverses the previous one.
		mainPanel.SetActive(!mainPanel.activeInHierarchy);
		yesnopanel.SetActive(!yesnopanel.activeInHierarchy);
	}
	
	
	public void exit_game(  )
	{
		// Quitting goes through the Exit screen rather than a direct quit here.
		sceneManager.LoadScreen(ScreenNames.EXIT_SCREEN);
		
	}
	
	public void options_on_off()
	{
		mainPanel.SetActive(!mainPanel.activeInHierarchy);
		optionsPannel.SetActive(!optionsPannel.activeInHierarchy);
		
		
	}
	
	public void achivments_on_off()
	{
		mainPanel.SetActive(!mainPanel.activeInHierarchy);
		achivmentsPanel.SetActive(!achivmentsPanel.activeInHierarchy);
	}
	
		
}
