/*
 * Animates a card icon. show pops it in from 8.5 times its resting scale and shrinks it back,
 * while hide shrinks it away and turns its renderer off.
 */
using System.Collections;
using UnityEngine;

public class CardIconScript : MonoBehaviour
{
	MeshRenderer meshRenderer;
	float startX;
	Vector3 startScale = Vector3.zero;

	void Start ()
	{
		// The resting scale is recorded only the first time, while it is still zero.
		if (startScale == Vector3.zero) {
			startScale = transform.localScale;
			startX = startScale.x;
		}
		meshRenderer = GetComponent<MeshRenderer> ();
	}

	public IEnumerator show ()
	{
		transform.localScale = startScale * 8.5f;
		// A hidden icon is turned on and moved 1 unit down the z axis while it shrinks, then moved
		// back.
		bool movedForward = !meshRenderer.enabled;
		if (movedForward) {
			meshRenderer.enabled = true;
			transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z - 1.0f);
		}
		while (transform.localScale.x > startX) {
			transform.localScale *= 0.94f;
			yield return new WaitForSeconds (0.01f);
		}
		if (movedForward) {
			transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z + 1.0f);
		}
		transform.localScale = startScale;
		yield break;
	}

	public IEnumerator hide ()
	{
		// Restoring startScale afterwards lets the next show start from the normal size.
		while (transform.localScale.x > 0.01) {
			transform.localScale *= 0.96f;
			yield return new WaitForSeconds (0.015f);
		}
		meshRenderer.enabled = false;
		transform.localScale = startScale;
		yield break;
	}
}
