/*
 * Sizes the main orthographic camera at start so each world unit spans tileSize screen pixels.
 */
using UnityEngine;

public class ScreenSetUp : MonoBehaviour {

    public int tileSize = 32;

    void Start()
    {
        float cameraSize = (Screen.height / (float)tileSize);
        // Halved because orthographic size is half the view height; e.g. 640 px / 32 = 20 units,
        // size 10.
        cameraSize /= 2;

        Camera.main.orthographicSize = cameraSize;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
