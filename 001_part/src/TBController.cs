using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class TBController : MonoBehaviour {
	public int curPlayer; //1 or 2
	public TBPlayer[] players;
	public GameObject btnRoll;
	public GameObject btnReset;
	public Text actionDes;
	public DiceController[] diceController;
	/// <summary>
	/// Counts the rolls made this turn: 1 after the attack, 2 after the defence.
	/// </summary>
	public int rollCount; //for both player, 0, 1, 2 --> reset to 0 on next turn
	int [] rolls = new int[2]; //the roll results for attack and defend


	//For both players, at start of turn, reset UI
	void Start () {
		NextTurn();
	}
	//Change the scene
	public void ChangeScene(int scene) {
		Application.LoadLevel (scene);
		
	}
	
	public void NextTurn () {
		rollCount = 0;
		players[0].Reset();
		players[1].Reset();

		if (curPlayer == 1) actionDes.text = "Blue Player Attack";
		else actionDes.text = "Red Player Attack";

		btnRoll.SetActive (true);
	}

	//Generate damage in result, Set players UI
	public IEnumerator Action() {
		// A tie counts as a defence, so attack must be higher to do damage.
		if (rolls[0] > rolls[1]) {
			actionDes.text = string.Empty + (rolls[0] - rolls[1]) + " Damage";
			if (curPlayer == 1) {
				// Player 1 is players[0], so damage goes to the other player.
				players[1].TakeDamage(rolls[0] - rolls[1]);
			} else {
				players[0].TakeDamage(rolls[0] - rolls[1]);
			}
		} else {
			actionDes.text = "Defended";
		}
		// Keeps the result on screen before the turn passes.
		yield return new WaitForSeconds(3);
		if (curPlayer == 1) curPlayer = 2;
		else curPlayer = 1;
		NextTurn ();
	}

	//Store the roll result and show it, then continue the turn
	public IEnumerator RollComplete(int result) {
		// Roll has already raised rollCount, so the attack goes in slot 0 and the defence in slot
		// 1.
		rolls [rollCount-1] = result;
		if (rollCount == 1) {
			if (curPlayer == 1) players [0].Roll (result);
			else players [1].Roll (result);
		}
		else {
			if (curPlayer == 1) players [1].Roll (result);
			else players [0].Roll (result);
		}
		yield return new WaitForSeconds(3);
		// Both sets of dice are cleared so the next roll starts with an empty table.
		diceController [0].Reset ();
		diceController [1].Reset ();
		if (rollCount == 2) StartCoroutine(Action());
		else {
			btnRoll.SetActive(true);
			if (curPlayer == 1) actionDes.text = "Red Player Defend";
			else actionDes.text = "Blue Player Defend";
		}
	}

	//Roll for attack and defend
	public void Roll () {

		btnRoll.SetActive(false);
		actionDes.text = string.Empty;
		
		// The attacker rolls first, then the other player defends.
		if (rollCount == 0) {
			if (curPlayer == 1) players[0].Attack();
			else players[1].Attack();
		} else {
			if (curPlayer == 1) players[1].Defend();
			else players[0].Defend();
		}
		rollCount++;
	}
}
