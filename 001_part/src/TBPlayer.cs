/*
 * Holds one fighter's dice setup, hit points and UI labels; Attack and Defend load its
 * DiceController with the matching dice type and count in its color and roll them, while Roll,
 * Reset and TakeDamage only update the labels and hit points.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TBPlayer : MonoBehaviour {
	public int playerNr;
	public int colorCode;
	public int hitPoints;
	public int attackDiceType;
	public int howManyAttackDice;
	public int defenceDiceType;
	public int howManyDefenceDice;
	public Text uiRoll;
	public Text uiHitPoints;
	public DiceController diceController;

	public void Roll(int roll) {
		uiRoll.text = roll.ToString ();
	}

	public void Reset() {
		uiRoll.text = string.Empty;
	}

	public void TakeDamage(int damage) {
		hitPoints -= damage;
		uiHitPoints.text = hitPoints.ToString ();
	}

	public void Attack() {
		diceController.AddDice (attackDiceType, colorCode, howManyAttackDice);
		diceController.Roll ();
	}

	public void Defend() {
		diceController.AddDice (defenceDiceType, colorCode, howManyDefenceDice);
		diceController.Roll ();
	}
}
