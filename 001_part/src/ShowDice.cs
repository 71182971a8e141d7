/*
 * One row of the selection menu for a single dice type: arrow buttons keep its count within 0 to
 * 10 and the overall total at 10 or less, and color buttons swap the preview material and record
 * the color.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ShowDice : MonoBehaviour {
	public int diceType;
	public Renderer showDice;
	public Material[] materials;
	int counter;
	public Text dicecounter;
	public SCController sCController;

	public void ColorSelect(int color) {
		showDice.material = materials [color];
		sCController.ColorCode (diceType, color);

	}	

	public void Arrow(string change) {
		if (change == "Up") {
			if (counter < 10 && sCController.diceX < 10) {
				counter++;
				sCController.AddDice (diceType);
			}
		} else if (change == "Down") {
			if (counter > 0) {
				counter--;
				sCController.SubtractDice (diceType);
			}
		}
		dicecounter.text = ": " + counter;
	}
}
