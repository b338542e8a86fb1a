using UnityEngine;

public class SetUpLevel : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
        // Runs in Awake so the level totals are cleared before any character's Start adds to them.
        Singleton<GameStatusManager>.Instance.gamestatus.resetAll();
        Singleton<ScoreManager>.Instance.score.restart_values();
        Singleton<Achivment>.Instance.generate();

    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
