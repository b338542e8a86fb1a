using UnityEngine;

public class Ninja : Paciente
{

    //FRAMES 
    private string ANIMATION_NAME = "NijaCollected";
    /// <summary>
    /// Start is called at the begining of the scene
    /// </summary>
    protected override void Start()
    {
        base.Start();
        Debug.Log("intialize counter " + this.name);
        // Each Ninja in the scene adds one to the level total when it starts.
        Singleton<GameStatusManager>.Instance.gamestatus.total_level_ninjas++;
    }

    protected override void colleced()
    {
        base.colleced();
        // Clip name "NijaCollected" must match the animator's library exactly.
        this._spriteAnim.Play(this.ANIMATION_NAME);
        Singleton<ScoreManager>.Instance.score.level_ninjas++;
    }
}
