using UnityEngine;

public class StartGame : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Target portrait aspect is 9:16 = 0.5625.
        float targetaspect = 9.0f / 16.0f;

        // determine the game window's current aspect ratio
        float windowaspect = (float)Screen.width / (float)Screen.height;

        // current viewport height should be scaled by this amount
        float scaleheight = windowaspect / targetaspect;

        // obtain camera component so we can modify its viewport
        Camera camera = GetComponent<Camera>();

        // if scaled height is less than current height, add letterbox
        if (scaleheight < 1.0f)
        {
            // Example: 1080x2400 gives aspect 0.45, scaleheight 0.8, so height 0.8 with bars of
            // 0.1 at top and bottom.
            Rect rect = camera.rect;

            rect.width = 1.0f;
            rect.height = scaleheight;
            rect.x = 0;
            rect.y = (1.0f - scaleheight) / 2.0f;

            camera.rect = rect;
        }
        else // add pillarbox
        {
            // Example: 1080x1920 is exactly 9:16, so scaleheight is 1 and this branch gives a full
            // viewport.
            float scalewidth = 1.0f / scaleheight;

            Rect rect = camera.rect;

            rect.width = scalewidth;
            rect.height = 1.0f;
            rect.x = (1.0f - scalewidth) / 2.0f;
            rect.y = 0;

            camera.rect = rect;
        }
    }
}
