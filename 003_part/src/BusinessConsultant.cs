/*
 * Plans an AI player's money decisions: what to trade for, when to mortgage or unmortgage, where
 * to build, and whether to accept a trade. getStrategies reads the player's per-group remaining
 * counts and fills the shared collections, which tryBuyMonopolies and buyMoreHouses then read, so
 * it must run first. The collections are finished monopolies, unfinished monopolies, and
 * opponents' lands that would complete a group. Each try method prices its target with
 * estimateOpponentsLand and sends the offer to the owning AI's reviewOffer or to the trade menu
 * for the human. doMortgage raises cash in escalating passes that end in bankruptcy.
 */
using UnityEngine;
using System.Collections.Generic;

public class BusinessConsultant {
    /// <summary>
    /// getStrategies only ever produces MORTGAGE, DEVELOP_MONOPOLY, BUY_COMPANY, BUY_TRANSPORT and
    /// BUY_FOR_MONOPOLY.
    /// </summary>
    public enum Strategy {
        SELL, MORTGAGE, CHANGE, BUY_FOR_MONOPOLY, BUY_COMPANY, BUY_TRANSPORT, DEVELOP_MONOPOLY, BANKRUPT
    }

    private int playerId;
    private AbstractPlayer playerModel;
    /// <summary>
    /// Counts trades this consultant has arranged or put to the human; any value above zero makes
    /// tryBuyMonopolies, tryBuyCompany and tryBuyTransport return at once.
    /// </summary>
    private int tradeAgreementsCount = 0;

    /// <summary>
    /// Keyed by board position: lands owned by other players in groups the player is one land short
    /// of, or two on harder settings. addRemainingLandForMonopolyByGroup fills it.
    /// </summary>
    public Dictionary<int, LandScript> remainingLandsForMonopoly = new Dictionary<int, LandScript>();
    /// <summary>
    /// Group id mapped to how many more houses the whole group can take, at five per land; groups
    /// that are already full go to ownedFullMonopolies instead.
    /// </summary>
    public Dictionary<int, int> ownedInProgressMonopolies = new Dictionary<int, int>();
    /// <summary>
    /// Groups owned outright with five houses on every land; checkToUnmortgage pays these off
    /// before anything else.
    /// </summary>
    public List<int> ownedFullMonopolies = new List<int>();

    public BusinessConsultant(int playerId) {
        this.playerId = playerId;
        // The model is looked up once here, so the pawn for playerId must already exist in
        // PawnController when the consultant is built.
        this.playerModel = PawnController.getPlayer(playerId).getModel();
    }

    /// <summary>
    /// Totals houses across the group to sort it, e.g. three lands with 5, 2 and 0 houses give 7
    /// &lt; 15, so the group is stored with 8 houses still to build.
    /// </summary>
    public void addOwnedMonopoly(int groupId) {
        int builtHouseCount = 0;
        int landCount = 0;
        foreach (LandScript land in LandsController.getLandsByGroup(groupId)) {
            landCount++;
            builtHouseCount += land.houseCount;
        }
        if (builtHouseCount < (landCount * 5)) {
            ownedInProgressMonopolies.Add(groupId, (landCount * 5) - builtHouseCount);
        } else {
            ownedFullMonopolies.Add(groupId);
        }
    }
    /// <summary>
    /// Scans all 40 board positions and keeps the group's lands held by another player; unowned
    /// lands (ownerId -1) and the player's own are left out.
    /// </summary>
    public void addRemainingLandForMonopolyByGroup(int groupId) {
        for (int i = 0; i < 40; i++) {
            LandScript land = LandsController.getLand(i);
            if (land.group == groupId && land.ownerId != playerId && land.ownerId != -1) {
                remainingLandsForMonopoly.Add(i, land);
            }
        }
    }

