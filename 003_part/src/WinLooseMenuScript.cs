/*
 * End-of-game results screen. The static setup stores the win or loss before the menu is enabled,
 * and OnEnable plays the matching sound and title. It then ranks the players, resets the four
 * display slots and starts a coroutine that reveals them from last place to first. Slot i shows
 * player ordering[i] in that player's colour and material, labelled with net worth or "Bankrupt".
 * The New Game button reloads the "game" scene.
 */
using UnityEngine;
using System.Collections;

public class WinLooseMenuScript : MonoBehaviour {

    public TextMesh title;
    public TextMesh[] numbers;
    public MeshRenderer[] pawns;
    public TextMesh[] netWorths;

    int[] ordering;

    Material defaultMaterial;
    Color defaultColor;
    Color defaultTextColor;

    /// <summary>
    /// Static so that setup can be called without an instance.
    /// </summary>
    static bool isWin;

    // Use this for initialization
    void Awake() {
        // Slot 0's material and colours are kept as defaults, so prepareItems can reset every slot
        // each time the menu reopens.
        defaultMaterial = pawns[0].material;
        defaultColor = numbers[0].color;
        defaultTextColor = netWorths[0].color;
    }

    public static void setup(bool isWinParam) {
        isWin = isWinParam;
    }

    void OnEnable() {
        if(isWin) {
            SoundEffects.playSound(SoundEffects.instance.win);
            title.text = "YOU WON";
        } else {
            SoundEffects.playSound(SoundEffects.instance.loose);
            title.text = "GAME OVER";
        }
        prepareOrdering();
        prepareItems();

        StartCoroutine("showItems");
    }

    // Update is called once per frame
    void Update() {
        switch(InputManager.clickedButton) {
            case "WinLooseMenu_NewGameButton":
                InputManager.clickedButton = null;
                SoundEffects.playSound(SoundEffects.instance.buttonClick);
                Application.LoadLevel("game");
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Starts from player ids 0 up to the count. Any count other than 3 or 4 gets two ids.
    /// </summary>
    void prepareOrdering() {
        if(GameManager.instance.numberOfPlayers == 4) {
            ordering = new int[]{ 0, 1, 2, 3};
        } else if(GameManager.instance.numberOfPlayers == 3) {
            ordering = new int[]{ 0, 1, 2};
        } else {
            ordering = new int[]{ 0, 1};
        }
        
        // Visits every (i, j) pair and swaps when the player at i ranks above the one at j, which
        // sorts from best to worst. Solvent players rank above bankrupt ones. Solvent players rank
        // by higher net worth, bankrupt ones by larger bankruptedAt. With net worths 100 and 300
        // for players 0 and 1, the pass i=1, j=0 swaps and gives {1, 0}.
        for(int i = 0; i<GameManager.instance.numberOfPlayers; i++) {
            for(int j = 0; j<GameManager.instance.numberOfPlayers; j++) {
                bool condition = false;

                if(PawnController.getPlayer(ordering[i]).getModel().isBankrupt &&
                    PawnController.getPlayer(ordering[j]).getModel().isBankrupt) {
                    if(PawnController.getPlayer(ordering[i]).getModel().bankruptedAt>
                        PawnController.getPlayer(ordering[j]).getModel().bankruptedAt) {
                        condition = true;
                    } else {
                        condition = false;
                    }

                } else if(!PawnController.getPlayer(ordering[i]).getModel().isBankrupt &&
                    !PawnController.getPlayer(ordering[j]).getModel().isBankrupt) {
                    if(PawnController.getPlayer(ordering[i]).getModel().getNetWorth()>
                        PawnController.getPlayer(ordering[j]).getModel().getNetWorth()) {
                        condition = true;
                    } else {
                        condition = false;
                    }

                } else if(!PawnController.getPlayer(ordering[i]).getModel().isBankrupt &&
                    PawnController.getPlayer(ordering[j]).getModel().isBankrupt) {
                    condition = true;

                } else if(PawnController.getPlayer(ordering[i]).getModel().isBankrupt &&
                    !PawnController.getPlayer(ordering[j]).getModel().isBankrupt) {
                    condition = false;

                }

                if(condition) {
                    int temp = ordering[i];
                    ordering[i] = ordering[j];
                    ordering[j] = temp;
                }
            }
        }

        for(int i = 0; i<ordering.Length; i++) {
            Debug.Log(ordering[i]);
        }
    }

    void prepareItems() {
        // Always resets four slots, so numbers, pawns and netWorths need at least four entries.
        // Slots past the player count are hidden.
        for(int i = 0; i<4; i++) {
            numbers[i].color = defaultColor;
            // Each number stays hidden until showItems reveals its slot.
            numbers[i].GetComponent<MeshRenderer>().enabled = false;
            pawns[i].material = defaultMaterial;
            netWorths[i].text = string.Empty;

            if(i>=GameManager.instance.numberOfPlayers) {
                numbers[i].gameObject.SetActive(false);
                pawns[i].gameObject.SetActive(false);
                netWorths[i].gameObject.SetActive(false);
            } else {
                numbers[i].gameObject.SetActive(true);
                pawns[i].gameObject.SetActive(true);
                netWorths[i].gameObject.SetActive(true);
            }

        }
    }

    IEnumerator showItems() {
        // Goes from the last slot to slot 0, waiting 0.35 s before and after each one. Each slot
        // takes 0.7 s, four players take 2.8 s, and the reveal ends on the top-ranked player.
        for(int i = GameManager.instance.numberOfPlayers-1; i>=0; i--) {
            int playerId = ordering[i];
            yield return new WaitForSeconds(0.35f);
            numbers[i].color = PawnController.instance.colors[playerId];
            numbers[i].GetComponent<MeshRenderer>().enabled = true;
            pawns[i].material = PawnController.instance.materials[playerId];
            if(PawnController.getPlayer(playerId).getModel().isBankrupt) {
                netWorths[i].text = "Bankrupt";
                netWorths[i].color = Color.red;
            } else {
                netWorths[i].text = "Net Worth: "+
                    StringFormatter.formatMoney(PawnController.getPlayer(playerId).getModel().getNetWorth());
                netWorths[i].color = defaultTextColor;
            }
            SoundEffects.playSound(SoundEffects.instance.showPawnInOrder);
            yield return new WaitForSeconds(0.35f);
        }
    }
}
