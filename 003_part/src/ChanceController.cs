/*
 * Holds the chance and chest decks set in the inspector, draws a random card from either, and
 * applies its effect to the current player. useCard applies only the first of jail-free card,
 * go-to-jail and move that is set. Otherwise both the payment involving other players and the
 * card's own cash change can apply.
 */
using UnityEngine;

public class ChanceController : MonoBehaviour {
    public Card[] chances;
    public Card[] chests;
    private static ChanceController _instance;

    /// <summary>
    /// Set by a move card with payDouble; PawnController.doNextRoll clears it before each roll.
    /// </summary>
    public bool doubleRent;

    [System.Serializable]
    public struct Card {
        [TextAreaAttribute(1, 5)]
        public string text;
        [TextAreaAttribute(1, 5)]
        public string text2;
        public int ownMoney;
        public int othersMoney;
        public bool outOfJailCard;
        public bool goToJailCard;
        public bool moveCard;
        public int moveSteps;
        public int moveToLand;
        public bool payDouble;
        public bool isPositive;
        public bool isNegative;
    }

    public static ChanceController instance {
        get { return _instance; }
    }

    void Awake() {
        // The static draw and use methods read this singleton, so this component must have woken
        // first.
        _instance = GetComponent<ChanceController>();
    }

    void Start() {
    }

    public static Card takeRandomChestCard() {
        int rand = Random.Range(0, instance.chests.Length);
        return instance.chests[rand];
    }
    public static Card takeRandomChanceCard() {
        int rand = Random.Range(0, instance.chances.Length);
        return instance.chances[rand];
    }

    public static void useCard(Card cardObject) {
        if (cardObject.outOfJailCard) {
            PawnController.getCurrentPlayer().getModel().addJailCard();
            return;
        }
        if (cardObject.goToJailCard) {
            PawnController.getCurrentPlayer().getModel().setInJail(true);
            PawnController.getCurrentPlayer().StartCoroutine("goToJail");
            return;
        }
        if (cardObject.moveCard) {
            if (cardObject.payDouble) {
                instance.doubleRent = true;
            }
            if (cardObject.moveSteps > 0) {
                int moveTo = LandsController.getCurrentLand().id + cardObject.moveSteps;
                // Relative moves wrap past the last square: from 38, three steps gives 41 % 40 =
                // 1.
                if (moveTo > 39) {
                    moveTo = moveTo % 40;
                }
                PawnController.getCurrentPlayer().StartCoroutine("goTo", moveTo);
            } else {
                PawnController.getCurrentPlayer().StartCoroutine("goTo", cardObject.moveToLand);
            }
            return;
        }
        // Each non-bankrupt other player gets othersMoney and the current player pays it once per
        // receiver, e.g. 50 with three receivers costs 150; a negative amount reverses the flow.
        if (cardObject.othersMoney != 0) {
            int receiverCount = 0;
            for (int i = 0; i < GameManager.instance.numberOfPlayers; i++) {
                if (!PawnController.instance.pawns[i].getModel().isBankrupt) {
                    if (PawnController.instance.pawns[i].getModel().getId() != PawnController.getCurrentPlayer().getModel().getId()) {
                        PawnController.instance.pawns[i].getModel().addCash(cardObject.othersMoney);
                        receiverCount++;
                    }
                }
            }
            PawnController.getCurrentPlayer().getModel().addCash(-cardObject.othersMoney * receiverCount);
        }
        if (cardObject.ownMoney != 0) {
            PawnController.getCurrentPlayer().getModel().addCash(cardObject.ownMoney);
        }
    }
}
