/*
 * Latches a dead flag when a trigger collider not tagged item or player enters; only the setter
 * clears it.
 */
using UnityEngine;

public class DeadController : MonoBehaviour {

    private bool _dead_status;

	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag != TagList.ITEM && other.tag != TagList.PLAYER)
		{
			_dead_status = true;
		}
	}

	public bool isDead
	{
		get {
			return _dead_status;
		}
		set {
			_dead_status = value;
		}
	}
}
