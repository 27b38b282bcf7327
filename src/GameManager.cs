/*
 * Holds the run's counters, the settings flags and the storage key names in one lazily created
 * object that every script reaches through GetInstance. It is a plain class held in a static
 * field, so its values outlive scene reloads, and the menus call ResetVariable after reloading.
 */
using UnityEngine;

public class GameManager{

    static GameManager instance;

    public bool isPause;
	public int iMeter;
    public int iCoin;
    public int iCoinSaved;
    public int iCountEnemyKilled;
    
	public string	isRate = "isRate",
					isUseSkil1 = "isUseSkill1",
            		isUseSkil2 = "isUseSkill2",
		           	isUseSkil3 = "isUseSkill3",
					skillAttackLevel = "skillAttackLevel",
					skill1Level = "skill1Level",
					skill2Level = "skill2Level",
					skill3Level = "skill3Level",
					Ads = "Ads";


    public string TOTAL_COIN_KEY = "total_coin";
    public string BEST_SCORE_KEY = "best_score";
    public string COIN_KEY = "coin";
    public bool isMusic = true;
    public bool isSound = true;

    public static GameManager GetInstance()
    {
        if (instance == null)
        {
            instance = new GameManager();
        }
        return instance;
    }

    public void ResetVariable()
    {
        iMeter = 0;
        iCoin = 0;
        iCoinSaved = 0;
        iCountEnemyKilled = 0;
    }
}
