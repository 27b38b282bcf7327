/*
 * Moves the bullet left each frame at speed times Parallax.Speed, and destroys it once x drops to
 * minus the view's right-edge x, which is -9 for the scene's camera; it freezes after game over.
 */
using UnityEngine;

public class BulletController : MonoBehaviour
{
    // A factor of the scroll speed.
    public float speed;
    float _fMaxWidth;

    void Start()
    {
        Vector3 upperCorner = new Vector3(Screen.width, Screen.height, 0.0f);
        Vector3 targetWidth = Camera.main.ScreenToWorldPoint(upperCorner);
        _fMaxWidth = targetWidth.x;
    }

    void Update()
    {
        if (!PlayerController.instance._bIsGameOver)
        {
            if (transform.position.x > -_fMaxWidth)
            {
                transform.Translate(Vector3.left * Parallax.Speed * speed * Time.deltaTime);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
