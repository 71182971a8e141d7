using UnityEngine;

/// <summary>
/// One player's panel: name, cash, net worth, owned land cards and the turn marker.
/// </summary>
public class InfoPanelScript : MonoBehaviour {
    public TextMesh playerName;
    public MeshRenderer pawn;
    public TextMesh cashValue;
    public TextMesh netWorthValue;
    public MiniInfoScript miniInfo;
    public GameObject bankruptMarker;
    public GameObject turnMarker;
    /// <summary>
    /// Indexed by land id; squares that cannot be owned have none.
    /// </summary>
    public CardIconScript[] landCards;

    public void activate(int playerId) {
        gameObject.SetActive(true);
        playerName.text = PawnController.getPlayer(playerId).getModel().playerName;
        playerName.color = PawnController.instance.colors[playerId];
        pawn.material = PawnController.instance.materials[playerId];
    }

    public void showCashChangeMiniInfo(int value) {
        if (value > 0) {
            miniInfo.showInfo("+" + StringFormatter.formatMoney(value), MiniInfoScript.GREEN);
        } else if (value < 0) {
            miniInfo.showInfo("-" + StringFormatter.formatMoney(-value), MiniInfoScript.RED);
        }
    }

    public void addLandCard(int landId) {
        StartCoroutine(landCards[landId].show());
    }

    public void removeLandCard(int landId) {
        StartCoroutine(landCards[landId].hide());
    }

    public void setTurnStarted() {
        turnMarker.SetActive(true);
    }

    public void setTurnEnded() {
        turnMarker.SetActive(false);
    }
}
