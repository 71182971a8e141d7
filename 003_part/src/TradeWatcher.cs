using System.Collections.Generic;

/// <summary>
/// Remembers the offers the human declined, by their unique key, for the rest of the session.
/// </summary>
public class TradeWatcher {
    private static TradeWatcher _instance;
    private HashSet<string> declinedOffers = new HashSet<string>();

    public static TradeWatcher getInstance() {
        if (_instance == null) {
            _instance = new TradeWatcher();
        }
        return _instance;
    }

    public void addDeclinedOffer(TradeOffer offer) {
        declinedOffers.Add(offer.getUniqueKey());
    }

    public bool isDeclined(TradeOffer offer) {
        return declinedOffers.Contains(offer.getUniqueKey());
    }
}
