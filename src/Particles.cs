/*
 * Draws this object's particles on the Force sorting layer at order 20.
 */
using UnityEngine;

public class Particles : MonoBehaviour {

	// Use this for initialization
	void Start () {
        particleSystem.renderer.sortingLayerName = "Force";
        particleSystem.renderer.sortingOrder = 20;
    }
}
