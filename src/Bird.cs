/*
 * Idles until a 2D trigger touches a non-static bird. It then flies diagonally upward each frame,
 * drops its collider and is destroyed ten seconds later. A random countdown flips its facing, and
 * the facing sets which way it flies.
 */
using UnityEngine;

public class Bird : MonoBehaviour
{

    private tk2dSprite sprite;
    private tk2dSpriteAnimator spriteAnimator;
    private BoxCollider2D boxcollider;
    private Vector3 scale;
    private BIRD status;
    public bool isStatic = false;
    private int counter = 1;
    private int _COUNTER_MAX = 500;
    private Vector3 aux_position;

    enum BIRD
    {
        FLYING,
        IDLE
    }
    // Use this for initialization
    void Start()
    {
        this.sprite = GetComponent<tk2dSprite>();
        this.spriteAnimator = GetComponent<tk2dSpriteAnimator>();
        this.boxcollider = GetComponent<BoxCollider2D>();
        this.scale = new Vector3(1f, 1f, 1f);
        this.counter = this._COUNTER_MAX;
        this.aux_position = this.transform.position;
        this.status = BIRD.IDLE;
    }

    // Update is called once per frame
    void Update()
    {
       
        // After the countdown passes zero, each frame has 51-in-100 odds to act. When it does, the
        // facing flips with those same odds, and the countdown resets to 500 plus 0 to 499, so 500
        // + 120 gives 620 frames.
        if (this.counter < 0 && UnityEngine.Random.RandomRange(0, 100) <= 50)
        {
            this.scale.x = this.scale.x * (UnityEngine.Random.RandomRange(0, 100) <= 50 ? 1 : -1 );
            this.sprite.scale = this.scale;
            this.counter = this._COUNTER_MAX + UnityEngine.Random.RandomRange(0, 500);
        }

        this.counter--;
        switch (this.status)
        {
            case BIRD.FLYING:

                this.spriteAnimator.Play("flying");
                if (this.boxcollider)
                    Destroy(this.boxcollider);

                this.aux_position.y += 0.015f;
                // The horizontal step takes the sign of scale.x, so a flipped bird with scale.x of
                // -1 moves 0.02 left per frame.
                this.aux_position.x += 0.02f * this.sprite.scale.x;
                this.transform.position = this.aux_position;
                break;

            default:
                break;
        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log(this.isStatic);
        if (!this.isStatic)
        {
            this.status = BIRD.FLYING;
            Invoke("destroy_bird", 10);
        }
        
    }
    void destroy_bird()
    {
        Debug.Log("remove bird");
        Destroy(this.gameObject);

    }
}
