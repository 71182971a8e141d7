/*
 * Fills a land's price-card labels from a LandScript, formatting each amount with StringFormatter.
 * Any label left unassigned is skipped. Monopoly rent is shown as twice the base rent.
 */
using UnityEngine;

public class PriceDetailsScript : MonoBehaviour {
    public TextMesh price;
    public TextMesh mortgageValue;
    public TextMesh housePrice;
    public TextMesh normalRent;
    public TextMesh monopolyRent;
    public TextMesh[] houseRents;
    public TextMesh hotelRent;

    public void setup(LandScript land) {
        if(price!=null) {
            price.text = StringFormatter.formatMoney(land.price);
        }
        if(mortgageValue != null) {
            mortgageValue.text = StringFormatter.formatMoney(land.getMortgageValue());
        }
        if(housePrice != null) {
            housePrice.text = StringFormatter.formatMoney(land.housePrice);
        }
        if(normalRent != null) {
            normalRent.text = StringFormatter.formatMoney(land.rent);
        }
        if(monopolyRent != null) {
            monopolyRent.text = StringFormatter.formatMoney(land.rent*2);
        }
        // House rows are filled only when the card has exactly four house labels and the land has
        // five rents. Rents 0 to 3 go to houseRents, and rent 4 goes to hotelRent.
        if(houseRents.Length == 4 && land.houseRents.Length == 5) {
            for(int i = 0; i<4; i++) {
                if(houseRents[i] !=null) {
                    houseRents[i].text = StringFormatter.formatMoney(land.houseRents[i]);
                }
            }
            if(hotelRent != null) {
                hotelRent.text = StringFormatter.formatMoney(land.houseRents[4]);
            }
        }
    }
}
