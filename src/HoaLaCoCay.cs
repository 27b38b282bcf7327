/*
 * Scrolls a decorative object left at the shared parallax speed while the game runs. Once it
 * passes the left bound, the negative of the screen's right-edge world x minus offsetX, it
 * destroys the object.
 */
using UnityEngine;

public class HoaLaCoCay : MonoBehaviour {
    public float speed, offsetX;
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
            if (transform.position.x > -_fMaxWidth - offsetX)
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
