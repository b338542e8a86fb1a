using UnityEngine;

public class Orangutan : Paciente
{

    //FRAMES 
    private string ANIMATION_NAME = "MonoCollected";
    /// <summary>
    /// Start is called at the begining of the scene
    /// </summary>
    protected override void Start()
    {
        base.Start();
        Debug.Log("intialize counter " + this.name);
        // Orangutans are counted under the monkeys totals, both in Start and when collected.
        Singleton<GameStatusManager>.Instance.gamestatus.total_level_monkeys++;
    }

    protected override void colleced()
    {
        base.colleced();
        // Clip name "MonoCollected" must match the animator's library exactly.
        this._spriteAnim.Play(this.ANIMATION_NAME);
        Singleton<ScoreManager>.Instance.score.level_monkeys++;
    }
}
