using UnityEngine;

public class Pirata : Paciente
{

    //FRAMES 
    private string ANIMATION_NAME = "PirataCollected";
    /// <summary>
    /// Start is called at the begining of the scene
    /// </summary>
    protected override void Start()
    {
        base.Start();
        Debug.Log("intialize counter " + this.name);
        // Each Pirata in the scene adds one to the level total when it starts.
        Singleton<GameStatusManager>.Instance.gamestatus.total_level_pirates++;
    }

    protected override void colleced()
    {
        base.colleced();
        // Clip name must match a clip in the sprite animator's library.
        this._spriteAnim.Play(this.ANIMATION_NAME);
        Singleton<ScoreManager>.Instance.score.level_pirates++;
    }
}