    /// <summary>
    /// Index i of the remaining counts is a group id. None remaining means an owned monopoly. One
    /// remaining makes that group's other-owned lands targets. At hardness 1 or above, two
    /// remaining does too, except in groups 0 and 7, which hold only two lands.
    /// </summary>
    public Strategy[] getStrategies() {
        List<Strategy> strategies = new List<Strategy>();
        int[] remainingCounts = playerModel.getRemainingCountsForMonopoly();
        for (int i = 0; i < remainingCounts.Length; i++) {
            if (remainingCounts[i] == 0) {
                addOwnedMonopoly(i);
            } else if ((remainingCounts[i] == 1 || (GameManager.instance.hardness >= 1 && remainingCounts[i] == 2 && i != 0 && i != 7))) {
                addRemainingLandForMonopolyByGroup(i);
            }
        }
        // Below 1000 cash only MORTGAGE is returned, with no buying or building strategy.
        if (playerModel.getCash() < 1000) {
            strategies.Add(Strategy.MORTGAGE);
        } else {
            // Each buy strategy needs something to build on: an unfinished monopoly, at least one
            // owned company or transport, or a group close to completion.
            if (ownedInProgressMonopolies.Count > 0) {
                strategies.Add(Strategy.DEVELOP_MONOPOLY);
            }
            if (playerModel.getOwnedCompaniesCount() > 0) {
                strategies.Add(Strategy.BUY_COMPANY);
            }
            if (playerModel.getOwnedTransportsCount() > 0) {
                strategies.Add(Strategy.BUY_TRANSPORT);
            }
            if (remainingLandsForMonopoly.Count > 0) {
                strategies.Add(Strategy.BUY_FOR_MONOPOLY);
            }
        }
        return strategies.ToArray();
    }

