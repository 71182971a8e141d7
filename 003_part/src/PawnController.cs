/*
 * Runs the turn loop: it rolls for the current player and reacts to the dice in RollComplete.
 * After a turn it decides whether the same player rolls again, the human must press End Turn, or
 * play passes to the next non-bankrupt player. The current index and the doubles count are shared
 * across these steps, and the last roll and double flag go through Registry to finishTurn. The
 * human acts through buttons read in Update, while doNextRoll rolls for AI players automatically.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PawnController : MonoBehaviour {
    public PawnScript[] pawns;
    public Color[] colors;
    public Material[] materials;
    public InfoPanelScript[] infoPanels;
    /// <summary>
    /// Index into pawns of the player whose turn it is.
    /// </summary>
    private int currentPlayerId = 0;
    private static PawnController _instance;
    /// <summary>
    /// Doubles rolled this turn; setNextPlayer resets it, and a third one sends the player to jail.
    /// </summary>
    private int doublesCount = 0;

    /// <summary>
    /// Position of the human's pawn in pawns; GameManager.shuffle updates it.
    /// </summary>
    public static int humanId = 0;

    public DiceController diceController;

    public static PawnController instance {
        get { return _instance; }
    }

    void Awake() {
        _instance = GetComponent<PawnController>();
    }

    public void prepareGame() {
        for (int i = 0; i < GameManager.instance.numberOfPlayers; i++) {
            if (i == humanId) {
                pawns[i].activate();
            } else {
                pawns[i].activate();
            }
        }
        // Info panels are handed out starting from the human, so panel 0 shows the human: with
        // four players and humanId 2, panels 0 to 3 show players 2, 3, 0 and 1.
        int playerId = humanId;
        for (int i = 0; i < GameManager.instance.numberOfPlayers; i++) {
            infoPanels[i].activate(playerId);
            pawns[playerId].infoPanel = infoPanels[i];
            pawns[playerId].getModel().refreshInfoPanelTexts();
            playerId++;
            if (playerId >= GameManager.instance.numberOfPlayers) {
                playerId = 0;
            }
        }
    }

    public void startGame() {
        Debug.Log("hard:" + GameManager.instance.hardness);
        Debug.Log("players:" + GameManager.instance.numberOfPlayers);
        Debug.Log("rent in jain:" + GameManager.instance.rentInJail);
        getCurrentPlayer().infoPanel.setTurnStarted();
        doNextRoll();
    }

    void Update() {
        // Acts on the button InputManager reports this frame; any other value does nothing.
        switch (InputManager.clickedButton) {
            case "RollButton":
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                Roll();
                GameMenuController.instance.rollButton.SetActive(false);
                GameMenuController.instance.hidePlayerActionButtons();
                break;
            case "EndTurnButton":
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                GameMenuController.instance.endTurnButton.SetActive(false);
                GameMenuController.instance.hidePlayerActionButtons();
                setNextPlayer();
                doNextRoll();
                break;
            case "BankruptButton":
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                getPlayer(humanId).getModel().declareBankrupt();
                break;
        }
    }

    public IEnumerator RollComplete(Vector2 result) {
        // Result x is the dice total, and y is above zero for a double.
        int total = (int)result.x;
        bool isDouble = result.y > 0;

        Registry.setInt("lastRoll", total);
        Registry.setInt("isDouble", (int)result.y);

        // A double frees a jailed player; otherwise it counts toward three in a row, which jails
        // the player without moving. A non-double while in jail ends the turn without moving.
        if (Registry.getInt("isDouble") > 0) {
            doublesCount++;
            if (getCurrentPlayer().getModel().isInJail()) {
                getCurrentPlayer().getModel().setInJail(false);
            } else if (doublesCount >= 3) {
                pawns[currentPlayerId].getModel().setInJail(true);
                pawns[currentPlayerId].StartCoroutine("goToJail");
                yield break;
            }
        } else {
            if (getCurrentPlayer().getModel().isInJail()) {
                turnCompleted();
                yield break;
            }
        }
        // A bankrupt current player is skipped without moving.
        if (getCurrentPlayer().getModel().isBankrupt) {
            setNextPlayer();
            doNextRoll();
            yield break;
        }
        pawns[currentPlayerId].setRepeatCount(total);
        yield return pawns[currentPlayerId].StartCoroutine("move");
    }

    public void turnCompleted() {
        // The model's end-of-turn actions return the delay in seconds before finishTurn runs.
        float timeout = getCurrentPlayer().getModel().doTurnFinishActions();
        Invoke("finishTurn", timeout);
    }

    public void finishTurn() {
        // Without a double, or after a third one, the turn ends: the human gets End Turn, or
        // Bankrupt while cash is negative, and AI turns pass straight on. After any other double
        // the same player rolls again, unless now in jail.
        if (Registry.getInt("isDouble") <= 0 || doublesCount >= 3) {
            if (currentPlayerId == humanId) {
                if (getCurrentPlayer().getModel().getCash() < 0) {
                    GameMenuController.instance.bankruptButton.SetActive(true);
                    GameMenuController.instance.endTurnButton.SetActive(false);
                    // Polled every half second, so the buttons switch back once the human raises
                    // cash to zero or more.
                    InvokeRepeating("removeBankruptButton", 0.5f, 0.5f);
                } else {
                    GameMenuController.instance.bankruptButton.SetActive(false);
                    GameMenuController.instance.endTurnButton.SetActive(true);
                }
                GameMenuController.instance.showPlayerActionButtons();
            } else {
                setNextPlayer();
                doNextRoll();
            }
        } else {
            if (getCurrentPlayer().getModel().isInJail()) {
                setNextPlayer();
                doNextRoll();
            } else {
                doNextRoll();
            }
        }
    }

    void removeBankruptButton() {
        if (getCurrentPlayer().getModel().getCash() < 0) {
            GameMenuController.instance.bankruptButton.SetActive(true);
            GameMenuController.instance.endTurnButton.SetActive(false);
        } else {
            CancelInvoke("removeBankruptButton");
            GameMenuController.instance.bankruptButton.SetActive(false);
            GameMenuController.instance.endTurnButton.SetActive(true);
        }

    }

    /// <summary>
    /// Advances in a circle and recurses past bankrupt players; the doubles count resets for
    /// whoever is next.
    /// </summary>
    public void setNextPlayer() {
        if (!getCurrentPlayer().getModel().isBankrupt) {
            getCurrentPlayer().infoPanel.setTurnEnded();
        }
        currentPlayerId++;
        if (currentPlayerId >= GameManager.instance.numberOfPlayers) {
            currentPlayerId = 0;
        }
        if (getCurrentPlayer().getModel().isBankrupt) {
            setNextPlayer();
            return;
        }
        getCurrentPlayer().infoPanel.setTurnStarted();
        doublesCount = 0;
    }

    public void doNextRoll() {
        // Double rent from a card lasts only until the next roll.
        ChanceController.instance.doubleRent = false;
        // A jail turn is added for every player at each roll, before the jail check.
        getCurrentPlayer().getModel().addJailTurn();
        if (getCurrentPlayer().getModel().isInJail()) {
            getCurrentPlayer().getModel().doJailAction();
        } else {
            if (currentPlayerId == humanId) {
                GameMenuController.instance.rollButton.SetActive(true);
                GameMenuController.instance.showPlayerActionButtons();
            } else {
                GameMenuController.instance.hidePlayerActionButtons();
                Roll();
            }
        }
    }

    public void Roll() {
        diceController.Reset();
        diceController.AddDice(1, 1, 2);
        diceController.Roll();
    }

    public static PawnScript getCurrentPlayer() {
        return instance.pawns[instance.currentPlayerId];
    }

    public static PawnScript getPlayer(int id) {
        return instance.pawns[id];
    }

    public static int getCurrentPlayerIndex() {
        return instance.currentPlayerId;
    }

    /// <summary>
    /// The human wins once every other player is bankrupt; a bankrupt human is not counted, so with
    /// three players both AIs must be bankrupt.
    /// </summary>
    public static bool isHumanWin() {
        int bankruptCount = 0;
        for (int i = 0; i < GameManager.instance.numberOfPlayers; i++) {
            if (instance.pawns[i].getModel().isBankrupt) {
                if (instance.pawns[i].getModel().getId() != humanId)
                    bankruptCount++;
            }
        }
        if (bankruptCount == GameManager.instance.numberOfPlayers - 1)
            return true;
        return false;
    }
}
