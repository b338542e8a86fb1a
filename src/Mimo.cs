using UnityEngine;

public class Mimo : Paciente
{

    //FRAMES 
    private string ANIMATION_NAME = "MimoCollected";
    /// <summary>
    /// Start is called at the begining of the scene
    /// </summary>
    protected override void Start()
    {
        base.Start();
        Debug.Log("intialize counter " + this.name);
        // Each Mimo in the scene adds one to the level total when it starts.
        Singleton<GameStatusManager>.Instance.gamestatus.total_level_mimos++;
    }

    protected override void colleced()
    {
        base.colleced();
        // Clip name must match a clip in the sprite animator's library.
        this._spriteAnim.Play(this.ANIMATION_NAME);
        Singleton<ScoreManager>.Instance.score.level_mimos++;
    }
}
