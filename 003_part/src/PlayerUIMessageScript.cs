/*
 * Shows a message on this object's TextMesh, then hides the object again after a delay; the object
 * starts hidden.
 */
using UnityEngine;

public class PlayerUIMessageScript : MonoBehaviour 
{
	private TextMesh textMesh;

	// Use this for initialization
	void Start () 
	{
		textMesh = GetComponent<TextMesh> ();
		gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void show(string message){
		gameObject.SetActive (true);
		textMesh.text = message;
		// Cancelling the pending hide lets a new message keep its full display time rather than
		// vanish when an earlier timer fires.
		CancelInvoke ("hide");
		Invoke ("hide", 2.0f);
	}
	
	public void show(string message, float showingTime){
		gameObject.SetActive (true);
		textMesh.text = message;
		CancelInvoke ("hide");
		Invoke ("hide", showingTime);
	}

	public void show(string message, Color color)
	{
		gameObject.SetActive (true);
		textMesh.text = message;
		// The color stays on the TextMesh, so later calls without a color keep it.
		textMesh.color = color;
		CancelInvoke ("hide");
		Invoke ("hide", 2.0f);
	}

	public void hide(){
		gameObject.SetActive (false);
	}
}
