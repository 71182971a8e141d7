/*
 * Spins the object continuously; the speeds are degrees per second about each axis, scaled by
 * frame time.
 */
using UnityEngine;

[System.Serializable]
public class Rotate : MonoBehaviour {
	public float rotSpeedX;
	public float rotSpeedY;
	public float rotSpeedZ;
	
	void Update() {
		transform.Rotate(new Vector3(rotSpeedX, rotSpeedY, rotSpeedZ) * Time.deltaTime);
	}
}
