/*
 * Unity component that measures frames per second using unscaled time, so time-scale changes do
 * not skew it, and shows the value in a yellow label at the bottom right.
 */
using UnityEngine;

public class RenderStats : MonoBehaviour
{
    private float frames = 0.0F;
    private float timeDelta = 0.0F;
    private float updateInterval = 0.2F;
    private int fps;

    void Start()
    {
        timeDelta = 0.0f;
    }

    void Update()
    {
        timeDelta += Time.unscaledDeltaTime;
        frames++;
        if (timeDelta >= updateInterval)
        {
            // Average over the window, truncated: e.g. 12 frames in 0.2 s gives 60.
            fps = (int)(frames / timeDelta);
            frames = timeDelta = 0.0f;
        }
    }

    void OnGUI()
    {
        GUI.color = Color.yellow;
        GUI.skin.label.fontSize = 48;
        GUI.Label(new Rect(Screen.width - 250, Screen.height - 200, 250, 200), "FPS : " + fps.ToString());
    }
}
