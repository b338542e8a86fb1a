using UnityEngine;
using UnityEngine.UI;

public class PanelGui : MonoBehaviour {

	Animation clip;

	// Use this for initialization
	void Start () {
		clip = GetComponent<Animation> ();
		clip.enabled = true;
		// Restarts every clip from the beginning at normal speed each time the panel starts.
		foreach (AnimationState state in clip) { 
			state.time = 0;
			state.speed = 1f;
			clip.Play(state.name);
		}
	}
	
	// Update is called once per frame
	void Update () {
		foreach (AnimationState state in clip) { 
			Debug.Log (state.time+" "+ state.speed + state.name);
		}
	
	}
}
