/*
 * Trade popup between the human player and one opponent, editing a static TradeOffer. One of the
 * static setup methods must run before the menu is enabled. setup takes an existing offer, and
 * setupClean starts an empty one initiated by the human; both keep initialOffer for comparison at
 * submit. OnEnable pauses the timer and rebuilds both card panels: the left holds lands the human
 * owns and the right holds the opponent's, each with check, mortgaged and housed marks. Update
 * toggles cards into the offer, edits cash through MoneyInputScript, and either applies the offer
 * or asks the opponent's reviewOffer; each closing path releases the timer.
 */
using UnityEngine;

public class TradeMenuScript : MonoBehaviour {

    public TextMesh title;
    public TextMesh[] opponentNames;
    public TextMesh giveCash;
    public TextMesh getCash;
    public TextMesh giveValue;
    public TextMesh getValue;
    public Transform leftPanel;
    public Transform rightPanel;
    public GameObject cardCheckRightPrefab;
    public GameObject cardCheckLeftPrefab;
    public GameObject mortgagedPrefab;
    public GameObject housedPrefab;
    public MoneyInputScript moneyInput;
    public GameObject negativeResultPopup;
    public GameObject cancelButton;
    public GameObject declineButton;

    AbstractPlayer opponent;
    /// <summary>
    /// Static so that the static setup methods can fill it before any instance is enabled.
    /// </summary>
    static int opponentId;

    /// <summary>
    /// Records which cash amount the keypad is editing: "ChangeGiveButton" for the human's cash,
    /// "ChangeGetButton" for the opponent's.
    /// </summary>
    string changeMode;

    /// <summary>
    /// Built at setup from the offer as it stood then. Submit compares its key with the edited
    /// offer's, and Decline hands it to TradeWatcher.
    /// </summary>
    static TradeOffer initialOffer;
    static TradeOffer offer;
    /// <summary>
    /// Decides the title, whether Cancel or Decline is shown, and whether an unchanged offer can
    /// skip review.
    /// </summary>
    static int initiatorId;

    // Use this for initialization
    void Start () {
    }

    void OnEnable() {

        // Paired with TimerUtil.release on every path that closes the menu: an applied offer,
        // Cancel and Decline.
        TimerUtil.pause();
        if(initiatorId == PawnController.humanId) {
            title.text = "TRADE WITH "+PawnController.getPlayer(opponentId).getModel().playerName;
            cancelButton.SetActive(true);
            declineButton.SetActive(false);
        } else {
            SoundEffects.playSound(SoundEffects.instance.tradeOffer);
            title.text = "TRADE OFFER FROM "+PawnController.getPlayer(opponentId).getModel().playerName;
            cancelButton.SetActive(false);
            declineButton.SetActive(true);
        }
        // The give side shows the human's cash in the offer, and the get side shows the
        // opponent's.
        giveCash.text = StringFormatter.formatMoney(offer.getCash(PawnController.humanId));
        getCash.text = StringFormatter.formatMoney(offer.getCash(opponentId));

        giveValue.text = "Total Value: "+StringFormatter.formatMoney(offer.getTotalValue(PawnController.humanId));
        getValue.text = "Total Value: "+StringFormatter.formatMoney(offer.getTotalValue(opponentId));

        opponent = PawnController.getPlayer(opponentId).getModel();
        for(int i = 0; i<opponentNames.Length; i++) {
            opponentNames[i].text = opponent.playerName;
            opponentNames[i].color = PawnController.instance.colors[opponentId];
        }
        moneyInput.gameObject.SetActive(false);
        negativeResultPopup.SetActive(false);

        Transform[] cards;

        // Inactive children are included, so cards hidden on a previous opening are checked again.
        // The panel itself is also returned and is skipped by the last branch.
        cards = leftPanel.GetComponentsInChildren<Transform>(true);
        foreach(Transform card in cards) {
            GameObject cardObj = card.gameObject;
            string name = cardObj.name;
            // A child named "TradeMenu_L_15" is the card for land 15. Every other child, including
            // check, Mortgaged and Housed marks left from a previous opening, is destroyed, so the
            // marks are rebuilt from the current offer and land state.
            if(name.Length>12 && name.Substring(0, 12) == "TradeMenu_L_") {
                int landId;
                if(int.TryParse(name.Substring(12), out landId)) {
                    if(LandsController.getLand(landId).ownerId == PawnController.humanId) {
                        cardObj.SetActive(true);
                        if(offer.getCards(PawnController.humanId).ContainsKey(landId)) {
                            addMark(true, cardObj.transform);
                        }
                        if(LandsController.getLand(landId).isMortgaged) {
                            addMortgagedMark(cardObj.transform);
                        }
                        if(LandsController.getLand(landId).houseCount>0) {
                            addHousedMark(cardObj.transform);
                        }
                        
                    } else {
                        cardObj.SetActive(false);
                    }
                } else {
                    Destroy(cardObj);
                }
            } else if(card!=leftPanel.transform) {
                Destroy(cardObj);
            }
        }

        // Same pass for the right panel, using the R_ prefix and the opponent's ownership and
        // cards.
        cards = rightPanel.GetComponentsInChildren<Transform>(true);
        foreach(Transform card in cards) {
            GameObject cardObj = card.gameObject;
            string name = cardObj.name;
            if(name.Length>12 && name.Substring(0, 12) == "TradeMenu_R_") {
                int landId;
                if(int.TryParse(name.Substring(12), out landId)) {
                    if(LandsController.getLand(landId).ownerId == opponentId) {
                        cardObj.SetActive(true);
                        if(offer.getCards(opponentId).ContainsKey(landId)) {
                            addMark(false, cardObj.transform);
                        }
                        if(LandsController.getLand(landId).isMortgaged) {
                            addMortgagedMark(cardObj.transform);
                        }
                        if(LandsController.getLand(landId).houseCount>0) {
                            addHousedMark(cardObj.transform);
                        }
                    } else {
                        cardObj.SetActive(false);
                    }
                } else {
                    Destroy(cardObj);
                }
            } else if(card!=rightPanel.transform) {
                Destroy(cardObj);
            }
        }
    }

