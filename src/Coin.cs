/*
 * Collects a coin: adds its gold value to the level score, spawns a sparkle under the coin's
 * parent, and plays the pickup sound at the set volume. It then checks four gold achievement
 * thresholds and removes the coin.
 */
using UnityEngine;

public class Coin : CollectableItem
{

    private Animator coinAnimator;
    public int goldPrice = 100;
    public GameObject StarDustProyection;
    public AudioClip pickupSound;

    // Use this for initialization
    void Start()
    {

    }

    protected override void colleced()
    {
        base.colleced();
        /* COUNTERS */
        Singleton<ScoreManager>.Instance.score.levelGold += this.goldPrice;

        /* CANVAS */
        GameObject spark = (GameObject)Instantiate(this.StarDustProyection, this.transform.position, Quaternion.identity);
        // The sparkle is reparented to the coin's parent so it stays in the scene when the coin is
        // destroyed at the end.
        spark.transform.parent = this.transform.parent;
        AudioSource.PlayClipAtPoint(pickupSound, this.transform.position, Singleton<VolumeManager>.Instance.volume.soundVolume);


        // Each threshold is compared with total plus level gold, and all four checks are
        // independent. Every threshold already reached calls doNotify again on each later pickup.
        if (Singleton<ScoreManager>.Instance.score.totalGold + Singleton<ScoreManager>.Instance.score.levelGold >= AchivmentList.GOLD_A_AMOUNT)
        {
            Singleton<Achivment>.Instance.doNotify("achievement_5000_of_gold");
        }

        if (Singleton<ScoreManager>.Instance.score.totalGold + Singleton<ScoreManager>.Instance.score.levelGold >= AchivmentList.GOLD_B_AMOUNT)
        {
            Singleton<Achivment>.Instance.doNotify("achievement_7500_of_gold");
        }

        if (Singleton<ScoreManager>.Instance.score.totalGold + Singleton<ScoreManager>.Instance.score.levelGold >= AchivmentList.GOLD_C_AMOUNT)
        {
            Singleton<Achivment>.Instance.doNotify("achievement_10000_of_gold");
        }

        if (Singleton<ScoreManager>.Instance.score.totalGold + Singleton<ScoreManager>.Instance.score.levelGold >= AchivmentList.GOLD_D_AMOUNT)
        {
            Singleton<Achivment>.Instance.doNotify("achievement_20000_of_gold");
        }

        Destroy(this.gameObject);
    }
}
