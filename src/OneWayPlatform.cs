/*
 * Moves a platform left at the shared parallax speed and destroys it 10 units beyond the bound
 * enemies use for the same offset. All of its motion stops once the game is over.
 */
using UnityEngine;

public class OneWayPlatform : MonoBehaviour {
    public float offsetX;
    public float _speed;
    float _fMaxWidth;
    // Use this for initialization
    void Start () {
        Vector3 upperCorner = new Vector3(Screen.width, Screen.height, 0.0f);
        Vector3 targetWidth = Camera.main.ScreenToWorldPoint(upperCorner);
        _fMaxWidth = targetWidth.x;
    }
	
	// Update is called once per frame
	void Update () {
        if (!PlayerController.instance._bIsGameOver)
        {
            if (transform.position.x > -_fMaxWidth - offsetX - 10f)
            {
                transform.Translate(Vector3.left * Parallax.Speed * Time.deltaTime);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
