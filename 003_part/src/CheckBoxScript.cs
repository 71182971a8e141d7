/*
 * Toggle control whose value flips each time InputManager reports a click on the background
 * object's name. setValue shows or hides the mark and sets the label to trueValue or falseValue.
 * setup must be called to apply defaultValue; until then the value is false and the label is left
 * as it was.
 */
using UnityEngine;

public class CheckBoxScript : MonoBehaviour {

    public Transform checkBoxBackground;
    public GameObject checkBoxMark;
    public TextMesh valueText;
    public bool defaultValue;

    public string trueValue;
    public string falseValue;

    bool checkBoxValue;

    string backgroundName;
    string markName;

    Vector3 startPosition;

    // Use this for initialization
    void Start() {
        backgroundName = checkBoxBackground.gameObject.name;
        markName = checkBoxMark.name;
    }

    public void setup(){
        setValue(defaultValue);
    }

    // Update is called once per frame
    void Update() {
        // Compares against the name cached in Start. The click is not cleared, so other scripts
        // can still read it in the same frame.
        if(InputManager.clickedButton == backgroundName) {
            SoundEffects.playSound(SoundEffects.instance.switchClick);
            setValue(!checkBoxValue);
        }
    }

    void setValue(bool value) {
        checkBoxValue = value;
        if(value) {
            checkBoxMark.SetActive(true);
            valueText.text = trueValue;
        } else {
            checkBoxMark.SetActive(false);
            valueText.text = falseValue;
        }
    }

    public bool getValue() {
        return checkBoxValue;
    }
}
