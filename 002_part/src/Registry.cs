/*
 * Holds shared ints, floats and strings in memory under string keys for as long as the app runs,
 * with nothing saved between runs.
 */
using UnityEngine;
using System.Collections.Generic; // default .Net namespaces

public class Registry
{
	
	private static Dictionary<string,int> integers = new Dictionary<string, int>();
	private static Dictionary<string,float> floats = new Dictionary<string, float>();
	private static Dictionary<string,string> strings = new Dictionary<string, string>();
	
	public static void setInt(string name, int value)
	{
		// Removing first lets Add take a repeated key: setInt("x",1) then setInt("x",2) leaves 2.
		// A null name throws ArgumentNullException.
		if(integers.ContainsKey(name))
			integers.Remove(name);
		integers.Add(name, value);
	}
	
	public static int getInt(string name)
	{
		int retVal = 0;
		if(integers.TryGetValue(name, out retVal))
			return retVal;
		else
			return 0;
	}
	
	public static void setFloat(string name, float value)
	{
		if(floats.ContainsKey(name))
			floats.Remove(name);
		floats.Add(name, value);
	}
	
	public static float getFloat(string name)
	{
		float retVal = 0;
		if(floats.TryGetValue(name, out retVal))
			return retVal;
		else
			return 0;
	}
	
	public static void setString(string name, string value)
	{
		if(strings.ContainsKey(name))
			strings.Remove(name);
		strings.Add(name, value);
	}
	
	public static string getString(string name)
	{
		string retVal = string.Empty;
		// A missed TryGetValue sets retVal to null, so the else branch returns an empty string.
		if(strings.TryGetValue(name, out retVal))
			return retVal;
		else
			return string.Empty;
	}
}
