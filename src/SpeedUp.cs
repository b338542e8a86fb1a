/*
 * Pushes the player along this object's local right axis with a force of _force each time
 * applyForce is called. The player is looked up once, at Start.
 */
using UnityEngine;

public class SpeedUp : MonoBehaviour {

	public float _force = 10.0f;

	private GameObject _player;
	private Rigidbody2D _player_rigidbody;
	private Vector2 aux_force;

	void Start () {
		_player = Singleton<ManagerReferencias>.Instance.ObtenerReferencia (NombresReferencias.NOMBRES_REFERENCIAS.PLAYER);
		_player_rigidbody = _player.GetComponent<Rigidbody2D> ();
		aux_force = new Vector2 (0, 0);
	}

	void Update () {

	}

	public void applyForce(){
	
		// Only x and y are copied, because the player's body is a 2D rigidbody.
		aux_force.x = transform.right.x;
		aux_force.y = transform.right.y;

		_player_rigidbody.AddForce(aux_force * _force);

	}
}
