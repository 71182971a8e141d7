/*
 * Moves a piece around a square board one square at a time, animating each step as a small hop;
 * which side the piece is on decides the axis and direction it travels along.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class BGPlayer : MonoBehaviour {
	public int curPos;

	/// <summary>
	/// Board of 40 squares on four sides of 10; reaching 41 wraps to square 1.
	/// </summary>
	public IEnumerator Move(int repeat) {
		for (int i = 0; i < repeat; i++) {
			curPos++;
			// Square 40 is the last one, so stepping past it wraps to 1 and a roll can carry the
			// piece past a full lap.
			if (curPos == 41) curPos = 1;
			if (curPos < 11) {
				// Each step is 25 moves of 0.04 units, so one square is 1 unit long.
				for (int x = 0; x < 25; x++) {
					animateJump(x);
					transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z+0.04f);
					yield return new WaitForSeconds(0.001f);
				}
			}
			if (curPos > 10 && curPos < 21) {
				for (int x = 0; x < 25; x++) {

					animateJump(x);
					transform.position = new Vector3(transform.position.x+0.04f,transform.position.y,transform.position.z);
					yield return new WaitForSeconds(0.001f);
				}
			}
			if (curPos > 20 && curPos < 31) {
				for (int x = 0; x < 25; x++) {
					animateJump(x);
					transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z-0.04f);
					yield return new WaitForSeconds(0.001f);
				}
			}
			if (curPos > 30 && curPos < 41) {
				for (int x = 0; x < 25; x++) {
					animateJump(x);
					transform.position = new Vector3(transform.position.x-0.04f,transform.position.y,transform.position.z);
					yield return new WaitForSeconds(0.001f);
				}

			}
			// A short pause between squares makes each square read as a separate hop.
			yield return new WaitForSeconds(0.2f);
		}
	}

	public void animateJump(int x) {
		// The piece rises for x 0 to 11 and falls for x 13 to 24, 12 steps each way, so it ends at
		// its starting height; x 12 is a pause at the top.
		if (x < 12) {
			transform.position = new Vector3(transform.position.x,transform.position.y+0.04f,transform.position.z);
		} else if (x > 12 && x < 25) {
			transform.position = new Vector3(transform.position.x,transform.position.y-0.04f,transform.position.z);
		}
	}

}
