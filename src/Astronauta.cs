using UnityEngine;

public class Astronauta : Paciente
{

    //FRAMES 
    private string ANIMATION_NAME = "AstronautaCollected";
    /// <summary>
    /// Start is called at the begining of the scene
    /// </summary>
    protected override void Start()
    {
        base.Start();
        // Each astronaut in the scene adds one to the level total when it starts.
        Singleton<GameStatusManager>.Instance.gamestatus.total_level_astronautas++;
    }

    protected override void colleced()
    {
        base.colleced();
        this._spriteAnim.Play(this.ANIMATION_NAME);
        // Rescued count, kept apart from the level total added in Start.
        Singleton<ScoreManager>.Instance.score.level_astronauts++;
    }
}
