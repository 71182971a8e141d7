/*
 * On-screen keypad that builds a decimal amount as text, one key per click, and converts it into
 * an integer money value. Update maps the MoneyInput_*Button names to numberCicked or
 * deleteClicked, and both of them consume the click and play a sound. dotExists records whether
 * the text already holds a '.', and both setup overloads reset it along with the text.
 * getInputMoney reads the text with the invariant culture and scales it by 1000.
 */
using UnityEngine;

public class MoneyInputScript : MonoBehaviour {

    public TextMesh inputField;
    private bool dotExists;

    // Use this for initialization
    void Start () {
	
	}

    public void setup() {
        dotExists = false;
        inputField.text = "0";
    }

    public void setup(int money) {
        if(money==0) {
            setup();
        } else {
            string str = StringFormatter.formatMoney(money);
            // Drops the formatted string's last character and turns the current culture's decimal
            // separator into '.', the separator that numberCicked and getInputMoney work with.
            str = str.Substring(0, str.Length - 1).Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".");
            // Derived from the text itself, so a prefilled amount that already has a '.' refuses
            // another.
            dotExists = str.Contains(".");
            inputField.text = str;
        }
    }

    // Update is called once per frame
    void Update () {
        switch(InputManager.clickedButton) {
            case "MoneyInput_0Button":
                numberCicked("0");
                break;

            case "MoneyInput_1Button":
                numberCicked("1");
                break;

            case "MoneyInput_2Button":
                numberCicked("2");
                break;

            case "MoneyInput_3Button":
                numberCicked("3");
                break;

            case "MoneyInput_4Button":
                numberCicked("4");
                break;

            case "MoneyInput_5Button":
                numberCicked("5");
                break;

            case "MoneyInput_6Button":
                numberCicked("6");
                break;

            case "MoneyInput_7Button":
                numberCicked("7");
                break;

            case "MoneyInput_8Button":
                numberCicked("8");
                break;

            case "MoneyInput_9Button":
                numberCicked("9");
                break;

            case "MoneyInput_DotButton":
                InputManager.clickedButton = null;
                if(!dotExists) {
                    numberCicked(".");
                    // Re-read from the text because numberCicked can refuse the dot when the
                    // integer part is full, and dotExists must then stay false.
                    dotExists = inputField.text.Contains(".");
                }
                break;

            case "MoneyInput_DeleteButton":
                deleteClicked();
                break;

            default:
                break;
        }
    }

    void numberCicked(string number) {
        InputManager.clickedButton = null;
        SoundEffects.playSound(SoundEffects.instance.buttonClick2);
        // The integer part is capped at four digits and the fraction at two. "1234" refuses every
        // further key, the dot included, and "12.34" refuses more digits. Text without a '.'
        // splits into one element, so [1] throws and the empty catch lets the key through.
        try {
            if(inputField.text.Split('.')[0].Length>3) {
                return;
            }
            if(inputField.text.Split('.')[1].Length>=2) {
                return;
            }
        } catch(System.Exception){
        }
        // A lone "0" is replaced by a digit, but a dot is appended to it, giving "0.".
        if(inputField.text == "0" && number !="."){
            inputField.text = number;
        } else {
            if(number == ".") {
                if(dotExists) {
                    return;
                }
                dotExists = true;
            }
            inputField.text = inputField.text+number;
        }
    }

    void deleteClicked() {
        InputManager.clickedButton = null;
        SoundEffects.playSound(SoundEffects.instance.buttonClick2);
        // Deleting the only remaining character restores "0" instead of leaving the text empty.
        if(inputField.text.Length == 1) {
            inputField.text = "0";
            dotExists = false;
            return;
        }
        string c = inputField.text.Substring(inputField.text.Length-1, 1);
        // Removing the dot re-allows a new one.
        if(c == ".") {
            dotExists = false;
        }
        inputField.text = inputField.text.Substring(0, inputField.text.Length-1);
    }

    public int getInputMoney() {
        try {
            // The invariant culture matches the '.' in the text. "1.25" gives 1250 and "7" gives
            // 7000; text that can't be parsed gives 0.
            return Mathf.RoundToInt(float.Parse(inputField.text, System.Globalization.CultureInfo.InvariantCulture)*1000f);
        } catch(System.Exception) {
            return 0;
        }
    }

    public string getInputString() {
        return inputField.text;
    }
}
