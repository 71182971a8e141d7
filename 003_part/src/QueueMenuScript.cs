/*
 * Sets up the players and reveals the turn order before a game starts. OnEnable shuffles through
 * GameManager, prepares the human pawn and robot pawns for the other players, and names them. It
 * then resets the four display slots and starts showItems, which reveals each player in turn
 * before showing the OK button. OK switches to the game UI, prepares the game and starts it half a
 * second later.
 */
using UnityEngine;
using System.Collections;

public class QueueMenuScript : MonoBehaviour {

	public TextMesh[] numbers;
	public TextMesh[] names;
	public MeshRenderer[] pawns;
	public GameObject okButton;
	private Material defaultMaterial;
	private Color defaultColor;
	
	void Awake() {
		// The first slot's material and colour serve as the hidden look that prepareItems restores
		// for every slot.
		defaultMaterial = this.pawns[0].material;
		defaultColor = this.numbers[0].color;
	}
	
	void OnEnable() {
		GameManager.instance.shuffle();
		
		okButton.SetActive(false);
		
		for (int i = 0; i < GameManager.instance.numberOfPlayers; i++) {
			if (i == PawnController.humanId) {
				PawnController.instance.pawns[i].prepare("human" , i);
			} else {
				PawnController.instance.pawns[i].prepare("robot", i);
			}
		}

		int aiPlayerCounter = 0;
		for (int i = 0; i < GameManager.instance.numberOfPlayers; i++) {
			if (i == PawnController.humanId) {
				PawnController.instance.pawns[i].getModel().playerName = "PLAYER";
			} else {
				// Robots are lettered by their order among non-human players. The second robot
				// gets B, and every robot from the third on gets C.
				string aiName = "A";
				if (aiPlayerCounter == 0) {
					aiName = "A";
				} else if (aiPlayerCounter == 1) {
					aiName = "B";
				} else {
					aiName = "C";
				}
				PawnController.instance.pawns[i].getModel().playerName = "ROBOT-" + aiName;
				aiPlayerCounter++;
			}
		}
		
		prepareItems();
		
		StartCoroutine("showItems");
	}
	
	void Update() {
		string btnName = InputManager.clickedButton;
		
		switch(btnName) {
		case "QueueMenu_OKButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			GameMenuController.instance.popups.queueMenu.SetActive(false);
			GameMenuController.instance.popups.gameUI.SetActive(true);
			PawnController.instance.prepareGame();
			Invoke("startGame", 0.5f);
			break;
		}	
	}
	
	private void startGame() {
		PawnController.instance.startGame();
	} 
	
	private void prepareItems() {
		// The loop covers four slots whatever the player count, so slots beyond numberOfPlayers
		// get hidden. The arrays must hold at least four entries.
		for (int i = 0; i < 4; i++) {
			numbers[i].color = defaultColor;
			numbers[i].GetComponent<MeshRenderer>().enabled = false;
			pawns[i].material = defaultMaterial;
			names[i].color = defaultColor;
			names[i].text = string.Empty;
			if (i >= GameManager.instance.numberOfPlayers) {
				names[i].gameObject.SetActive(false);
				numbers[i].gameObject.SetActive(false);
				pawns[i].gameObject.SetActive(false);
			} else {
				names[i].gameObject.SetActive(true);
				numbers[i].gameObject.SetActive(true);
				pawns[i].gameObject.SetActive(true);
			}
		}
	}
	
	private IEnumerator showItems() {
		for (int i = 0; i < GameManager.instance.numberOfPlayers; i++) {
			// Each player takes 0.7 seconds to reveal, 0.35 before and 0.35 after, so with four
			// players the OK button appears after 2.8 seconds.
			yield return new WaitForSeconds(0.35f);
			numbers[i].color = PawnController.instance.colors[i];
			numbers[i].GetComponent<MeshRenderer>().enabled = true;
			pawns[i].material = PawnController.instance.materials[i];
			names[i].color = PawnController.instance.colors[i];
			names[i].text = PawnController.getPlayer(i).getModel().playerName;
			SoundEffects.playSound(SoundEffects.instance.showPawnInOrder);
			yield return new WaitForSeconds(0.35f);
		}
		
		okButton.SetActive(true);
	}
}
