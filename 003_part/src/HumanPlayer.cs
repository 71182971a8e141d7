/*
 * Human player whose landing, jail and bankruptcy handling opens menus so the person can choose,
 * completing the turn directly only where no choice is needed.
 */
using UnityEngine;

public class HumanPlayer : AbstractPlayer
{
	public HumanPlayer ()
	{
	}

	/// <summary>
	/// An unowned property opens the buy menu, and an owned one completes the turn, after rent if
	/// another player holds it. Tax, parking and card squares open the info menu, while Start, Jail
	/// and other types complete at once.
	/// </summary>
	public override void doLandAction (int landId)
	{
		LandScript land = LandsController.instance.landObjects [landId];

		if (land.type == LandScript.LandType.Land || land.type == LandScript.LandType.Transport || land.type == LandScript.LandType.Company) {
			if (land.ownerId == -1) {
				GameMenuController.instance.popups.buyMenu.SetActive (true); // human can choose
			} else if (land.ownerId == id) {
				PawnController.instance.turnCompleted (); // human self-owned
			} else {
				payRent (land); // human pay rent
				PawnController.instance.turnCompleted ();
			}
		} else if (land.type == LandScript.LandType.Tax) {
			GameMenuController.instance.popups.infoMenu.SetActive (true);
		} else if (land.type == LandScript.LandType.Parking) {
			GameMenuController.instance.popups.infoMenu.SetActive (true);
		} else if (land.type == LandScript.LandType.Chest || land.type == LandScript.LandType.Chance) {
			GameMenuController.instance.popups.infoMenu.SetActive (true);
		} else if (land.type == LandScript.LandType.GoToJail) {
			// The jail move completes the turn when the pawn reaches the jail.
			PawnController.getPlayer (id).StartCoroutine ("goToJail");
			setInJail (true);
		} else {
			PawnController.instance.turnCompleted();
		}
	}

	public override void doJailAction()
	{
		GameMenuController.instance.popups.jailMenu.SetActive (true);
	}

	/// <summary>
	/// Unlike the base version, this leaves owned lands as they are and shows the win/lose menu set
	/// up with false, after hiding the bankrupt and action buttons.
	/// </summary>
	public override void declareBankrupt ()
	{
		isBankrupt = true;
		bankruptedAt = Time.fixedTime;
		Debug.Log ("bankrupt: " + id);

		GameMenuController.instance.bankruptButton.SetActive (false);
		GameMenuController.instance.hidePlayerActionButtons ();
		WinLooseMenuScript.setup (false);
		GameMenuController.instance.popups.winLooseMenu.SetActive (true);
	}
}
