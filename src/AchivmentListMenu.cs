/*
 * Builds the achievement screen by reading each achievement's PlayerPrefs key once in Start. For
 * each achievement it activates one of two scene objects: the plain one when the stored value is
 * exactly 1, the one ending in B or b otherwise. The keys are the same names under which the
 * Achivment observers write 1 on unlock. Start also sizes the grid cells from the panel width and
 * shows the best gold score. Nothing is read again afterwards, so an unlock made while the menu is
 * open shows only after Start runs again on a new instance.
 */
using UnityEngine;
using UnityEngine.UI;


public class AchivmentListMenu : MonoBehaviour
{

    /// <summary>
    /// Receives the stored best gold score as text.
    /// </summary>
    public Text bestScore;
    /// <summary>
    /// Its cell size is set from inventoryPanel's width in Start.
    /// </summary>
    public GridLayoutGroup inventoryGrid;
    public RectTransform inventoryPanel;
    /// <summary>
    /// Each achievement has a pair: the field without a suffix is the unlocked look, and the one
    /// ending in B is shown while locked. Every reference must be assigned, or SetActive throws and
    /// the pairs after it are left untouched.
    /// </summary>
    public GameObject levelAchivment_1;
    public GameObject levelAchivment_1B;
    public GameObject levelAchivment_2;
    public GameObject levelAchivment_2B;
    public GameObject levelAchivment_3;
    public GameObject levelAchivment_3B;
    public GameObject levelAchivment_4;
    public GameObject levelAchivment_4B;
    public GameObject levelAchivment_5;
    public GameObject levelAchivment_5B;
    public GameObject levelAchivment_6;
    public GameObject levelAchivment_6B;
    public GameObject levelAchivment_7;
    public GameObject levelAchivment_7B;
    public GameObject levelAchivment_All;
    public GameObject levelAchivment_AllB;


    /// <summary>
    /// Perfect-level pairs use a lowercase b for the locked variant.
    /// </summary>
    public GameObject levelPerfectAchivment_1;
    public GameObject levelPerfectAchivment_1b;
    public GameObject levelPerfectAchivment_2;
    public GameObject levelPerfectAchivment_2b;
    public GameObject levelPerfectAchivment_3;
    public GameObject levelPerfectAchivment_3b;
    public GameObject levelPerfectAchivment_4;
    public GameObject levelPerfectAchivment_4b;
    public GameObject levelPerfectAchivment_5;
    public GameObject levelPerfectAchivment_5b;
    public GameObject levelPerfectAchivment_6;
    public GameObject levelPerfectAchivment_6b;
    public GameObject levelPerfectAchivment_7;
    public GameObject levelPerfectAchivment_7b;
    public GameObject levelPerfectAchivment_All;
    public GameObject levelPerfectAchivment_Allb;


    /// <summary>
    /// Medicine pairs cover 1 to 6 plus all; no pair here reads achievement_medicine_7.
    /// </summary>
    public GameObject levelMedicine_1;
    public GameObject levelMedicine_1b;
    public GameObject levelMedicine_2;
    public GameObject levelMedicine_2b;
    public GameObject levelMedicine_3;
    public GameObject levelMedicine_3b;
    public GameObject levelMedicine_4;
    public GameObject levelMedicine_4b;
    public GameObject levelMedicine_5;
    public GameObject levelMedicine_5b;
    public GameObject levelMedicine_6;
    public GameObject levelMedicine_6b;
    public GameObject levelMedicine_All;
    public GameObject levelMedicine_Allb;

    /// <summary>
    /// Gold pairs for the four thresholds, 5000, 7500, 10000 and 20000.
    /// </summary>
    public GameObject gold_collected_5000;
    public GameObject gold_collected_5000b;
    public GameObject gold_collected_7500;
    public GameObject gold_collected_7500b;
    public GameObject gold_collected_10000;
    public GameObject gold_collected_10000b;
    public GameObject gold_collected_20000;
    public GameObject gold_collected_20000b;

