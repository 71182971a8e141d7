/*
 * Records which face touched the table by writing this detector's side number into the die's roll.
 */
using UnityEngine;

[System.Serializable]
public class SideDetector : MonoBehaviour {	
	public int sideNr;
	public Dice dice;
	void OnTriggerEnter(Collider collider) {
		if (collider.tag == "Dice Table")
			dice.roll = sideNr;
	}
}
