using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine stand-in is static: each test loads the GamePlay scene the example builds, with its own save file.
public class GameTests
{
    static GameManager Game => GameManager.GetInstance();
    static AndroidAdMobController AdMob => SA_Singleton<AndroidAdMobController>.instance;

    public GameTests()
    {
        // A new file for each test keeps saved values such as best_score and total_coin from
        // reaching the next test.
        ES2.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".es2");
        // These statics outlive a scene, so they go back to defaults before Scene.Load builds
        // objects that read them. Clearing AudioSource.played lets sound assertions see only this
        // test's sounds.
        Game.ResetVariable();
        Game.isMusic = Game.isSound = true;
        Game.isPause = false;
        GameOverController.showAds = 0;
        Time.timeScale = 1;
        UniRate.Instance.answer = null;
        AudioSource.played.Clear();
        Scene.Load();
    }

    /// <summary>
    /// Gives null once an object is destroyed, which is how tests check despawning; Get on such a
    /// name throws.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name);
    static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();
    static float X(string name) => Find(name).transform.position.x;
    /// <summary>
    /// Reads the committed text, so a text that was set but not yet committed does not show.
    /// </summary>
    static string Shown(string name) => Get<tk2dTextMesh>(name).shown;

    static void Send(string name, string method)
    {
        // The call runs inside one engine step, and the test fails at once if SendAll returns
        // false.
        Engine.Step(() => Assert.True(Engine.SendAll(Find(name), method)));
    }

    static void Tap()
    {
        Engine.Touch();
        Engine.Step();
    }

    // Enemy0 reaches the player 3.76 s into a run; a tap at 3.42 s slashes it, and Enemy1 ends the run at 5.76 s.
    static void RunUntilGameOver(bool killFirst)
    {
        // Stopping at 3.4 s puts the tap's step at about 3.42 s, before Enemy0 reaches the player.
        // The further 4 s go past 5.76 s, so the run ends either way.
        Engine.Run(3.4f);
        if (killFirst) Tap();
        Engine.Run(4);
    }

    static void AssertHaltsAtGameOver(string name)
    {
        RunUntilGameOver(false);
        float x = X(name);
        Engine.Run(1);
        Assert.Equal(x, X(name));
    }

    [Fact]
    public void BackgroundTilesScrollWrapTwoWidthsOnAndHaltAtGameOver()
    {
        Parallax parallax = Get<Parallax>("Parallax");
        Engine.Step();
        Assert.Equal(-0.08f, parallax.BG1.transform.position.x, 3);
        // Once BG1 is placed past its wrap point, one step should put it 40 units right of BG2,
        // less 0.05.
        parallax.BG1.transform.position = new Vector3(-28.95f, 0, 0);
        Engine.Step();
        Assert.Equal(X("BG2") - 0.05f + 40, X("BG1"), 3);

        AssertHaltsAtGameOver("BG3");
    }

    [Fact]
    public void SceneryAndPlatformAreDestroyedPastTheirEdgesAndHaltAtGameOver()
    {
        Engine.Step();
        // At x -11.01 the flower should be gone after one step, while the platform only moves
        // 0.08, to -11.09; it goes only once it is placed at -21.01.
        Find("Flower").transform.position = new Vector3(-11.01f, -3, 0);
        Find("Platform").transform.position = new Vector3(-11.01f, 1, 0);
        Engine.Step();
        Assert.Null(Find("Flower"));
        Assert.Equal(-11.09f, X("Platform"), 3);
        Find("Platform").transform.position = new Vector3(-21.01f, 1, 0);
        Engine.Step();
        Assert.Null(Find("Platform"));

        Scene.Load();
        AssertHaltsAtGameOver("Flower");
    }

    [Fact]
    public void EnemiesApproachAttackOnceWhileAheadAndAliveAndDespawn()
    {
        Engine.Run(3.6f);
        Assert.Equal(6, X("Trap"));
        // Enemy0 starts at 12 and moves 0.08 per step, so after the 180 steps of this run it
        // should be at 12 - 14.4 = -2.4.
        Assert.Equal(12 - 0.08f * 180, X("Enemy0"), 2);
        // Enemy0 should have a single Attack trigger, and the trap, which stays at 6, has not
        // attacked.
        Assert.Equal(new[] { "Attack" }, Get<Animator>("Enemy0").triggers);
        Assert.False(Get<EnemyController>("Trap")._bIsAttack);

        Scene.Load();
        Engine.Run(3.4f);
        // The first tap kills Enemy0 at about 3.42 s. The second, near 5.34 s, kills Enemy1 before
        // its 5.76 s attack. Enemy0 has despawned 0.6 s later, and the run goes on.
        Tap();
        Engine.Run(1.9f);
        Tap();
        Assert.Equal(new[] { "Die" }, Get<Animator>("Enemy0").triggers);
        Assert.DoesNotContain("Attack", Get<Animator>("Enemy1").triggers);
        Engine.Run(0.6f);
        Assert.Null(Find("Enemy0"));
        Assert.False(PlayerController.instance._bIsGameOver);
        Assert.Contains("pigVisible", AudioSource.played);
    }

    [Fact]
    public void TypeOneShowsItsGlowWhenItAttacks()
    {
        Engine.Run(3.4f);
        Tap();
        Engine.Run(2.2f);
        Assert.True(Get<EnemyController>("Enemy1").EffectEnemy2.activeSelf);
    }

    [Fact]
    public void SlashKillsEnemyInReachOnceAndPays()
    {
        Engine.Run(3.4f);
        Tap();
        EnemyController enemy = Get<EnemyController>("Enemy0");
        // A killed enemy is retagged Finish and AttackEnemy is disabled; vetchem shows and hides
        // again within 0.3 s.
        Assert.Equal("Finish", enemy.gameObject.tag);
        Assert.False(enemy.AttackEnemy.enabled);
        Assert.True(enemy.vetchem.activeSelf);
        Assert.True(enemy.EffectEnemyDie.activeSelf);
        Assert.Contains("ChemVaoXuong", AudioSource.played);
        Assert.Equal(1, Game.iCountEnemyKilled);
        Assert.InRange(Game.iCoin, 3, 5);
        Assert.False(Get<EnemyController>("Enemy1")._bIsDie);
        Engine.Run(0.3f);
        Assert.False(enemy.vetchem.activeSelf);

        // With the tag put back to Enemy, a second Death must change neither the kill count nor
        // the coins.
        int coins = Game.iCoin;
        enemy.gameObject.tag = "Enemy";
        enemy.Death();
        Assert.Equal("Finish", enemy.gameObject.tag);
        Assert.Equal(1, Game.iCountEnemyKilled);
        Assert.Equal(coins, Game.iCoin);
    }

    [Fact]
    public void DeathVisualsAndSoundsFollowTheEnemyType()
    {
        Engine.Step();
        AudioSource.played.Clear();
        // The four deaths should give three sounds, in the listed order. Enemy1 hides its body and
        // glow and shows its death effect with no Die trigger. Enemy3 gets Die, and the trap shows
        // no death effect.
        foreach (string name in new[] { "Trap", "Enemy1", "Enemy2", "Enemy3" }) Get<EnemyController>(name).Death();
        Assert.Equal(new[] { "ChemVaoXuong", "pigDie", "pigRedDie" }, AudioSource.played);
        EnemyController one = Get<EnemyController>("Enemy1");
        Assert.False(one.Enemy.activeSelf);
        Assert.False(one.EffectEnemy2.activeSelf);
        Assert.True(one.EffectEnemyDie.activeSelf);
        Assert.Equal(1.5f, Find("Blade(Clone)").transform.localScale.x);
        Assert.True(Get<EnemyController>("Enemy2").EffectEnemy2.activeSelf);
        Assert.Empty(Get<Animator>("Enemy1").triggers);
        Assert.Equal(new[] { "Die" }, Get<Animator>("Enemy3").triggers);
        Assert.False(Get<EnemyController>("Trap").EffectEnemyDie.activeSelf);
        Assert.Equal(4, Game.iCountEnemyKilled);
    }

    [Fact]
    public void AnimationEventsFireSpreadingBulletsAndSpawnEffectsThatExpire()
    {
        Engine.Step();
        EnemyController trap = Get<EnemyController>("Trap");
        trap.FireBullet();
        trap.bullet4();
        Assert.Equal(trap.BulletPos.position.x, X("bullet4(Clone)"));
        Engine.Run(0.5f);
        float[] bullets = Engine.objects.Where(g => g.name == "Bullet(Clone)").Select(g => g.transform.position.x).ToArray();
        // The two Bullet clones should be 0.15 × 4 × 0.5 = 0.3 apart in x after 0.5 s.
        Assert.Equal(0.15f * 4 * 0.5f, Math.Abs(bullets[0] - bullets[1]), 2);
        Engine.Run(1.9f);
        Assert.True(PlayerController.instance._bIsGameOver);

        AudioSource.played.Clear();
        // These calls should play ChemVaoXuong twice and CuaMay once and parent the Blade clone to
        // the trap. The Trap clone is gone by 1.1 s; the Blade is still there then but gone a
        // second later.
        trap.InstanceEffect(new Vector3(6, -1, 0));
        trap.Effect();
        Get<EnemyController>("Enemy0").Effect();
        trap.Quai1Cua();
        Assert.Equal(new[] { "ChemVaoXuong", "ChemVaoXuong", "CuaMay" }, AudioSource.played);
        Assert.Equal(trap.transform, Find("Blade(Clone)").transform.parent);
        Assert.Single(Engine.objects, g => g.name == "Trap(Clone)");
        Engine.Run(1.1f);
        Assert.Null(Find("Trap(Clone)"));
        Assert.NotNull(Find("Blade(Clone)"));
        Engine.Run(1);
        Assert.Null(Find("Blade(Clone)"));
    }

    [Fact]
    public void ComboCountsKillsInsideTheWindowAndResetsAfter()
    {
        Engine.Run(3.4f);
        Tap();
        tk2dTextMesh hit = Get<tk2dTextMesh>("Hit");
        // A kill shows the count at scale 1.4, which is back to 1 within 0.12 s.
        Assert.Equal("1hits!", hit.shown);
        Assert.Equal(1.4f, hit.scale.x);
        Engine.Run(0.12f);
        Assert.Equal(1, hit.scale.x);
        // The tap near 5.34 s still falls inside the combo window, giving 2hits! and total coins
        // of 7 to 11. After 2.1 s more, the text is hidden and the count is back to 0.
        Engine.Run(1.8f);
        Tap();
        Assert.Equal("2hits!", hit.shown);
        Assert.InRange(Game.iCoin, 2 + 2 + 1 + 2, 4 + 4 + 1 + 2);
        Assert.True(hit.color.a < 1);
        Assert.True(Get<MeshRenderer>("Hit").enabled);
        Engine.Run(2.1f);
        Assert.False(Get<MeshRenderer>("Hit").enabled);
        Assert.Equal(0, Get<HitDamage>("Hit").indexHit);
    }

    [Fact]
    public void GameOverCountsUpSavesTotalAndBestOnceAndRetryResets()
    {
        Engine.Step();
        Assert.True(AdsController.banner1.visible);
        RunUntilGameOver(true);
        Assert.False(AdsController.banner1.visible);
        int coins = Game.iCoin;
        Assert.Equal("Score: 23", Shown("Score"));
        Assert.Equal("Kill: 1", Shown("Kill"));
        Assert.Equal("Coin: " + coins, Shown("Coin"));
        // Best shows the previous best, 0, even though best_score is already saved as 23.
        Assert.Equal("Best: 0", Shown("Best"));
        Assert.Equal(coins.ToString(), Shown("TotalCoin"));
        Assert.Equal(23, ES2.Load<int>("best_score"));
        Find("GameOver").SetActive(false);
        Find("GameOver").SetActive(true);
        Engine.Step();
        Assert.Equal(coins, ES2.Load<int>("total_coin"));

        // Retry should zero meter, coins and kills and clear game over. The next game over then
        // shows the saved 23 as Best, and Home puts Enemy0 back at 12.
        Send("GameOver", "OnClickRetry");
        Assert.Equal(0, Game.iMeter + Game.iCoin + Game.iCountEnemyKilled);
        Assert.False(PlayerController.instance._bIsGameOver);
        RunUntilGameOver(false);
        Assert.Equal("Best: 23", Shown("Best"));
        Assert.Equal(23, ES2.Load<int>("best_score"));
        Send("GameOver", "OnClickHome");
        Assert.Equal(12, X("Enemy0"));
    }

    [Fact]
    public void RatingPromptAtThirdShowingUntilRatedAndInterstitialAtFourthUnlessAdsOff()
    {
        UniRate.Instance.answer = "remind";
        int prompts = UniRate.Instance.prompts, ads = AdMob.interstitialsShown;
        for (int run = 1; run <= 4; run++)
        {
            RunUntilGameOver(false);
            // With "remind", the prompt count stays 0 for runs 1 and 2 and is 1 from run 3 on. The
            // four closes bring a single interstitial.
            Assert.Equal(run >= 3 ? 1 : 0, UniRate.Instance.prompts - prompts);
            Send("GameOver", "OnClickClose");
        }
        Assert.Equal(ads + 1, AdMob.interstitialsShown);

        // With "rate" and Ads saved as 1, eight more retries bring one more prompt, save isRate
        // and add no interstitial.
        UniRate.Instance.answer = "rate";
        ES2.Save<int>(1, "Ads");
        for (int run = 1; run <= 8; run++)
        {
            RunUntilGameOver(false);
            Send("GameOver", "OnClickRetry");
        }
        Assert.Equal(2, UniRate.Instance.prompts - prompts);
        Assert.Equal(1, ES2.Load<int>("isRate"));
        Assert.Equal(ads + 1, AdMob.interstitialsShown);
    }

    [Fact]
    public void PauseFreezesTogglesAndRestartsOrResumes()
    {
        Engine.Run(3.4f);
        // While paused, time scale is 0, so during the next second Enemy0 neither moves nor dies
        // from the tap.
        Send("PauseButton", "OnClickPause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Game.isPause);
        float x = X("Enemy0");
        Tap();
        Engine.Run(1);
        Assert.Equal(x, X("Enemy0"));
        Assert.False(Get<EnemyController>("Enemy0")._bIsDie);
        Assert.Equal("v", Get<tk2dSprite>("Music").spriteName);
        // Each button turns its sprite from v to x, and MusicBtn also clears isMusic; a second
        // MusicBtn gives v again.
        Send("Pause", "MusicBtn");
        Send("Pause", "SoundBtn");
        Assert.Equal("x", Get<tk2dSprite>("Music").spriteName);
        Assert.Equal("x", Get<tk2dSprite>("Sound").spriteName);
        Assert.False(Game.isMusic);
        Send("Pause", "MusicBtn");
        Assert.Equal("v", Get<tk2dSprite>("Music").spriteName);
        Send("Pause", "Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find("Pause").activeSelf);
        Assert.False(Game.isPause);

        // Coins won after the first pause are saved at the next one, and not again at game over.
        Tap();
        int coins = Game.iCoin;
        Assert.True(coins > 0);
        Send("PauseButton", "OnClickPause");
        Assert.Equal(coins.ToString(), Shown("PauseTotalCoin"));
        // Restart resets time scale, Enemy0's position and the meter. total_coin keeps the coins
        // saved at this pause.
        Send("Pause", "Restart");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(12, X("Enemy0"));
        Assert.Equal(0, Game.iMeter);
        Assert.Equal(coins, ES2.Load<int>("total_coin"));

        // After a pause and resume in this run, game over should leave total_coin holding both
        // runs' coins.
        Engine.Run(3.4f);
        Tap();
        Send("PauseButton", "OnClickPause");
        Send("Pause", "Resume");
        Engine.Run(4);
        Assert.Equal(coins + Game.iCoin, ES2.Load<int>("total_coin"));
    }

    [Fact]
    public void SortingLayersAreSetOnStart()
    {
        Engine.Step();
        Assert.Equal(("Mid", 20), (Get<Renderer>("Ground").sortingLayerName, Get<Renderer>("Ground").sortingOrder));
        Assert.Equal(("Back", 5), (Get<Renderer>("Dust").sortingLayerName, Get<Renderer>("Dust").sortingOrder));
        Assert.Equal(("Force", 20), (Get<Renderer>("Sparks").sortingLayerName, Get<Renderer>("Sparks").sortingOrder));
    }
}
