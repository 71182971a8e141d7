/*
 * Each frame clears the one-frame flags and last frame's touched names, then raycasts every active
 * touch through the UI camera and publishes the results in static fields for other scripts to
 * read. When a touch first begins, named colliders toggle pause, raise switchCamera or refresh, or
 * set the stick's Y position; any other hit is stored as clickedButton. While a touch is held, any
 * collider other than Left, Right or Stick is stored as clickedHoldedObject.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {

	public static float roll = 0;
	public static float pitch = 0;
	public static float forward = 0;
	public static float reverse = 0;
	
	//manual buttons - they become true or are digging out by other scripts regularly, occures in every recadre
	public static bool gasPedal = false;
	public static bool reversePedal = false;
	public static bool leftButton = false;
	public static bool rightButton = false;
	public static float handBrake = 0;
	public static bool esp = true;
	public static bool abs = true;
	public static bool tc = true;
	public static bool switchCamera = false;
	public static bool pause = false;
	public static bool refresh = false;
	
	private float newRoll = 0;
	private float rollVelocity = 0;
	
	private Camera uiCamera; // взяти камеру оформлення
	private Vector2 clickBegunPosition;
	
	public static string clickedButton = string.Empty; // ім. об'єкта на який клікнули/натиснули
	public static Vector2 clickedButtonPosition = Vector2.zero;
	private Ray clickBegunRay;
	
	public static string clickedHoldedObject = string.Empty; // ім"я об'єкта, що попри натискання потребує реакції (ліва/права педалі, стік)
	public static Vector2 clickedHoldedObjectPosition = Vector2.zero;
	private bool steeringWheelActive = false;
	public static float stickYPosition; // позиція неативу для роботи стіку ( для ліва/права педалі задіяні preTouch)

	void Start ()
	{
		// The touch raycasts use this camera, so the scene needs an object named "UICamera" that
		// has a Camera.
		uiCamera = GameObject.Find("UICamera").GetComponent<Camera>();
		pause = false;
	}
	
	void Update()
	{
		// Resetting before detection lets a flag set by this frame's touch stay true until the
		// next Update, so readers see it for exactly one frame.
		refreshButtonValues();
		detectClickOrTouch();
	}
	
	private void refreshButtonValues()
	{
		if(leftButton)
			leftButton = false;
		if(rightButton)
			rightButton = false;
		if(switchCamera)
			switchCamera = false;
		if(refresh)
			refresh = false;
		// Touched names are cleared every frame, so they stay non-empty only while a touch is on
		// that collider.
		clickedButton = string.Empty;
		clickedHoldedObject = string.Empty;
	}
	
	private void detectClickOrTouch()
	{
		if(Input.touchCount>0) {
			for(int i=0;i<Input.touchCount;i++)
			{
				touchHold(Input.GetTouch(i).position, i);
			}
		}
	}
	
	private void touchHold(Vector3 position, int touchID)
	{
		Ray touchRay = uiCamera.ScreenPointToRay(position);
		RaycastHit hit;
		
		if(Physics.Raycast(touchRay, out hit)) 
		{
			try 
			{
				// This block runs only on the Began phase, so pause flips once per press and not
				// on every frame of a hold.
				if(Input.touchCount>0 && Input.GetTouch(touchID).phase==TouchPhase.Began)
				{
					switch (hit.collider.gameObject.name)
					{
					case "SwitchCamera":
						switchCamera = true;
						break;
					case "Pause":
						pause = !pause;
						break;
					case "RefreshButton":
						refresh = true;
						break;
					case "StickBack":
						stickYPosition = uiCamera.ScreenToWorldPoint(position).y;
						break;
					default :
						clickedButton = hit.collider.gameObject.name;
						clickedButtonPosition = uiCamera.ScreenToWorldPoint(position);
						break;
					}
				}
				// This switch runs on every frame the touch stays on a collider, so stickYPosition
				// follows the finger while it drags the stick.
				switch (hit.collider.gameObject.name)
				{
				case "Left":
					break;
				case "Right":
					break;
				case "Stick":
					stickYPosition = uiCamera.ScreenToWorldPoint(position).y;
					break;
				default :
					clickedHoldedObject = hit.collider.gameObject.name;
					clickedHoldedObjectPosition = uiCamera.ScreenToWorldPoint(position);
					break;
				}
			} 
			catch(System.Exception){}
		}
	}
}
