using UnityEngine;

public class Parallax : MonoBehaviour {
    public GameObject BG1, BG2, BG3;
    public static float Speed;
    Vector2 Bottom_Left_Screen;
    float BG_Width;
    // Use this for initialization
    void Start()
    {
        // Reset on every scene load. Static, so enemies and scenery read one shared scroll speed.
        Speed = 4;

        // Get the Bottom Left Corner of the Screen, in World Coordinates
        Bottom_Left_Screen = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));

        // Get the Width of the Background Image
        BG_Width = BG2.GetComponent<Collider2D>().bounds.size.x;
    }

    // Update is called once per frame
    void Update()
    {
        if (!PlayerController.instance._bIsGameOver)
        {
            // Get the Time Passed since last Update
            float _offset = Time.deltaTime;

            // Move to the Left
            BG1.transform.position = new Vector3(BG1.transform.position.x - Speed * _offset, BG1.transform.position.y, 0);
            // All three tiles move by the same amount so the gaps between them stay fixed.
            BG2.transform.position = new Vector3(BG2.transform.position.x - Speed * _offset, BG2.transform.position.y, 0);
            BG3.transform.position = new Vector3(BG3.transform.position.x - Speed * _offset, BG3.transform.position.y, 0);
            // Check if the 1st Background is out of Camera (to the Left)
            if (BG1.transform.position.x < Bottom_Left_Screen.x - BG_Width)
            {
                // Move it to the right of 2nd Background
                BG1.transform.position = new Vector3(BG2.transform.position.x - 0.05f + BG_Width * 2, BG2.transform.position.y, 0);
            }
            // Check if the 2nd Background is out of Camera (to the Left)
            if (BG2.transform.position.x < Bottom_Left_Screen.x - BG_Width)
            {
                // Move it to the right of 3rd Background
                BG2.transform.position = new Vector3(BG3.transform.position.x - 0.05f + BG_Width * 2, BG3.transform.position.y, 0);
            }
            // Each tile that leaves the screen is placed two widths to the right of the tile it
            // used to follow, which closes the loop 1→2→3→1. The 0.05 overlap hides seams. With
            // BG_Width = 20 and BG3 at x = 5, BG1 moves to 44.95.
            if (BG3.transform.position.x < Bottom_Left_Screen.x - BG_Width)
            {
                // Move it to the right of 1st Background
                BG3.transform.position = new Vector3(BG1.transform.position.x - 0.05f + BG_Width * 2, BG1.transform.position.y, 0);
            }
        }
    }
}
