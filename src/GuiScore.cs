using UnityEngine;
using UnityEngine.UI;

public class GuiScore : MonoBehaviour {

	Text score;
	int frameUpdater = 0;
	// Use this for initialization
	void Start () {
		score = GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update () {
		frameUpdater++;
		// Refreshes the text every 10 frames to avoid formatting a string each frame.
		if (frameUpdater == 10) {
			
			score.text = string.Format("{0:0000000000}",Singleton<ScoreManager>.Instance.score.levelGold);
			
			
			frameUpdater=0;	
		}
	}
}
