using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public static PlayerController instance;
    public bool _bIsGameOver;
    public GameObject gameOver;
    // How far ahead a slash reaches.
    public float _fReach = 4;
    float _fMeter;

    void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (_bIsGameOver)
            return;

        // The score is the distance run at the scroll speed, added in whole units.
        _fMeter += Parallax.Speed * Time.deltaTime;
        GameManager.GetInstance().iMeter += (int)_fMeter;
        _fMeter -= (int)_fMeter;

        // A touch slashes every living enemy within reach ahead; taps on the pause panel do not.
        if (Input.GetMouseButtonDown(0) && !GameManager.GetInstance().isPause)
        {
            foreach (EnemyController enemy in FindObjectsOfType<EnemyController>())
            {
                float x = enemy.transform.position.x - transform.position.x;
                if (!enemy._bIsDie && x >= 0 && x < _fReach)
                    enemy.Death();
            }
        }
    }

    // Attack colliders and bullets are tagged "Enemy"; the first to touch the player ends the run.
    void OnTriggerEnter2D(Collider2D other)
    {
        if (!_bIsGameOver && other.gameObject.tag == "Enemy")
        {
            _bIsGameOver = true;
            gameOver.SetActive(true);
        }
    }
}
