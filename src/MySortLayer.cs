/*
 * Puts a mesh renderer on the Mid sorting layer at order 20, and a particle system's renderer on
 * the layer and order given by nameLayer and index; both are set once at start.
 */
using UnityEngine;

public class MySortLayer : MonoBehaviour {
    public string nameLayer;
    public int index;
    // Use this for initialization
    void Start()
    {
        if (gameObject.GetComponent<MeshRenderer>() != null)
        {
            gameObject.GetComponent<MeshRenderer>().sortingLayerName = "Mid";
            gameObject.GetComponent<MeshRenderer>().sortingOrder = 20;
        }
        if (gameObject.GetComponent<ParticleSystem>() != null)
        {
            gameObject.GetComponent<ParticleSystem>().renderer.sortingLayerName = nameLayer;
            gameObject.GetComponent<ParticleSystem>().renderer.sortingOrder = index;
        }
    }

    // Update is called once per frame
    void Update() {

    }
}
