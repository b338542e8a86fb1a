/*
 * Each frame advances a counter that wraps to zero after passing 30. It logs one ad message the
 * first time hasInterstitial is true.
 */
using UnityEngine;

public class SetUpGame : MonoBehaviour
{
    private int frameCount = 0;
    private bool hasInterstitial;

    #region "DISPLAY ONCE VARS"
    private bool display_once = true;
    private bool display_admob_once = true;
    #endregion

    void Start()
    {
    }

    void Update()
    {
        frameCount++;
        if (frameCount > 30)
        {
            frameCount = 0;
        }

        if (hasInterstitial && display_once)
        {
            Debug.Log("display ad");
            display_once = false;
        }

    }
}
