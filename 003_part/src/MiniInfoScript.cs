/*
 * Shows a short message in the attached TextMesh that fades in, stays for a while, then fades out.
 * showInfo cancels any running fade, sets the text and colour at zero alpha, and repeats
 * increaseAlpha every stepDeltaTime. Once alpha reaches 1, decreaseAlpha is scheduled to start
 * after showTime and repeats until alpha reaches 0. The shorter overloads default the colour to
 * WHITE and the time to defautShowTime.
 */
using UnityEngine;

public class MiniInfoScript : MonoBehaviour {

    TextMesh textMesh;

    float showTime;

    public float stepChangeValue = 0.05f;
    public float stepDeltaTime = 0.05f;
    public float defautShowTime = 1f;

    public static Color GREEN = new Color(0f, 0.7f, 0.1f);
    public static Color RED = new Color(0.95f, 0.09f, 0f);
    public static Color WHITE = new Color(1f, 1f, 1f);

    // Use this for initialization
    void Start() {
        textMesh = GetComponent<TextMesh>();
    }

    public void showInfo(string text) {
        showInfo(text, WHITE);
    }

    public void showInfo(string text, Color color) {
        showInfo(text, color, defautShowTime);
    }

    public void showInfo(string text, float time) {
        showInfo(text, WHITE, time);
    }

    public void showInfo(string text, Color color, float time) {
        // Cancelling first lets a new message restart the fade instead of running beside an older
        // timer.
        CancelInvoke();
        textMesh.text = text;
        textMesh.color = color;
        changeAlpha(0f);
        showTime = time;
        InvokeRepeating("increaseAlpha", 0f, stepDeltaTime);
    }

    void increaseAlpha() {
        // With the defaults of 0.05 alpha every 0.05 s, the fade-in takes about 20 steps, roughly
        // one second.
        changeAlpha(textMesh.color.a+stepChangeValue);
        if(textMesh.color.a>=1f && IsInvoking("increaseAlpha")) {
            CancelInvoke("increaseAlpha");
            // showTime is the delay before the fade-out starts, so the message stays fully visible
            // that long.
            InvokeRepeating("decreaseAlpha", showTime, stepDeltaTime);
        }
    }

    void decreaseAlpha() {
        changeAlpha(textMesh.color.a - stepChangeValue);
        if(textMesh.color.a<=0f && IsInvoking("decreaseAlpha")) {
            CancelInvoke("decreaseAlpha");
        }
    }

    void changeAlpha(float newValue) {
        Color newColor = textMesh.color;
        newColor.a = newValue;
        textMesh.color = newColor;
    }
}