    // Update is called once per frame
    void Update () {

        // Card buttons carry the card names, so the prefix picks the side and the rest gives the
        // land id: "TradeMenu_R_7" means land 7 on the opponent's side.
        if(InputManager.clickedButton.Length>12) {
            if(InputManager.clickedButton.Substring(0, 12) == "TradeMenu_L_" ||
                InputManager.clickedButton.Substring(0, 12) == "TradeMenu_R_") {

                SoundEffects.playSound(SoundEffects.instance.buttonClick);
                int landId;
                bool isLeft = true;

                if(InputManager.clickedButton.Substring(0, 12) == "TradeMenu_R_") {
                    isLeft = false;
                }

                if(int.TryParse(InputManager.clickedButton.Substring(12), out landId)) {
                    cardClickEvent(landId, isLeft);
                }
            }
        }

        switch(InputManager.clickedButton) {
            case "TradeMenu_MoneyInputOKButton":
                InputManager.clickedButton = null;
                // Giving more cash than the human holds is refused with a fail sound and the
                // keypad stays open. The amount asked of the opponent is not checked here.
                if(moneyInput.getInputMoney()>PawnController.getPlayer(PawnController.humanId).getModel().getCash() &&
                    changeMode == "ChangeGiveButton") {
                    SoundEffects.playSound(SoundEffects.instance.buttonClickFail);
                } else {
                    SoundEffects.playSound(SoundEffects.instance.buttonClick);
                    moneyInput.gameObject.SetActive(false);
                    if(changeMode == "ChangeGiveButton") {
                        offer.setCash(PawnController.humanId, moneyInput.getInputMoney());
                        giveCash.text = StringFormatter.formatMoney(moneyInput.getInputMoney());
                    } else {
                        offer.setCash(opponentId, moneyInput.getInputMoney());
                        getCash.text = StringFormatter.formatMoney(moneyInput.getInputMoney());
                    }
                }
                // Totals are refreshed whether or not the amount was accepted.
                giveValue.text = "Total Value: "+StringFormatter.formatMoney(offer.getTotalValue(PawnController.humanId));
                getValue.text = "Total Value: "+StringFormatter.formatMoney(offer.getTotalValue(opponentId));
                break;

            case "TradeMenu_ChangeGiveButton":
                InputManager.clickedButton = null;
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                changeMode = "ChangeGiveButton";
                // The keypad opens prefilled with the amount already in the offer.
                moneyInput.setup(offer.getCash(PawnController.humanId));
                moneyInput.gameObject.SetActive(true);
                break;

            case "TradeMenu_ChangeGetButton":
                InputManager.clickedButton = null;
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                changeMode = "ChangeGetButton";
                moneyInput.setup(offer.getCash(opponentId));
                moneyInput.gameObject.SetActive(true);
                break;

            case "TradeMenu_NegativeReultOKButton":
                InputManager.clickedButton = null;
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                negativeResultPopup.SetActive(false);
                break;

            case "TradeMenu_SubmitButton":
                InputManager.clickedButton = null;
                SoundEffects.playSound(SoundEffects.instance.buttonClick);

                // EĞER İSTENİLEN VE SUNULANLAR AYNIYSA:
                if(initialOffer.getBigUniqueKey() == offer.getBigUniqueKey() && initiatorId == opponentId) {
                    offer.apply();
                    GameMenuController.instance.popups.tradeMenu.SetActive(false);
                    TimerUtil.release();

                    Debug.Log("offer applied without review "+initialOffer.getUniqueKey());

                } else {
                    // Otherwise the opponent's model decides. YES applies the offer and closes the
                    // menu, COUNTEROFFER leaves the menu open with nothing changed, and any other
                    // answer shows negativeResultPopup.
                    TradeOffer.Answer answer = PawnController.instance.pawns[opponentId].getModel().reviewOffer(offer);

                    if(answer == TradeOffer.Answer.YES) {
                        offer.apply();
                        GameMenuController.instance.popups.tradeMenu.SetActive(false);
                        TimerUtil.release();
                    } else if(answer == TradeOffer.Answer.COUNTEROFFER) {
                    } else {
                        negativeResultPopup.SetActive(true);
                    }
                }

                break;

            case "TradeMenu_CancelButton":
                InputManager.clickedButton = null;
                SoundEffects.playSound(SoundEffects.instance.buttonClick);
                GameMenuController.instance.popups.tradeMenu.SetActive(false); 
                TimerUtil.release();
                break;

            case "TradeMenu_DeclineButton":
                InputManager.clickedButton = null;
                SoundEffects.playSound(SoundEffects.instance.buttonClick);
                GameMenuController.instance.popups.tradeMenu.SetActive(false);
                // Records the snapshot taken at setup, not any edits made since.
                TradeWatcher.getInstance().addDeclinedOffer(initialOffer);
                TimerUtil.release();
                break;

            default:
                break;
        }
    }