    /// <summary>
    /// Makes an offer for at most one target, in dictionary order, paying estimateOpponentsLand in
    /// cash; targets the player cannot afford are skipped and the next one is tried.
    /// </summary>
    public void tryBuyMonopolies() {
        if (tradeAgreementsCount > 0) return;
        int monopolyActionCount = 0;
        foreach (KeyValuePair<int, LandScript> item in remainingLandsForMonopoly) {
            // Once one offer is made, the remaining entries are passed over.
            if (monopolyActionCount > 0) continue;
            TradeOffer offer = new TradeOffer(item.Value.ownerId, playerId);
            offer.setCash(playerId, estimateOpponentsLand(item.Value.id, item.Value.ownerId));
            // The land id is used as both key and value in the owner's card set.
            offer.getCards(item.Value.ownerId).Add(item.Value.id, item.Value.id);
            if (offer.getCash(playerId) > playerModel.getCash()) {
                continue;
            }
            // An AI owner answers at once through its model's reviewOffer; only YES counts as an
            // agreement, and NO lets the loop try the next target.
            if (item.Value.ownerId != PawnController.humanId) {
                TradeOffer.Answer answer = PawnController.instance.pawns[item.Value.ownerId].getModel().reviewOffer(offer);
                if (answer == TradeOffer.Answer.YES) {
                    tradeAgreementsCount++;
                    offer.showInfoMenu();
                    monopolyActionCount++;
                }
            } else {
                // If TradeWatcher reports this offer as declined, it is repeated only one time in
                // six, with the cash raised by 30%: an estimate of 500 becomes 650. Any other
                // offer opens the trade menu at once. Either way the agreement count rises before
                // the human answers.
                if (TradeWatcher.getInstance().isDeclined(offer)) {
                    if (isNeededSameOfferAgain()) {
                        tradeAgreementsCount++;
                        monopolyActionCount++;
                        offer.setCash(playerId, Mathf.RoundToInt(estimateOpponentsLand(item.Value.id, item.Value.ownerId) * 1.3f));
                        TradeMenuScript.setup(offer, playerId);
                        GameMenuController.instance.popups.tradeMenu.SetActive(true);
                    }
                } else {
                    tradeAgreementsCount++;
                    monopolyActionCount++;
                    TradeMenuScript.setup(offer, playerId);
                    GameMenuController.instance.popups.tradeMenu.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Goes through the two companies in board order. The whole attempt ends at the first company
    /// the player cannot afford, or the first one an AI owner accepts. An AI refusal moves on to
    /// the next company.
    /// </summary>
    public void tryBuyCompany() {
        if (tradeAgreementsCount > 0) return;
        int companyActionCount = 0;
        foreach (LandScript thisLand in LandsController.getCompanies()) {
            if (thisLand.ownerId != -1 && thisLand.ownerId != playerId) {
                TradeOffer offer = new TradeOffer(thisLand.ownerId, playerId);
                offer.setCash(playerId, estimateOpponentsLand(thisLand.id, thisLand.ownerId));
                offer.getCards(thisLand.ownerId).Add(thisLand.id, thisLand.id);
                if (offer.getCash(playerId) > playerModel.getCash()) {
                    return;
                }
                if (thisLand.ownerId != PawnController.humanId) {
                    TradeOffer.Answer answer = PawnController.instance.pawns[thisLand.ownerId].getModel().reviewOffer(offer);
                    if (answer == TradeOffer.Answer.YES) {
                        tradeAgreementsCount++;
                        companyActionCount++;
                        offer.showInfoMenu();
                        return;
                    }
                } else {
                    if (TradeWatcher.getInstance().isDeclined(offer)) {
                        if (isNeededSameOfferAgain()) {
                            tradeAgreementsCount++;
                            companyActionCount++;
                            offer.setCash(playerId, Mathf.RoundToInt(estimateOpponentsLand(thisLand.id, thisLand.ownerId) * 1.3f));
                            TradeMenuScript.setup(offer, playerId);
                            GameMenuController.instance.popups.tradeMenu.SetActive(true);
                        }
                    } else {
                        tradeAgreementsCount++;
                        companyActionCount++;
                        TradeMenuScript.setup(offer, playerId);
                        GameMenuController.instance.popups.tradeMenu.SetActive(true);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Follows the same path as tryBuyCompany over the four transports, with an added check on how
    /// many transports the owner holds.
    /// </summary>
    public void tryBuyTransport() {
        if (tradeAgreementsCount > 0) return;
        int transportActionCount = 0;
        foreach (LandScript thisLand in LandsController.getTransports()) {
            if (thisLand.ownerId != playerId && thisLand.ownerId != -1) {
                TradeOffer offer = new TradeOffer(thisLand.ownerId, playerId);
                offer.setCash(playerId, estimateOpponentsLand(thisLand.id, thisLand.ownerId));
                offer.getCards(thisLand.ownerId).Add(thisLand.id, thisLand.id);
                if (offer.getCash(playerId) > playerModel.getCash()) {
                    return;
                }
                // Only offers when the owner holds no more transports than the player, e.g. a
                // player with 2 bids on owners with 1 or 2 but not 3.
                if (((PawnController.getPlayer(thisLand.ownerId).getModel().getOwnedTransportsCount() <= playerModel.getOwnedTransportsCount())) ) {
                    if (thisLand.ownerId != PawnController.humanId) {
                        TradeOffer.Answer answer = PawnController.instance.pawns[thisLand.ownerId].getModel().reviewOffer(offer);
                        if (answer == TradeOffer.Answer.YES) {
                            tradeAgreementsCount++;
                            transportActionCount++;
                            offer.showInfoMenu();
                            return;
                        }
                    } else {
                        if (TradeWatcher.getInstance().isDeclined(offer)) {
                            if (isNeededSameOfferAgain()) {
                                tradeAgreementsCount++;
                                transportActionCount++;
                                offer.setCash(playerId, Mathf.RoundToInt(estimateOpponentsLand(thisLand.id, thisLand.ownerId) * 1.3f));
                                TradeMenuScript.setup(offer, playerId);
                                GameMenuController.instance.popups.tradeMenu.SetActive(true);
                            }
                        } else {
                            tradeAgreementsCount++;
                            transportActionCount++;
                            TradeMenuScript.setup(offer, playerId);
                            GameMenuController.instance.popups.tradeMenu.SetActive(true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each pass ends as soon as cash is above zero. Passes in order: lands that don't break a
    /// monopoly plus a lone transport or company; then transports and houseless street groups; then
    /// all transports and companies; then selling every house; then mortgaging everything; finally
    /// bankruptcy. The first pass runs even with positive cash, giving up at most one land before
    /// its check.
    /// </summary>
    public void doMortgage() {
        int actionCount = 0;
        foreach (KeyValuePair<int, LandScript> land in playerModel.getOwnedLands()) {
            LandScript thisLand = land.Value;
            if (!thisLand.isMortgaged) {
                if (thisLand.type == LandScript.LandType.Land) {
                    if (!LandsController.isMonopoly(thisLand)) {
                        playerModel.mortgage(thisLand.id);
                    }
                } else if (thisLand.type == LandScript.LandType.Transport) {
                    if (playerModel.getOwnedTransportsCount() == 1) {
                        playerModel.mortgage(thisLand.id);
                    }
                } else if (thisLand.type == LandScript.LandType.Company) {
                    if (playerModel.getOwnedCompaniesCount() == 1) {
                        playerModel.mortgage(thisLand.id);
                    }
                }
            }
            // Checked after each land, so mortgaging stops the moment the balance turns positive.
            if (playerModel.getCash() > 0) {
                return;
            }
        }

        int transportCount = playerModel.getOwnedTransportsCount();
        // Later passes run only while cash is below zero; a balance of exactly 0 ends the method
        // with no more mortgaging and no bankruptcy.
        if (playerModel.getCash() < 0) {
            foreach (KeyValuePair<int, LandScript> land in playerModel.getOwnedLands()) {
                LandScript thisLand = land.Value;
                if (!thisLand.isMortgaged) {
                    if (thisLand.type == LandScript.LandType.Transport) {
                        if (transportCount < 4) {
                            playerModel.mortgage(thisLand.id);
                        }
                    } else if (thisLand.type == LandScript.LandType.Land) {
                        // Street land is mortgaged in this pass only when its whole group has no
                        // houses.
                        if (LandsController.getHouseCountsByGroup(thisLand.group) == 0) {
                            playerModel.mortgage(thisLand.id);
                        }
                    }
                }
                if (playerModel.getCash() > 0) {
                    return;
                }
            }
        }

        if (playerModel.getCash() < 0 && (playerModel.getOwnedCompaniesCount() < 4)) {
            foreach (KeyValuePair<int, LandScript> land in playerModel.getOwnedLands()) {
                LandScript thisLand = land.Value;
                if (!thisLand.isMortgaged) {
                    if (thisLand.type == LandScript.LandType.Transport) {
                        playerModel.mortgage(thisLand.id);
                    } else if (thisLand.type == LandScript.LandType.Company) {
                        playerModel.mortgage(thisLand.id);
                    }
                }
                if (playerModel.getCash() > 0) {
                    return;
                }
            }
        }

        if (playerModel.getCash() < 0) {
            foreach (KeyValuePair<int, LandScript> land in playerModel.getOwnedLands()) {
                LandScript thisLand = land.Value;
                if (!thisLand.isMortgaged) {
                    if (thisLand.type == LandScript.LandType.Land && thisLand.houseCount > 0) {
                        // Passes the negative of the current count, taking every house off the
                        // land in one call.
                        playerModel.changeHouseCount(thisLand.id, -thisLand.houseCount);
                    }
                }
                if (playerModel.getCash() > 0) {
                    return;
                }
            }
        }

        // Last resort: every property still unmortgaged, whatever its type.
        if (playerModel.getCash() < 0) {
            foreach (KeyValuePair<int, LandScript> land in playerModel.getOwnedLands()) {
                LandScript thisLand = land.Value;
                if (!thisLand.isMortgaged) {
                    playerModel.mortgage(thisLand.id);
                }
                if (playerModel.getCash() > 0) {
                    return;
                }
            }
        }
        // Bankruptcy is declared only when every pass has left the balance negative.
        if (playerModel.getCash() < 0) {
            playerModel.declareBankrupt();
        }

    }

    /// <summary>
    /// Pays off mortgages only while holding at least 3000, in this order: full monopolies, own
    /// transports, own street lands, own companies. Cash must strictly exceed the unmortgage price.
    /// The first mortgaged property that cannot be paid ends the whole method, so later categories
    /// are not reached.
    /// </summary>
    public void checkToUnmortgage() {

        if (playerModel.getCash() < 3000) {
            return;
        }
        foreach (int key in ownedFullMonopolies) {
            foreach (LandScript land in LandsController.getLandsByGroup(key)) {
                if (land.isMortgaged) {
                    if (playerModel.getCash() > land.getUnmortgagePrice()) {
                        playerModel.unmortgage(land.id);
                    } else {
                        return;
                    }
                }
            }
        }
        foreach (LandScript land in LandsController.getTransports()) {
            if (land.ownerId == playerId && land.isMortgaged) {
                if (playerModel.getCash() > land.getUnmortgagePrice()) {
                    playerModel.unmortgage(land.id);
                } else {
                    return;
                }
            }
        }
        foreach (KeyValuePair<int, LandScript> land in playerModel.getOwnedLands()) {
            if (land.Value.ownerId == playerId && land.Value.isMortgaged && land.Value.type == LandScript.LandType.Land) {
                if (playerModel.getCash() > land.Value.getUnmortgagePrice()) {
                    playerModel.unmortgage(land.Value.id);
                } else {
                    return;
                }
            }
        }
        foreach (LandScript land in LandsController.getCompanies()) {
            if (land.ownerId == playerId && land.isMortgaged) {
                if (playerModel.getCash() > land.getUnmortgagePrice()) {
                    playerModel.unmortgage(land.id);
                } else {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// For each unfinished monopoly with no mortgaged land, walks its lands from last to first and
    /// builds on those under five houses, only when cash exceeds the cost.
    /// </summary>
    public void buyMoreHouses() {
        foreach (KeyValuePair<int, int> item in ownedInProgressMonopolies) {
            bool containsMortgaged = false;
            foreach (LandScript land in LandsController.getLandsByGroup(item.Key)) {
                if (land.isMortgaged) {
                    containsMortgaged = true;
                }
            }
            if (!containsMortgaged) {
                LandScript[] lands = LandsController.getLandsByGroup(item.Key);
                for (int i =lands.Length-1;i>=0;i--) {
                    if (lands[i].houseCount < 5) {
                        // Random.Range with int bounds excludes the top, so a land with 0 to 2
                        // houses gets 1 or 2 more, and one with 3 or 4 gets exactly 1.
                        int newHouseCount = Random.Range(1, Mathf.Clamp(5 - lands[i].houseCount, 1, 3));
                        if (playerModel.getCash() > (newHouseCount * lands[i].housePrice)) {
                            playerModel.changeHouseCount(lands[i].id, newHouseCount);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Works from this player's side, whichever slot of the offer it sits in. Each side's value is
    /// its cash plus its cards. Cards received are priced with estimateOpponentsLand; cards given
    /// use estimateOwnLand. Against the human, cards given are scaled by 0.75 at hardness 0 and
    /// 1.25 at any hardness other than 0 or 1.
    /// </summary>
    public TradeOffer.Answer reviewOffer(TradeOffer offer) {
        int anotherPlayerId;
        if (offer.getAId() == playerId) {
            anotherPlayerId = offer.getBId();
        } else {
            anotherPlayerId = offer.getAId();
        }

        int anotherPlayerLandPrice = offer.getCash(anotherPlayerId);
        int thisPlayerLandPrice = offer.getCash(playerId);

        // Cash the other side puts in counts as value received; cash this player puts in counts as
        // value given.
        int receivedValue = anotherPlayerLandPrice;
        int givenValue = thisPlayerLandPrice;

        float ownLandRate = 1f;

        if (anotherPlayerId == PawnController.humanId) {
            if (GameManager.instance.hardness == 0) {
                ownLandRate *= 0.75f;
            } else if (GameManager.instance.hardness != 1) {
                ownLandRate *= 1.25f;
            }
        }

        foreach (int land in offer.getCardIdsArray(playerId)) {
            givenValue += Mathf.RoundToInt((estimateOwnLand(land) * ownLandRate));
            thisPlayerLandPrice += LandsController.getLand(land).price;
        }
        foreach (int land in offer.getCardIdsArray(anotherPlayerId)) {
            receivedValue += estimateOpponentsLand(land, anotherPlayerId);
            anotherPlayerLandPrice += LandsController.getLand(land).price;
        }

        Debug.Log("review - give: " + givenValue + " , get: " + receivedValue);

        // YES needs received value at least equal to given value and more cash than the player
        // pays. E.g. at hardness 0, giving a land estimated at 400 for 350 cash weighs 300 against
        // 350, so it is accepted.
        if (receivedValue >= givenValue && playerModel.getCash() > offer.getCash(playerId)) {
            return TradeOffer.Answer.YES;
        }
        return TradeOffer.Answer.NO;
    }

    /// <summary>
    /// Street land counts at 7x list price when its group is complete, 4x when one land is missing,
    /// else 2x. A company counts at 2.5x if any company is owned, else 1.3x. A transport counts at
    /// 1.8x per owned transport, else 1.4x. The price halves when mortgaged and halves again below
    /// 1000 cash. E.g. a 200 land one short of a monopoly gives 800, or 200 if also mortgaged and
    /// cash is low.
    /// </summary>
    public int estimateOwnLand(int landId) {
        LandScript land = LandsController.getLand(landId);
        AbstractPlayer player = PawnController.getPlayer(playerId).getModel();
        float estimatedPrice = land.price;

        if (land.type == LandScript.LandType.Land) {
            int remainingCountForMonopoly = player.getRemainingCountForMonopoly(land.group);
            int ownedLandsCount = player.getOwnedLandsCount(land.group);
            if (remainingCountForMonopoly == 0) {
                estimatedPrice *= 7f;
            } else if (remainingCountForMonopoly == 1) {
                estimatedPrice *= 4f;
            } else {
                estimatedPrice *= 2f;
            }
        } else if (land.type == LandScript.LandType.Company) {
            int ownedCompaniesCount = player.getOwnedCompaniesCount();
            if (ownedCompaniesCount > 0) {
                estimatedPrice *= 2.5f;
            } else {
                estimatedPrice *= 1.3f;
            }
        } else if (land.type == LandScript.LandType.Transport) {
            int ownedTransportsCount = player.getOwnedTransportsCount();
            if (ownedTransportsCount > 0) {
                estimatedPrice *= 1.8f * ownedTransportsCount;
            } else {
                estimatedPrice *= 1.4f;
            }
        }
        if (land.isMortgaged) {
            estimatedPrice /= 2f;
        }
        if (player.getCash() < 1000) {
            estimatedPrice /= 2f;
        }

        return Mathf.RoundToInt(estimatedPrice);
    }
    /// <summary>
    /// Prices another player's property from this player's view. For street land the player already
    /// partly owns, the multiplier is 3.5 with one land missing and 2.5 with two; otherwise the
    /// list price stands. If the player owns none of the group, the opponent's holding decides: 2.2
    /// for its complete group, 1.7 for one short. Failing both, it is 1.6 at hardness 2 and 0.75
    /// otherwise.
    /// </summary>
    public int estimateOpponentsLand(int landId, int opponentId) {
        LandScript land = LandsController.getLand(landId);
        float estimatedPrice = land.price;

        if (land.type == LandScript.LandType.Land) {
            int remainingCountForMonopoly = PawnController.getPlayer(playerId).getModel().getRemainingCountForMonopoly(land.group);
            int ownedLandsCount = PawnController.getPlayer(playerId).getModel().getOwnedLandsCount(land.group);
            if (ownedLandsCount > 0) {
                if (remainingCountForMonopoly == 1) {
                    estimatedPrice *= 3.5f;
                } else if (remainingCountForMonopoly == 2) {
                    estimatedPrice *= 2.5f;
                }
            } else {
                if (PawnController.getPlayer(opponentId).getModel().getRemainingCountForMonopoly(land.group) == 0) {
                    estimatedPrice *= 2.2f;
                } else if (PawnController.getPlayer(opponentId).getModel().getRemainingCountForMonopoly(land.group) == 1) {
                    estimatedPrice *= 1.7f;
                } else if (GameManager.instance.hardness == 2) {
                    estimatedPrice *= 1.6f;
                } else {
                    estimatedPrice *= 0.75f;
                }
            }
        } else if (land.type == LandScript.LandType.Company) {
            // Companies and transports fall back the same way when none are owned: 1.6 at hardness
            // 2, otherwise 0.75.
            int ownedCompaniesCount = PawnController.getPlayer(playerId).getModel().getOwnedCompaniesCount();
            if (ownedCompaniesCount > 0) {
                estimatedPrice *= 2.3f;
            } else if (GameManager.instance.hardness == 2) {
                estimatedPrice *= 1.6f;
            } else {
                estimatedPrice *= 0.75f;
            }
        } else if (land.type == LandScript.LandType.Transport) {
            int ownedTransportsCount = PawnController.getPlayer(playerId).getModel().getOwnedTransportsCount();
            if (ownedTransportsCount > 0) {
                estimatedPrice *= 1.5f * ownedTransportsCount;
            } else if (GameManager.instance.hardness == 2) {
                estimatedPrice *= 1.6f;
            } else {
                estimatedPrice *= 0.75f;
            }
        }
        if (land.isMortgaged) {
            // A mortgaged property is cut to a third of its estimate.
            estimatedPrice /= 3f;
        }
        // Against the human, hardness 0 pays 25% more and any hardness other than 0 or 1 pays 25%
        // less. E.g. a 120 land with one land of the player's group missing gives 420, then 525 at
        // hardness 0.
        if (opponentId== PawnController.humanId) {
            if (GameManager.instance.hardness == 0) {
                estimatedPrice *= 1.25f;
            } else if (GameManager.instance.hardness != 1) {
                estimatedPrice *= 0.75f;
            }
        }
        return Mathf.RoundToInt(estimatedPrice);
    }

    bool isNeededSameOfferAgain() {
        // The int overload yields 0 to 5, so this is true one time in six.
        if (Random.Range(0, 6) == 2) {
            return true;
        }
        return false;
    }
}
