using UnityEngine;


public class LevelSelect : MonoBehaviour {


	private SMSceneManager sceneManager;
	
	// Use this for initialization
	void Start () 
	{
		sceneManager = SMGameEnvironment.Instance.SceneManager;
	}
	
	
	public void play_level( int level_number)
	{
		// Builds the screen name from the number: 3 loads level_3.
		sceneManager.LoadScreen(ScreenNames.LEVEL_+ level_number);
	}
}
