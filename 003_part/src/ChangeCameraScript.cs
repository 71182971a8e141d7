/*
 * Switches between several cameras, each paired with a light, and turns screen touches into land
 * clicks. Start restores the last chosen index from PlayerPrefs, or defaultCameraIndex when none
 * is saved. Update moves to the next camera when InputManager reports the switch button.
 * changeCamera then enables only the camera and light at that index and saves it. Every touch is
 * raycast from the active camera and, on its first frame, can report a board land to
 * GameMenuController.
 */
using UnityEngine;

public class ChangeCameraScript : MonoBehaviour {

    public int defaultCameraIndex;
    public Camera[] cameras;
    /// <summary>
    /// Indexed in step with cameras, so lights[i] is switched together with cameras[i].
    /// </summary>
    public Light[] lights;

    private int currentCameraIndex;

    // Use this for initialization
    void Start() {
        currentCameraIndex = PlayerPrefs.GetInt("selected_camera", defaultCameraIndex);
        changeCamera();
    }

    // Update is called once per frame
    void Update() {
        switch(InputManager.clickedButton) {
            case "SwitchCameraButton":
                // Clearing the click stops it from being handled again on a later frame.
                InputManager.clickedButton = null;
                currentCameraIndex++;
                // Wraps around: with three cameras, index 2 goes to 3 and is reset to 0.
                if(currentCameraIndex>=cameras.Length) {
                    currentCameraIndex = 0;
                }
                changeCamera();
                break;

            default:
                break;
        }
        if(Input.touchCount>0) {
            for(int i = 0; i<Input.touchCount; i++) {
                touchHold(Input.GetTouch(i).position, i);
            }
        }
    }

    void changeCamera() {
        for(int i = 0; i<cameras.Length; i++) {
            if(i == currentCameraIndex) {
                cameras[i].enabled = true;
                lights[i].enabled = true;
            } else {
                cameras[i].enabled = false;
                lights[i].enabled = false;
            }
        }
        // Saving here covers both the start-up call and each switch.
        PlayerPrefs.SetInt("selected_camera", currentCameraIndex);
    }


    public Camera getCurrentCamera() {
        return cameras[currentCameraIndex];
    }

    private void touchHold(Vector3 position, int touchID) {
        Ray ray = getCurrentCamera().ScreenPointToRay(position);
        RaycastHit hit = new RaycastHit();
        if(Physics.Raycast(ray, out hit)) {
            try {
                // Touches are raycast on every frame they last, but only the Began phase reports a
                // click, so holding a finger down fires once.
                bool isTouchBegin = Input.touchCount>0 && Input.GetTouch(touchID).phase == TouchPhase.Began;

                if(hit.collider.gameObject.tag != "LandBoardItem") {
                    return;
                }

                // The land id comes from the hit object's name, so "12" gives 12. A non-numeric
                // name throws, and the empty catch drops that touch.
                int landId = int.Parse(hit.collider.gameObject.name);

                
                if(isTouchBegin) {
                    GameMenuController.instance.clickOnLandEvent(landId);
                }
            } catch(System.Exception) {
            }
        }
    }
}
