/*
 * Once, in Start, moves the object to the screen's right or left edge by setting x to plus or
 * minus half the width-to-height ratio.
 */
using UnityEngine;

public class GameUIAnchor : MonoBehaviour {

    public bool right;
    public bool left;
    public bool refresh;

    private float ratio = 1f;

    void Start() {
        setup();
    }

    private void setup() {
        // At 1920x1080 the ratio is about 1.78, so right gives x ≈ 0.89 and left gives x ≈ -0.89.
        // If both flags are set, left wins because it runs last.
        ratio = (float)Screen.width/Screen.height;
        if(right) {
            transform.position = new Vector3(ratio/2, transform.position.y, transform.position.z);
        }
        if(left) {
            transform.position = new Vector3((-ratio)/2, transform.position.y, transform.position.z);
        }
    }
}
