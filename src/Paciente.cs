/*
 * Collectable patient picked up on player contact. colleced removes the trigger collider so the
 * pickup happens once, starts the child Animator and plays the pickup sound at the VolumeManager
 * sound volume. Update copies the colour held by the child AnimationListener onto the sprite each
 * frame, so the animation drives the tint through that listener. Start gives the listener a
 * reference back to this object, and end_animation destroys the whole object.
 */
using UnityEngine;

public class Paciente : CollectableItem
{

    public GameObject pacienteRenderer;
    public AudioClip pickupSound;
    
    protected tk2dSpriteAnimator _spriteAnim;

    private Animator _anim;
    private tk2dSprite _sprite;
    private BoxCollider2D _collider;
    private AnimationListener _animationListener;
    private bool _isCollected;
    
    Color color;

    protected virtual void Start()
    {
        _sprite = pacienteRenderer.GetComponent<tk2dSprite>();
        _spriteAnim = pacienteRenderer.GetComponent<tk2dSpriteAnimator>();
        _anim = GetComponentInChildren<Animator>();
        _animationListener = GetComponentInChildren<AnimationListener>();

        // This back reference lets the listener reach end_animation.
        _animationListener._paciente = this;

        _isCollected = false;
        _collider = this.GetComponent<BoxCollider2D>();
        color = Color.white;
    }
    

    void Update()
    {
        _sprite.color = _animationListener._color;
    }
   

    protected override void colleced()
    {
        base.colleced();
        // Without its collider the object gets no more trigger events, so colleced runs once.
        Destroy(this._collider);
        // The Animator has to be disabled beforehand for the pickup animation to begin here.
        _anim.enabled = true;
        // PlayClipAtPoint plays through a temporary source, so the sound continues after this
        // object is destroyed.
        AudioSource.PlayClipAtPoint(pickupSound, transform.position, Singleton<VolumeManager>.Instance.volume.soundVolume);
        this._isCollected = true;
    }

    public void end_animation() {
        delete_object();
    }

    private void delete_object() {
        Debug.Log("remmove patient");
        Destroy(gameObject);
    }
}
