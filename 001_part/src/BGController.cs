/*
 * Runs a board game turn: Roll clears the DiceController, loads it with the configured dice type,
 * color and count, and rolls them; RollComplete then moves the BGPlayer by the result and waits
 * until that move ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class BGController : MonoBehaviour {

	public BGPlayer player;
	public int diceType;
	public int diceColor;
	public int howManyDice;
	public DiceController diceController;


	public void ChangeScene(int scene) {
		Application.LoadLevel (scene);
	}

	public IEnumerator RollComplete(int result) {
		yield return StartCoroutine(player.Move (result));
	}

	public void Roll() {
		diceController.Reset ();
		diceController.AddDice (diceType, diceColor, howManyDice);
		diceController.Roll ();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
