// Stand-in for the 2D Toolkit sprite package (tk2d*): sprites, sprite clips, tile maps and the camera
// that src/ uses.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSprite : Behaviour
{
    public List<string> spriteNames = new List<string>();
    public int spriteId;
    public Vector3 scale = Vector3.one;
    public Color color = Color.white;

    public int GetSpriteIdByName(string name) { return spriteNames.IndexOf(name); }

    internal override string Show()
    {
        return "sprite " + (spriteId >= 0 && spriteId < spriteNames.Count ? spriteNames[spriteId] : "none") + " scale " + scale + " color " + color;
    }
}

public class tk2dSpriteAnimationClip
{
    public string name;
    public int frames = 1;
    public float fps = 30f;
    public bool loop;
}

/// <summary>
/// Plays the default clip when it starts; Play switches clips (the same clip goes on). A clip that
/// does not loop stops at its last frame and calls AnimationCompleted.
/// </summary>
public class tk2dSpriteAnimator : Behaviour
{
    public List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>();
    public tk2dSpriteAnimationClip DefaultClip;
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

    private tk2dSpriteAnimationClip current;

    public tk2dSpriteAnimationClip CurrentClip { get { return current; } }
    private float clipTime;
    private bool playing, begun;

    public void Play(string name)
    {
        tk2dSpriteAnimationClip clip = clips.Find(c => c.name == name);
        if (clip == null || clip == current && playing) return;
        current = clip;
        clipTime = 0f;
        playing = true;
    }

    internal override void Tick()
    {
        if (!begun)
        {
            begun = true;
            if (current == null && DefaultClip != null) Play(DefaultClip.name);
        }
        if (!playing) return;
        clipTime += Time.deltaTime;
        if (!current.loop && clipTime >= current.frames / current.fps)
        {
            playing = false;
            if (AnimationCompleted != null) AnimationCompleted(this, current);
        }
    }

    internal override string Show() { return current == null ? null : "clip " + current.name + (playing ? " playing" : " done"); }
}

public class tk2dTileMap : Behaviour
{
    public int width;
    public int height;
}

public class tk2dCamera : Behaviour
{
    /// <summary>The screen's size in world units, from the camera's orthographic size.</summary>
    public Rect ScreenExtents
    {
        get
        {
            float h = GetComponent<Camera>().orthographicSize * 2f;
            return new Rect(transform.position.x - h * Screen.width / Screen.height / 2f, transform.position.y - h / 2f, h * Screen.width / Screen.height, h);
        }
    }
}
