/*
 * Runs the pause panel. Each time the panel is enabled, it marks the game paused and saves the
 * coins earned since the last save into the stored total. Resume and close hide the panel and set
 * Time.timeScale back to 1; restart and home also reload GamePlay and reset the run counters. The
 * music and sound buttons flip flags in GameManager and show a v or x sprite.
 */
using UnityEngine;

public class PauseController : MonoBehaviour {

    int _iTotalCoin;
    public tk2dTextMesh txtTotalCoin;


    public tk2dSprite spriteSound;
    public tk2dSprite spriteMusic;


    // Use this for initialization
    void Start()
    {
        // Sets the toggle sprites from the current flags, which GameManager keeps across scenes.
        if (GameManager.GetInstance().isMusic)
        {
            spriteMusic.SetSprite("v");
        }
        else
        {
            spriteMusic.SetSprite("x");
        }

        if (GameManager.GetInstance().isSound)
        {
            spriteSound.SetSprite("v");
        }
        else
        {
            spriteSound.SetSprite("x");
        }
    }

    void OnEnable()
    {
        GameManager.GetInstance().isPause = true;

        // Ensures the key exists before it is loaded.
        if (!ES2.Exists(GameManager.GetInstance().TOTAL_COIN_KEY))
        {
            ES2.Save<int>(0, GameManager.GetInstance().TOTAL_COIN_KEY);
        }

        // Adds the coins gained since they were last saved to the saved total at each opening.
        _iTotalCoin = ES2.Load<int>(GameManager.GetInstance().TOTAL_COIN_KEY) + GameManager.GetInstance().iCoin - GameManager.GetInstance().iCoinSaved;
        // Marking iCoin as saved means a later pause, or the game-over panel, adds only coins
        // gained after this point. For example, with iCoin 10 and iCoinSaved 4, this adds 6 now,
        // and another pause at iCoin 10 adds 0.
        GameManager.GetInstance().iCoinSaved = GameManager.GetInstance().iCoin;
        txtTotalCoin.text = _iTotalCoin.ToString();
        txtTotalCoin.Commit();

        ES2.Save<int>(_iTotalCoin, GameManager.GetInstance().TOTAL_COIN_KEY);
    }

    // Update is called once per frame
    void Update () {
	
	}

    public void closePause()
    {
        GameManager.GetInstance().isPause = false;

        gameObject.SetActive(false);
        // Sets time back to normal so gameplay continues after the panel closes.
        Time.timeScale = 1.0f;
    }

    public void Restart()
    {
        GameManager.GetInstance().isPause = false;

        if (AdsController.banner1 != null)
        {
            AdsController.banner1.Hide();
        }

        // Time scale is set here too, because Time.timeScale is global and keeps its value into
        // the reloaded scene.
        Application.LoadLevel("GamePlay");
        gameObject.SetActive(false);
        Time.timeScale = 1.0f;

        GameManager.GetInstance().ResetVariable();
    }

    public void Home()
    {
        GameManager.GetInstance().isPause = false;

        if (AdsController.banner1 != null)
        {
            AdsController.banner1.Hide();
        }

        Application.LoadLevel("GamePlay");
        gameObject.SetActive(false);
        Time.timeScale = 1.0f;

        GameManager.GetInstance().ResetVariable();
    }

    public void Resume()
    {
        GameManager.GetInstance().isPause = false;

        gameObject.SetActive(false);
        Time.timeScale = 1.0f;
    }

    public void MusicBtn()
    {
        AudioSource.PlayClipAtPoint(Resources.Load("SOUNDS/CLICK") as AudioClip, transform.position);
        // Only the flag and its sprite change here.
        GameManager.GetInstance().isMusic = !GameManager.GetInstance().isMusic;
        if (GameManager.GetInstance().isMusic)
        {
            spriteMusic.SetSprite("v");
        }
        else
        {
            spriteMusic.SetSprite("x");
        }
    }

    public void SoundBtn()
    {
        AudioSource.PlayClipAtPoint(Resources.Load("SOUNDS/CLICK") as AudioClip, transform.position);
        GameManager.GetInstance().isSound = !GameManager.GetInstance().isSound;
        if (GameManager.GetInstance().isSound)
        {
            spriteSound.SetSprite("v");
        }
        else
        {
            spriteSound.SetSprite("x");
        }
    }
}
