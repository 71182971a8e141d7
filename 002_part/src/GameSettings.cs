using UnityEngine;
using System;

public class GameSettings 
{
	public enum controlType 
	{
		None,
		Gyro,
		LRButtons,
		SWheel
	}
	
	public enum speedUnits 
	{
		None,
		KMH,
		MPH
	}
	
	// Set the player prefs with key "name" to value "value" and save
    public static void setPreference (string name, string value) 
	{
		// PlayerPrefs.SetString alone does not call PlayerPrefs.Save.
		PlayerPrefs.SetString(name,value);
	}
	
	// Return the prefability save value of key "Name". Return "" when this value does not exist
    public static string getPreference (string name) 
	{
		return PlayerPrefs.GetString(name);
	}
	
	/// <summary>
	/// None marks "not read yet", so the first getControlType call goes to PlayerPrefs and later
	/// calls use this field.
	/// </summary>
	private static controlType currentControlTypeSetting = controlType.None;
	private static speedUnits currentSpeedUnitsSetting = speedUnits.None; // при запуску в цьому полі ще нічого нема, потім буде зчитано з PlayerPrefs. Надалі це значення потрібно оновлювати кожен наступ. раз, щоб не звертатися до PLayerPrefs.
	
	public static void setControlType(controlType value)
	{
		currentControlTypeSetting = value;
		PlayerPrefs.SetString("ControlType",value.ToString());
	}
	
	public static controlType getControlType()
	{
		// A stored value that parses to None leaves the cache at None, so PlayerPrefs is read
		// again on each call.
		if(currentControlTypeSetting==controlType.None)
		{
			string type = PlayerPrefs.GetString("ControlType");
			if(type!=string.Empty)
			{
				// Enum.Parse throws if the stored text is not a controlType name; nothing here
				// catches it.
				currentControlTypeSetting = 
					(controlType)Enum.Parse(typeof(controlType),type);
				return currentControlTypeSetting;
			} else { // востанн. значення за замовчуванням
				// With no stored value, LRButtons is written back so later sessions find a saved
				// choice.
				setControlType(controlType.LRButtons);
				return controlType.LRButtons;
			}
		} else // якщо всерединні класу є дане поле, то беремо з нього, щоб не смикати PlyerPrefs
			return currentControlTypeSetting;
	}			
	
	/// <summary>
	/// Both the cache and PlayerPrefs are updated, keeping them in step.
	/// </summary>
	public static void setSpeedUnits(speedUnits value)
	{
		currentSpeedUnitsSetting = value;
		PlayerPrefs.SetString("SpeedUnits",value.ToString());
	}
	
	/// <summary>
	/// Same lazy read as getControlType; KMH is the default written when nothing is stored.
	/// </summary>
	public static speedUnits getSpeedUnits()
	{
		if(currentSpeedUnitsSetting==speedUnits.None)
		{
			string type = PlayerPrefs.GetString("SpeedUnits");
			if(type!=string.Empty)
			{
				currentSpeedUnitsSetting = (speedUnits)Enum.Parse(typeof(speedUnits),type);
				return currentSpeedUnitsSetting;
			} else { // востанн. значення за замовчуванням
				setSpeedUnits(speedUnits.KMH);
				return speedUnits.KMH;
			}
		} else // якщо всерединні класу є дане поле, то беремо з нього, щоб не смикати PlyerPrefs
			return currentSpeedUnitsSetting;
	}
	
	public static float fullyDamageMinForce = 3.5f;
}
