using UnityEngine;

public class Debuger : MonoBehaviour {

	public bool guiMode = false;//Включились ли графические окна(в единичку проекта)

	private static string text = string.Empty;//Текст с логом

	void Start () {
	
	}
	
	void Update () {

	}

	void OnGUI()
	{
		if (guiMode)
		{
			GUI.Label(new Rect(10,10,100,700), text);
		}
	}

	public static void Log(string log)
	{
		// The log only grows, shared by all instances, and it starts with an empty line.
		text = text + "\n" + log;	
	}
}
