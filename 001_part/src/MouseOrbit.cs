using UnityEngine;

/*
Usage
Drag this script on to any camera.

API
-var target : Transform //The object you want to rotate around.
-var distance = 10.0 //The initial distance away from your target when the scene begins playing.
-var xSpeed = 250.0 //The speed at which you want the camera to rotate left and right when dragging your mouse.
-var ySpeed = 120.0 //The speed at which you want the camera to rotate up and down when dragging your mouse.
-var yMinLimit = -20 //The lowest angle that you want to your camera to rotate down relative to the Y axis.
-var yMaxLimit = 80 //The highest angle that you want to your camera to rotate up relative to the Y axis.
-x -> Stores the x axis component of where the camera is currently looking.
-y -> Stores the y axis component of where the camera is currently looking.
-Start() -> Collects the initial values from the camera transform, and stores them in the x and y components.
-LateUpdate() -> This function is called once per frame, after all other Update() functions have been called. 
-Once we know what the target, position, and rotaion are, we can then move our camera accordingly.
*/

[System.Serializable]
[AddComponentMenu("Camera-Control/Mouse Orbit")]
public class MouseOrbit : MonoBehaviour {
	
	public Transform target;
	public float distance = 10.0f;	
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;	
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;	
	public Vector3 defaultPos;
	public Vector3 defaultRot;	
	
	/// <summary>
	/// Orbit yaw and pitch in degrees, kept between frames so mouse deltas add up.
	/// </summary>
	private float x = 0.0f;
	private float y = 0.0f;	
 
    // Use this for initialization
    void Start () {
        // Starts from the camera's current facing so the first orbit frame does not jump.
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
	
		// Make the rigid body not change rotation
   		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
    }	
	
	public void Reset() {
		 // Clearing the target stops LateUpdate, so the fixed default pose stays in place.
		 target = null;
		 transform.position = defaultPos;
		transform.localEulerAngles = defaultRot;
	}
 
    void LateUpdate () {
        if (target) {
            // The 0.02 factor scales speed per frame, not by deltaTime, so orbit speed depends on
            // frame rate.
            x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
            y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
 
            // Only the pitch is clamped; the yaw may grow without bound.
            y = ClampAngle(y, yMinLimit, yMaxLimit);
 
            Quaternion rotation = Quaternion.Euler(y, x, 0);
            // Places the camera distance units behind the target along the rotated view axis, so
            // it always faces the target.
            Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
 
            transform.rotation = rotation;
            transform.position = position;
        }
    }
 
    public static float ClampAngle(float angle, float min, float max) {
        // Wraps by one turn only, then clamps, e.g. 370 becomes 10 before the clamp.
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp (angle, min, max);
    }
}
