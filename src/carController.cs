/*
 * Drives a 2D car body from touch flags and arrow keys: gas and brake set a motor on the second
 * wheel joint, and left and right add torque to the body each physics step. Start caches the
 * body's components and plays the engine sound at 35% of the sound volume. Update watches the
 * child DeadController and, once it reports dead while the level is not done, swaps to the crashed
 * sprite and starts the explosion particles. The public on/off methods only set flags that
 * FixedUpdate reads, so a flag stays set until its matching off call.
 */
using UnityEngine;


[RequireComponent (typeof (AudioSource))]
public class CarController : MonoBehaviour {

	
	public GameObject carBody;


	private WheelJoint2D[] wheelsJoint2d;
	private JointMotor2D frontJointMotor = new JointMotor2D();
	private JointMotor2D backJointMotor = new JointMotor2D();
	private Rigidbody2D _carRigidbody;
	private DeadController _deadController;
	private tk2dSprite sprite;
	private EllipsoidParticleEmitter particle_explosion;

	bool _gas;
	bool _brake;
	bool _left;
	bool _right;

	bool _sprite_changed;
	string AMBULANCE_CRASHED_SPRITE_NAME = "AmbulanciaCrashed";
	
	static int TORQUE_SPIN_FORCE = 25;

	// Use this for initialization
	void Start () {
		_sprite_changed=false;

		//Componentes
		_carRigidbody = carBody.GetComponent<Rigidbody2D>();
		// Index 1 of this array is the joint driven in FixedUpdate, so the body needs at least two
		// WheelJoint2D components.
		wheelsJoint2d = carBody.GetComponents<WheelJoint2D>();
		_deadController = carBody.GetComponentInChildren<DeadController>();

		//Segunda rueda
		frontJointMotor = new JointMotor2D();
		frontJointMotor.motorSpeed = 0;
		frontJointMotor.maxMotorTorque = 10000;

		backJointMotor = new JointMotor2D();
		backJointMotor.motorSpeed = 0;
		backJointMotor.maxMotorTorque = 10000;

		sprite = carBody.GetComponentInChildren<tk2dSprite>();
		particle_explosion = carBody.GetComponentInChildren<EllipsoidParticleEmitter>();			

		_gas = false;
		_brake = false;
		_left = false;
		_right = false;

		//Arranca el motor
		AudioSource _audio = this.GetComponent<AudioSource>();
		_audio.volume = Singleton<VolumeManager>.Instance.volume.soundVolume * 0.35f;
		_audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
		// The _sprite_changed latch makes the crash effect run only once, even though isDead stays
		// true afterwards.
		if (!Singleton<GameStatusManager>.Instance.gamestatus.isLevelDone && _deadController.isDead && !_sprite_changed) {
			dead_switch_status();
			_sprite_changed=true;
		}
	}


	void FixedUpdate(){

		// Cleared every step so the motor runs only while gas or brake is held; if both are held,
		// the later brake assignment wins.
		wheelsJoint2d [1].useMotor = false;

				#region controles_tactiles
				if (_gas) {
			wheelsJoint2d [1].useMotor = true;
			// Gas drives the wheel at -1500, and brake uses +1500, the opposite direction.
			backJointMotor.motorSpeed = -1500;
			wheelsJoint2d [1].motor = backJointMotor;
				}

				if (_brake) {
			wheelsJoint2d[1].useMotor = true;
			backJointMotor.motorSpeed = 1500.0f;
			wheelsJoint2d [1].motor = backJointMotor;
				}

				if (_left) {
			_carRigidbody.AddTorque(TORQUE_SPIN_FORCE);
				}

				if (_right) {
			_carRigidbody.AddTorque(-TORQUE_SPIN_FORCE);
				}
				#endregion

				#region controles_teclado
				if (Input.GetKey ("up")) {
						wheelsJoint2d [1].useMotor = true;
						backJointMotor.motorSpeed = -1500;
						wheelsJoint2d [1].motor = backJointMotor;
				}

				if (Input.GetKey("down")) {
						wheelsJoint2d [1].useMotor = true;
						backJointMotor.motorSpeed = 1500.0f;
						wheelsJoint2d [1].motor = backJointMotor;
				}

				if (Input.GetKey("right")) {
						_carRigidbody.AddTorque (-TORQUE_SPIN_FORCE);
				}

				if (Input.GetKey("left")) {
						_carRigidbody.AddTorque (TORQUE_SPIN_FORCE);
				}
				#endregion
	}

	void dead_switch_status()
	{
		sprite.spriteId = sprite.GetSpriteIdByName(AMBULANCE_CRASHED_SPRITE_NAME);
		particle_explosion.emit = true;
		// Particles drift against the car's velocity at a tenth of its speed, e.g. velocity (20,
		// -5) gives (-2, 0.5, 0).
		particle_explosion.worldVelocity = new Vector3(-_carRigidbody.velocity.x*0.1f,-_carRigidbody.velocity.y*0.1f, 0);
	}

	public void gas_on()
	{
		_gas = true;
	}
	
	public void gas_off()
	{
		_gas = false;
	}
	
	public void brake_on()
	{
		_brake = true;
	}
	
	public void brake_off()
	{
		_brake = false;
	}
	
	public void turn_left_on()
	{
		_left = true;
	}
	
	public void turn_left_off()
	{
		_left = false;
	}
	
	public void turn_right_on()
	{
		_right = true;
	}
	
	public void turn_right_off()
	{
		_right = false;
	}

	public bool isDead()
	{
		return _deadController.isDead;
	}
}
