using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class DiceController : MonoBehaviour {
	public GameObject[] dicePrefabs; //index is the dice type
	public Material[] materials; //index is the colour code
	public GameObject receiver; //gets RollComplete
	public bool reportDoubles; //send a Vector2 (total, 1 on a double) instead of the total
	const float spacing = 3; //between dice in a row
	List<Dice> dice = new List<Dice>();

	/// <summary>
	/// Destroys the dice of the last roll.
	/// </summary>
	public void Reset() {
		foreach (Dice die in dice)
			Destroy (die.gameObject);
		dice.Clear ();
	}

	/// <summary>
	/// Makes count dice of the type in the colour, in a row at the controller.
	/// </summary>
	public void AddDice(int diceType, int color, int count) {
		for (int i = 0; i < count; i++) {
			GameObject die = Instantiate (dicePrefabs [diceType]);
			// Position comes from the list's count, so a second AddDice call continues the same
			// row: the third die sits 6 units to the right of the controller.
			die.transform.position = transform.position + new Vector3 (dice.Count * spacing, 0, 0);
			die.GetComponent<Renderer> ().material = materials [color];
			die.SetActive (true);
			// Reset destroys exactly the dice added to this list.
			dice.Add (die.GetComponent<Dice> ());
		}
	}

	/// <summary>
	/// Each throw first zeroes roll, so a die whose face never registers adds 0 to the total.
	/// </summary>
	public void Roll() {
		foreach (Dice die in dice) {
			die.roll = 0;
			Rigidbody body = die.GetComponent<Rigidbody> ();
			body.velocity = new Vector3 (Random.Range (-1f, 1f), Random.Range (-6f, -2f), Random.Range (-1f, 1f));
			body.AddTorque (new Vector3 (Random.Range (-500f, 500f), Random.Range (-500f, 500f), Random.Range (-500f, 500f)));
		}
		StartCoroutine (WaitForDice ());
	}

	/// <summary>
	/// Waits until every die sleeps, then reports the sum of the faces.
	/// </summary>
	IEnumerator WaitForDice() {
		// A copy, so a Reset during the wait cannot change the list being walked; destroyed dice
		// compare equal to null and are skipped.
		List<Dice> rolled = new List<Dice> (dice);
		// One frame passes so physics runs with the new velocities before sleep is tested.
		yield return null;
		bool rolling = true;
		while (rolling) {
			rolling = false;
			foreach (Dice die in rolled)
				if (die != null && !die.GetComponent<Rigidbody> ().IsSleeping ())
					rolling = true;
			if (rolling)
				yield return null;
		}
		int total = 0;
		foreach (Dice die in rolled)
			if (die != null)
				total += die.roll;
		if (reportDoubles) {
			// A double needs exactly two dice with equal faces: 3 and 3 send (6, 1).
			bool isDouble = rolled.Count == 2 && rolled [0].roll == rolled [1].roll;
			receiver.SendMessage ("RollComplete", new Vector2 (total, isDouble ? 1 : 0));
		} else {
			receiver.SendMessage ("RollComplete", total);
		}
	}
}
