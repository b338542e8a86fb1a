/*
 * Patrolling enemy driven by two trigger sensors. Each physics step reads the front sensor to turn
 * around and the dead-zone sensor to die. Then, unless the enemy is dead, it sets horizontal
 * velocity from the facing and walking state and keeps the vertical velocity. Death sets the
 * animator's dead flag, applies the chosen death style and destroys the parent object after one
 * second. Subclasses that override Start or FixedUpdate need the base versions to run, because the
 * sensors and movement depend on them.
 */
using UnityEngine;

public class BaseEnemy : MonoBehaviour
{

    /// <summary>
    /// FALLING lets the body drop through the scene; ON_PLACE stops it and swaps colliders.
    /// </summary>
    enum  DEAD {FALLING,ON_PLACE};

    DEAD dead_style;

    public GameObject frontSensorGO;
    public GameObject deadZoneSensorGO;
    public GameObject mainColliderGO;
    public GameObject diedColliderGO;

    /// <summary>
    /// flipToLeft and flipToRight always set these two flags to opposite values.
    /// </summary>
    protected bool _isFacingToLeft = true;
	protected bool _isFacingToRight = false;
	private bool _isWalking = true;
	private bool _isDead = false;


    protected Rigidbody enemyrigibody;
    private float maxSpeed = 1f;
    private float _ray_lenght = 0.3f;

    private BoxCollider mainboxCollider;

    private Animator anim;
    EnemySensor frontSensor;
    EnemySensor deadZoneSensor;

    // Use this for initialization
    protected virtual void Start()
    {
        mainboxCollider = this.GetComponent<BoxCollider>();
        enemyrigibody = this.GetComponent<Rigidbody>();

        frontSensor = frontSensorGO.GetComponent<EnemySensor>();
        deadZoneSensor = deadZoneSensorGO.GetComponent<EnemySensor>();
        anim =  this.GetComponent<Animator>();
    }

    protected virtual void Update()
    {       
    }

    /// <summary>
    /// Both styles set _isDead, which stops FixedUpdate from writing velocity and keeps
    /// status_movment from starting a second death.
    /// </summary>
    private void dead()
    {
        switch (dead_style)
        {
            case DEAD.FALLING:
                Invoke("destroyBaseEnemy", 1f);
                anim.SetBool("dead", true);
                // The small upward push, together with turning the main collider into a trigger,
                // lets the body fall through the ground once gravity takes over.
                enemyrigibody.velocity = new Vector3(0, 1, 0);                
                frontSensorGO.SetActive(false);               
                mainboxCollider.isTrigger = true;
                _isDead = true;
                break;

            case DEAD.ON_PLACE:
                anim.SetBool("dead", true);
                Invoke("destroyBaseEnemy", 1f);
                stop();
                _isDead = true;
                frontSensorGO.SetActive(false);
                // The live collider is swapped for the dead one, so the stopped body keeps a
                // collider of its own.
                mainColliderGO.SetActive(false);
                diedColliderGO.SetActive(true);
                break;
        }
    }

    protected virtual void enemy_dead()
    {       
    }

    /// <summary>
    /// Destroys the parent, which carries the scale used for flipping; a parent must exist.
    /// </summary>
    private void destroyBaseEnemy()
    {
        Object.Destroy(gameObject.transform.parent.gameObject);
    }

    protected virtual void FixedUpdate()
    {
        int t = -1;
        status_movment();
		if (!_isDead) {
			if (_isWalking) {
				// t is +1 facing right, -1 facing left and 0 when stopped; with maxSpeed 1, facing
				// left while walking gives x velocity -1.
				t = (_isFacingToRight ? 1 : -1);
			} else {
				t = 0;
			}
			// The current vertical velocity is carried over so gravity still acts.
			enemyrigibody.velocity = new Vector3(maxSpeed * t, enemyrigibody.velocity.y, 0f);
		}

    }

    private void status_movment()
    {
        // A fired front sensor turns the enemy to the opposite side.
        if (_isFacingToRight)
        {
            if (frontSensor.isFired)
            {
                flipToLeft();
            }
        }
        else if (_isFacingToLeft && frontSensor.isFired)
        {
            flipToRight();
        }
        if (deadZoneSensor.isFired && !_isDead)
        {
            // The flag is cleared before dying; together with the !_isDead check, the death
            // sequence runs only once.
            deadZoneSensor.isFired = false;
            dead_style = DEAD.ON_PLACE;
            dead();
            enemy_dead();
        }
    }

    private void stop()
    {
        _isWalking = false;
    }

    private void walk()
    {
        _isWalking = true;
    }

    protected void flipToLeft()
    {
        _isFacingToLeft = true;
        _isFacingToRight = false;
        // Negating the parent's x scale mirrors the parent and every child under it.
        transform.parent.transform.localScale = new Vector3(transform.parent.transform.localScale.x * -1, transform.parent.transform.localScale.y, transform.parent.transform.localScale.z);
    }


    protected void flipToRight()
    {
        _isFacingToLeft = false;
        _isFacingToRight = true;
        transform.parent.transform.localScale = new Vector3(transform.parent.transform.localScale.x * -1, transform.parent.transform.localScale.y, transform.parent.transform.localScale.z);

    }

    public bool isDead
    {
		get {			
			return _isDead;
        }
    }
}
