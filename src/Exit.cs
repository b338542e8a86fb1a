using UnityEngine;

public class Exit : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// Closes the application two seconds after this object starts.
		Invoke("exit_game_calling",2);
	}
	
	private void exit_game_calling()
	{
		Application.Quit();
	}
}