    void cardClickEvent(int id, bool isLeft) {
        // A land whose group has any houses can't be toggled; a fail sound plays and the offer
        // stays unchanged.
        if(LandsController.getHouseCountsByGroup(LandsController.getLand(id).group)>0) {
            SoundEffects.playSound(SoundEffects.instance.buttonClickFail);
            return;
        }
        SoundEffects.playSound(SoundEffects.instance.buttonClick);
        Transform card;
        // Clicking a card already in that side's cards removes it. Otherwise the card is added,
        // with the land id as both key and value.
        bool addMode = true;

        if(isLeft) {
            card = leftPanel.Find("TradeMenu_L_"+id);
            if(offer.getCards(PawnController.humanId).ContainsKey(id)) {
                addMode = false;
            }
        } else {
            card = rightPanel.Find("TradeMenu_R_"+id);
            if(offer.getCards(opponentId).ContainsKey(id)) {
                addMode = false;
            }
        }

        if(addMode) {
            if(isLeft) {
                offer.getCards(PawnController.humanId).Add(id, id);
            } else {
                offer.getCards(opponentId).Add(id, id);
            }
            addMark(isLeft, card);
        } else {
            if(isLeft) {
                offer.getCards(PawnController.humanId).Remove(id);
            } else {
                offer.getCards(opponentId).Remove(id);
            }
            // Unchecking destroys every child except the card itself and the marks named
            // "Mortgaged" and "Housed". That is why addMortgagedMark and addHousedMark give their
            // marks fixed names.
            Transform[] trans = card.GetComponentsInChildren<Transform>();
            foreach(Transform tran in trans) {
                if(card!=tran && tran.gameObject.name != "Mortgaged" && tran.gameObject.name != "Housed") {
                    Destroy(tran.gameObject);
                }
            }
        }
        giveValue.text = "Total Value: "+StringFormatter.formatMoney(offer.getTotalValue(PawnController.humanId));
        getValue.text = "Total Value: "+StringFormatter.formatMoney(offer.getTotalValue(opponentId));
    }

    void addMark(bool isLeft, Transform parent) {
        // The left panel takes cardCheckRightPrefab and the right panel cardCheckLeftPrefab. The
        // offsets are local, so the mark moves with its card.
        GameObject checkMark = Instantiate(isLeft?cardCheckRightPrefab:cardCheckLeftPrefab);
        checkMark.transform.parent = parent;
        checkMark.transform.localPosition = new Vector3(0, -0.23f, -0.1f);
        checkMark.transform.localScale = new Vector3(0.65f, 0.45f, 1);
        checkMark.SetActive(true);
    }

    void addHousedMark(Transform parent) {
        GameObject housedMark = Instantiate(housedPrefab);
        // This name is matched in cardClickEvent, so the mark survives when the card is unchecked.
        housedMark.name = "Housed";
        housedMark.transform.parent = parent;
        housedMark.transform.localPosition = new Vector3(0, -0.24f, -0.1f);
        housedMark.transform.localScale = new Vector3(0.7f, 0.5f, 1);
        housedMark.SetActive(true);
    }

    void addMortgagedMark(Transform parent) {
        GameObject mortgagedMark = Instantiate(mortgagedPrefab);
        mortgagedMark.name = "Mortgaged";
        mortgagedMark.transform.parent = parent;
        mortgagedMark.transform.localPosition = new Vector3(0, 0, -0.1f);
        mortgagedMark.transform.localScale = new Vector3(1, 1, 1);
        mortgagedMark.SetActive(true);
    }

    /// <summary>
    /// The opponent is whichever side of the offer isn't the human. With sides A=2 and B=0 and
    /// humanId 0, opponentId becomes 2.
    /// </summary>
    public static void setup(TradeOffer setupOffer, int initiatorIdParam) {
        initiatorId = initiatorIdParam;
        offer = setupOffer;
        if(offer.getAId() == PawnController.humanId) {
            opponentId = offer.getBId();
        } else {
            opponentId = offer.getAId();
        }
        // Taken before any edit, so Submit can tell an unchanged offer.
        initialOffer = new TradeOffer(offer);
    }

    public static void setupClean(int id) {
        initiatorId = PawnController.humanId;
        opponentId = id;
        offer = new TradeOffer(PawnController.humanId, opponentId);
        initialOffer = new TradeOffer(offer);
    }
}
