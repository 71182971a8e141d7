using UnityEngine;

[System.Serializable]
public class Dice : MonoBehaviour {
	/// <summary>
	/// The value on top, set by the face's SideDetector when the die lands; 0 while it rolls.
	/// </summary>
	public int roll;
}
