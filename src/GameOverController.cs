/*
 * Runs the game-over panel. When the panel first starts, it adds the run's unsaved coins to the
 * stored total, counts the score, kill and coin labels up with staggered tweens, and records a new
 * best score. Each opening also advances a static counter that shows an interstitial ad on every
 * fourth opening and may ask for a rating on the third. The buttons reload the GamePlay scene or
 * switch to the shop, and the UniRate callbacks store whether rating should stop being offered.
 */
using UnityEngine;

public class GameOverController : MonoBehaviour {

    public GameObject shop;
    public tk2dTextMesh txtTotalCoin;
    public tk2dTextMesh txtScore;
    public tk2dTextMesh txtKill;
    public tk2dTextMesh txtCoin;
    public tk2dTextMesh txtBest;

    int _iTotalCoin;

    // Use this for initialization
    void Start () {
        // Creates the total-coin key with 0 before the first load.
        if(!ES2.Exists(GameManager.GetInstance().TOTAL_COIN_KEY))
        {
            ES2.Save<int>(0, GameManager.GetInstance().TOTAL_COIN_KEY);
        }

        // The run's coins not yet saved by the pause panel are added to the saved total once, when
        // the panel first starts. Start runs once per object, so showing the panel again does not
        // add them twice.
        _iTotalCoin = ES2.Load<int>(GameManager.GetInstance().TOTAL_COIN_KEY) + GameManager.GetInstance().iCoin - GameManager.GetInstance().iCoinSaved;
        // Recording iCoin as saved keeps the pause panel's identical formula from adding these
        // coins again.
        GameManager.GetInstance().iCoinSaved = GameManager.GetInstance().iCoin;
        txtTotalCoin.text = _iTotalCoin.ToString();
        txtTotalCoin.Commit();
            
        ES2.Save<int>(_iTotalCoin, GameManager.GetInstance().TOTAL_COIN_KEY);

        // Score counts up over 0.5 s, kills start as it ends and take 0.2 s, and coins start at
        // 0.7 s, so the three labels fill one after another.
        LeanTween.value(this.gameObject, update_text_score, 0.0f, GameManager.GetInstance().iMeter, 0.5f);
        LeanTween.value(this.gameObject, update_text_kill, 0.0f, GameManager.GetInstance().iCountEnemyKilled, 0.2f).setDelay(0.5f);
        LeanTween.value(this.gameObject, update_text_coin, 0.0f, GameManager.GetInstance().iCoin, 0.2f).setDelay(0.7f);

        if (!ES2.Exists(GameManager.GetInstance().BEST_SCORE_KEY))
        {
            // With no stored best, the label shows 0 and this run's distance becomes the best.
            txtBest.text = "Best: " + 0;
            txtBest.Commit();
            ES2.Save<int>(GameManager.GetInstance().iMeter, GameManager.GetInstance().BEST_SCORE_KEY);
        }
        else
        {
            // The label shows the previous best before any new record is saved, so a
            // record-breaking run displays the old value.
            txtBest.text = "Best: " + ES2.Load<int>(GameManager.GetInstance().BEST_SCORE_KEY);
            txtBest.Commit();
            if (GameManager.GetInstance().iMeter > ES2.Load<int>(GameManager.GetInstance().BEST_SCORE_KEY))
            {
                ES2.Save<int>(GameManager.GetInstance().iMeter, GameManager.GetInstance().BEST_SCORE_KEY);
            }
        }

    }


    void Update()
    {
         // Reloads the stored total every frame, so the label follows any later save to that key
         // while the panel is active.
         _iTotalCoin = ES2.Load<int>(GameManager.GetInstance().TOTAL_COIN_KEY);
        txtTotalCoin.text = _iTotalCoin.ToString();
        txtTotalCoin.Commit();

    }

    void Awake()
    {
        // Handlers are added in Awake and removed in OnDestroy, so the rating singleton holds no
        // callbacks into a destroyed panel.
        UniRate.Instance.OnUserAttemptToRate += OnUserAttemptToRate;
        UniRate.Instance.OnUserDeclinedToRate += OnUserDeclinedToRate;
        UniRate.Instance.OnUserWantReminderToRate += OnUserWantReminderToRate;
    }

    void OnDestroy()
    {
        UniRate.Instance.OnUserAttemptToRate -= OnUserAttemptToRate;
        UniRate.Instance.OnUserDeclinedToRate -= OnUserDeclinedToRate;
        UniRate.Instance.OnUserWantReminderToRate -= OnUserWantReminderToRate;
    }

    void OnUserAttemptToRate()
    {
        // Attempting or declining both store 1 under isRate, which stops the rating prompt in
        // OnEnable; asking for a reminder stores nothing, so prompts continue.
        ES2.Save<int>(1, GameManager.GetInstance().isRate);
    }

    void OnUserDeclinedToRate()
    {
        ES2.Save<int>(1, GameManager.GetInstance().isRate);
    }

    void OnUserWantReminderToRate()
    {

    }
  
    /// <summary>
    /// Static, so the count survives scene reloads and the re-creation of the panel.
    /// </summary>
    public static int showAds;
    void OnEnable()
    {
        if(AdsController.banner1 != null)
        {
            AdsController.banner1.Hide();
        }

        // Trace from 0: the first opening sets 1 and the second sets 2. The third prompts for a
        // rating if not yet rated and sets 3. The fourth shows an interstitial unless Ads holds 1,
        // then resets to 0.
        if(showAds == 3)
        {
            showAds = 0;

            if(ES2.Load<int>(GameManager.GetInstance().Ads) != 1)
                SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd();
        }
        else
        {
            if (ES2.Load<int>(GameManager.GetInstance().isRate) == 0)
            {
                if(showAds == 2)
                    UniRate.Instance.PromptIfNetworkAvailable();
            }
            showAds++;
        }

        txtTotalCoin.text = _iTotalCoin.ToString();
    }

    public void OnClickClose()
    {
        if(AdsController.banner1 != null)
        {
            AdsController.banner1.Hide();
        }

        // Application.LoadLevel takes effect after this frame, so the lines below still run; the
        // reset is needed because GameManager outlives the scene.
        Application.LoadLevel("GamePlay");
        gameObject.SetActive(false);

        GameManager.GetInstance().ResetVariable();
    }

    public void OnClickRetry()
    {
        Application.LoadLevel("GamePlay");
        gameObject.SetActive(false);

        if (AdsController.banner1 != null)
        {
            AdsController.banner1.Hide();
        }

        GameManager.GetInstance().ResetVariable();
    }

    public void OnClickShop()
    {
        // Hides this panel and shows the shop; no scene reload or counter reset happens here.
        gameObject.SetActive(false);
        shop.SetActive(true);
    }

    public void OnClickHome()
    {
        if (AdsController.banner1 != null)
        {
            AdsController.banner1.Hide();
        }

        Application.LoadLevel("GamePlay");
        gameObject.SetActive(false);

        GameManager.GetInstance().ResetVariable();
    }

    /// <summary>
    /// Tween callback; the float is truncated to an int for display.
    /// </summary>
    void update_text_score(float value)
    {
        txtScore.text = "Score: " + ((int)value);
        txtScore.Commit();
    }

    void update_text_kill(float value)
    {
        txtKill.text = "Kill: " + ((int)value);
        txtKill.Commit();
    }

    void update_text_coin(float value)
    {
        txtCoin.text = "Coin: " + ((int)value);
        txtCoin.Commit();
    }
}
