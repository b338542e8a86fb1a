/*
 * Subscribes to the sprite animator on this object, and when any clip finishes it destroys the
 * object two levels up the hierarchy.
 */
using UnityEngine;

public class AnimationEvent : MonoBehaviour {

	tk2dSpriteAnimator spriteAnimator;
	// Use this for initialization
	void Start () {
		spriteAnimator = GetComponent<tk2dSpriteAnimator>();
		
		// To subscribe:
		spriteAnimator.AnimationCompleted = HandleAnimationEvent;
	}

	void destroyAnimation(){

		// This removes the grandparent, and with it this object and everything else under the
		// grandparent.
		Destroy(this.gameObject.transform.parent.gameObject.transform.parent.gameObject);
	}

	// To receive:
	void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip) {
		destroyAnimation ();
	}
}