    /// <summary>
    /// Start only ever activates objects, so both objects of each pair must start inactive in the
    /// scene for exactly one of them to be visible.
    /// </summary>
    void Start()
    {
        // Ten square cells span the panel width, rounded to a whole number. Example: width 823
        // gives 82.3, which rounds to 82, so cells become 82 by 82.
        inventoryGrid.cellSize = Vector2.one * Mathf.RoundToInt((inventoryPanel.rect.width / 10));

        int res;
        // GetInt returns 0 for a key never written, so an achievement never unlocked shows its
        // locked object; any other value except 1 does the same.
        res = PlayerPrefs.GetInt("achievement_completed_level_1");
        if (res == 1)
        {
            levelAchivment_1.SetActive(true);
        }
        else
        {
            levelAchivment_1B.SetActive(true);
        }

        res = PlayerPrefs.GetInt("achievement_completed_level_2");
        if (res == 1)
        {
            levelAchivment_2.SetActive(true);
        }
        else
        {
            levelAchivment_2B.SetActive(true);
        }
        res = PlayerPrefs.GetInt("achievement_completed_level_3");
        if (res == 1)
        {
            levelAchivment_3.SetActive(true);
        }
        else
        {
            levelAchivment_3B.SetActive(true);
        }
        res = PlayerPrefs.GetInt("achievement_completed_level_4");
        if (res == 1)
        {
            levelAchivment_4.SetActive(true);
        }
        else
        {
            levelAchivment_4B.SetActive(true);
        }

        res = PlayerPrefs.GetInt("achievement_completed_level_5");
        if (res == 1)
        {
            levelAchivment_5.SetActive(true);
        }
        else
        {
            levelAchivment_5B.SetActive(true);
        }

        res = PlayerPrefs.GetInt("achievement_completed_level_6");
        if (res == 1)
        {
            levelAchivment_6.SetActive(true);
        }
        else
        {
            levelAchivment_6B.SetActive(true);
        }
        res = PlayerPrefs.GetInt("achievement_completed_level_7");
        if (res == 1)
        {
            levelAchivment_7.SetActive(true);
        }
        else
        {
            levelAchivment_7B.SetActive(true);
        }
        // The combined entry is read like the single ones; its value comes only from its own
        // unlock event, not from the per-level keys above.
        res = PlayerPrefs.GetInt("achievement_completed_all_levels_done");
        if (res == 1)
        {
            levelAchivment_All.SetActive(true);
        }
        else
        {
            levelAchivment_AllB.SetActive(true);
        }
        // Perfect-level keys share the "achievement_completed_" prefix with the level keys but are
        // separate entries with their own stored values.
        res = PlayerPrefs.GetInt("achievement_completed_perfect_level_1");
        if (res == 1)
        {
            levelPerfectAchivment_1.SetActive(true);
        }
        else
        {
            levelPerfectAchivment_1b.SetActive(true);
        }
        res = PlayerPrefs.GetInt("achievement_completed_perfect_level_2");
        if (res == 1)
        {
            levelPerfectAchivment_2.SetActive(true);
        }
        else
        {
            levelPerfectAchivment_2b.SetActive(true);
        }
        res = PlayerPrefs.GetInt("achievement_completed_perfect_level_3");
        if (res == 1)
        {
            levelPerfectAchivment_3.SetActive(true);
        }
        else
        {
            levelPerfectAchivment_3b.SetActive(true);
        }
        res = PlayerPrefs.GetInt("achievement_completed_perfect_level_4");
        if (res == 1)
        {
            levelPerfectAchivment_4.SetActive(true);
        }
        else
        {
            levelPerfectAchivment_4b.SetActive(true);
        }
        res = PlayerPrefs.GetInt("achievement_completed_perfect_level_5");
        if (res == 1)
        {
            levelPerfectAchivment_5.SetActive(true);
        }
        else
        {
            levelPerfectAchivment_5b.SetActive(true);
        }
        res = PlayerPrefs.GetInt("achievement_completed_perfect_level_6");
        if (res == 1)
        {
            levelPerfectAchivment_6.SetActive(true);
        }
        else
        {
            levelPerfectAchivment_6b.SetActive(true);
        }
        res = PlayerPrefs.GetInt("achievement_completed_perfect_level_7");
        if (res == 1)
        {
            levelPerfectAchivment_7.SetActive(true);
        }
        else
        {
            levelPerfectAchivment_7b.SetActive(true);
        }
        res = PlayerPrefs.GetInt("achievement_completed_perfect_all");
        if (res == 1)
        {
            levelPerfectAchivment_All.SetActive(true);
        }
        else
        {
            levelPerfectAchivment_Allb.SetActive(true);
        }
        // Medicine keys, which EventGameList writes on unlock.
        res = PlayerPrefs.GetInt("achievement_medicine_1");
        if (res == 1)
        {
            levelMedicine_1.SetActive(true);
        }
        else
        {
            levelMedicine_1b.SetActive(true);
        }
        res = PlayerPrefs.GetInt("achievement_medicine_2");
        if (res == 1)
        {
            levelMedicine_2.SetActive(true);
        }
        else
        {
            levelMedicine_2b.SetActive(true);
        }
        res = PlayerPrefs.GetInt("achievement_medicine_3");
        if (res == 1)
        {
            levelMedicine_3.SetActive(true);
        }
        else
        {
            levelMedicine_3b.SetActive(true);
        }
        res = PlayerPrefs.GetInt("achievement_medicine_4");
        if (res == 1)
        {
            levelMedicine_4.SetActive(true);
        }
        else
        {
            levelMedicine_4b.SetActive(true);
        }
        res = PlayerPrefs.GetInt("achievement_medicine_5");
        if (res == 1)
        {
            levelMedicine_5.SetActive(true);
        }
        else
        {
            levelMedicine_5b.SetActive(true);
        }
        res = PlayerPrefs.GetInt("achievement_medicine_6");
        if (res == 1)
        {
            levelMedicine_6.SetActive(true);
        }
        else
        {
            levelMedicine_6b.SetActive(true);
        }
        res = PlayerPrefs.GetInt("achievement_medicine_all");
        if (res == 1)
        {
            levelMedicine_All.SetActive(true);
        }
        else
        {
            levelMedicine_Allb.SetActive(true);
        }
        // Gold keys, which AchievementCash writes on unlock.
        res = PlayerPrefs.GetInt("achievement_5000_of_gold");
        if (res == 1)
        {
            gold_collected_5000.SetActive(true);
        }
        else
        {
            gold_collected_5000b.SetActive(true);
        }
        res = PlayerPrefs.GetInt("achievement_7500_of_gold");
        if (res == 1)
        {
            gold_collected_7500.SetActive(true);
        }
        else
        {
            gold_collected_7500b.SetActive(true);
        }
        res = PlayerPrefs.GetInt("achievement_10000_of_gold");
        if (res == 1)
        {
            gold_collected_10000.SetActive(true);
        }
        else
        {
            gold_collected_10000b.SetActive(true);
        }
        res = PlayerPrefs.GetInt("achievement_20000_of_gold");
        if (res == 1)
        {
            gold_collected_20000.SetActive(true);
        }
        else
        {
            gold_collected_20000b.SetActive(true);
        }
        // The key combines gamestatus.bundleID and score.BEST_SCORE_GOLD from two other singletons
        // with +, and GetInt gives 0 when nothing is stored, so a first run shows "0".
        bestScore.text = PlayerPrefs.GetInt(Singleton<GameStatusManager>.Instance.gamestatus.bundleID + Singleton<ScoreManager>.Instance.score.BEST_SCORE_GOLD).ToString();
    }
}
