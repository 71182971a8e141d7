/*
 * Turns the position of a knob along a horizontal bar into an integer within range and shows it in
 * a text mesh. setup must run first: it converts the bar length to world units, takes the knob's
 * current position as the bar centre and places the knob at defaultValue. After that, each frame,
 * a hold or click that InputManager reports on the bar, matched by object name, moves the knob,
 * clamped to the bar ends, and recomputes the value.
 */
using UnityEngine;


public class SliderScript : MonoBehaviour
{

    public Transform sliderBackground;//Объект полоски, по которой передвигается ползунок
    public Transform sliderKnob;//Объект ползунка
	public TextMesh valueText;
    public Vector2 range;//Диапазон
    public int defaultValue; // значение по умолчанию
    public float sliderLenght;//длина полоски

    public string[] valueNames;
    public string valueFormat;

    private int sliderValue;//Текущее значение ползунка;

    private string backgroundName;//Имя полоски
    private string knobName;//Имя ползунка

    private Vector3 startPosition;

    void Start()
    {
    }

    public void setup(){
        defaultValue = Mathf.Clamp(defaultValue, Mathf.RoundToInt(range.x), Mathf.RoundToInt(range.y));

        backgroundName = sliderBackground.gameObject.name;
        knobName = sliderKnob.gameObject.name;

        // The length is given in the bar's local units and scaled here, so a second setup call
        // would scale it again.
        sliderLenght = sliderLenght * sliderBackground.lossyScale.x;
        startPosition = sliderKnob.position;

        // With range (0,10), length 4, centre x 0 and default 5, the knob goes to -2 + 0.5 * 4 =
        // 0, the centre.
        setKnobXPosition(startPosition.x - sliderLenght / 2 + (defaultValue - range.x) / (range.y - range.x) * sliderLenght);
        setValue(sliderKnob.position.x);
    }

    // Update is called once per frame
    void Update()
    {
        // если клинули на полоску
        if (InputManager.clickedHoldedObject == backgroundName)
        {
            float knobXposition = filterKnobXPosition(InputManager.clickedHoldedObjectPosition.x);//Получаем X позиции ползунка в пределах разрешенного диапазона
            setKnobXPosition(knobXposition);
            setValue(knobXposition);//устанавливаем значение ползунка
        }

        if (InputManager.clickedButton == backgroundName)
        {
            float knobXposition = filterKnobXPosition(InputManager.clickedButtonPosition.x);
            setKnobXPosition(knobXposition);
            setValue(knobXposition);
        }
    }

    void setValue(float knobXPosition)
    {
        // This reverses the placement in setup. With range (0,10) and length 4, a knob at x 1
        // gives 10/4 * (1 + 2) = 7.5, which rounds to 8.
        sliderValue = Mathf.RoundToInt((range.y - range.x) / sliderLenght * (knobXPosition - startPosition.x + sliderLenght / 2) + range.x);
        
        if (valueNames.Length > 0)
        {
            // The value is used directly as an index, so valueNames needs an entry for every value
            // from 0 up to range.y.
            valueText.text = valueNames[sliderValue];
        }
        else
        {
            valueText.text = getValueString();
        }
    }

    string getValueString()
    {
        if (valueFormat == "test")
        {
            return string.Empty;
        }
        else if (valueFormat == "money")
        {
			return sliderValue + "$";
		} 
        else
        {
            return sliderValue + string.Empty;
        }
    }

    public int getValue()
    {
        return sliderValue;
    }

    void setKnobXLocalPosition(float x)
    {
        sliderKnob.localPosition = new Vector3(x, sliderKnob.localPosition.y, sliderKnob.localPosition.z);
    }

    void setKnobXPosition(float x)
    {
        sliderKnob.position = new Vector3(x, sliderKnob.position.y, sliderKnob.position.z);
    }

    float filterKnobXPosition(float inputX)
    {
        float knobX = inputX;

        if (knobX <= startPosition.x - sliderLenght / 2)
        {
            knobX = startPosition.x - sliderLenght / 2;
        }
        else if (knobX >= startPosition.x + sliderLenght / 2)
        {
            knobX = startPosition.x + sliderLenght / 2;
        }

        return knobX;
    }
}
