using UnityEngine;

/// <summary>
/// Stops game time while a popup that needs the player's answer is shown.
/// </summary>
public class TimerUtil {
    public static bool paused = false;

    public static void pause() {
        paused = true;
        Time.timeScale = 0;
    }

    public static void release() {
        paused = false;
        Time.timeScale = 1;
    }
}
