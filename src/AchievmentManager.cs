/*
 * On Awake, stores the Achivment component obtained through the Achivment singleton's instance.
 */
using UnityEngine;

public class AchievmentManager : Singleton<Achivment>
{

    public Achivment achievement;

    protected AchievmentManager() { }

    void Awake() { 
        achievement = Singleton<Achivment>.Instance.GetOrAddComponent<Achivment>();
    }
}
