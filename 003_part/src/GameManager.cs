/*
 * Lazily created singleton holding game settings: player count, rent in jail, the passing-start
 * bonus and hardness. shuffle randomly reorders the players' pawns, colors, materials and owner
 * marks together, and updates PawnController.humanId so it still points at the human's pawn.
 */
using UnityEngine;

public class GameManager {
    private static GameManager _instance;
    public int numberOfPlayers = 2;
    public bool rentInJail = true;
    public const int bonusOnPassingStart = 2000;

    public int hardness;

    public static GameManager instance {
        get {
            if (_instance == null) {
                _instance = new GameManager();
                // Runs only on first access, when the instance is created.
                Application.targetFrameRate = 30;
            }
            return _instance;
        }
    }

    public void shuffle() {
        // Swaps slot i with a random slot from i upward, moving all four arrays alike. Slot 0 is
        // treated as the human's before shuffling, and humanId then follows the swaps. E.g. with
        // three players, i=0 with rand=2 puts the human at 2, then i=1 with rand=2 moves it to 1.
        for (int i = 0; i < instance.numberOfPlayers; i++) {
            PawnScript tmpPawn = PawnController.instance.pawns[i];
            Color tmpColor = PawnController.instance.colors[i];
            Material tmpMaterial = PawnController.instance.materials[i];
            GameObject tmpMark = LandsController.instance.ownerMarks[i];
            int rand = Random.Range(i, instance.numberOfPlayers);

            if (i == 0) {
                PawnController.humanId = rand;
            } else {
                if (i == PawnController.humanId) {
                    PawnController.humanId = rand;
                }
                else if (rand == PawnController.humanId) {
                    PawnController.humanId = i;
                }
            }
            PawnController.instance.pawns[i] = PawnController.instance.pawns[rand];
            PawnController.instance.pawns[rand] = tmpPawn;

            PawnController.instance.colors[i] = PawnController.instance.colors[rand];
            PawnController.instance.colors[rand] = tmpColor;

            PawnController.instance.materials[i] = PawnController.instance.materials[rand];
            PawnController.instance.materials[rand] = tmpMaterial;


            LandsController.instance.ownerMarks[i] = LandsController.instance.ownerMarks[rand];
            LandsController.instance.ownerMarks[rand] = tmpMark;
        }
    }
}
