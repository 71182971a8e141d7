/*
 * Clicking this object toggles the orbit camera between orbiting it and going back to its default
 * view.
 */
using UnityEngine;

[System.Serializable]
public class BottomCollider : MonoBehaviour {

	public MouseOrbit mouseOrbit;
	bool orbit;

	void OnMouseDown() {
		if(orbit)
			mouseOrbit.Reset();
		else
			mouseOrbit.target = transform;			
		orbit = !orbit;
	}
}
