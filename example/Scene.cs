// The host's part: builds the GamePlay scene, as the engine would load it from the scene file, with the
// prefabs and sound clips of the Resources folders. Registered so that Application.LoadLevel reloads it.
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// Each name becomes a clip under SOUNDS/ in Build; AudioSource.PlayClipAtPoint throws on a
    /// null clip, so a name missing here fails when it is played.
    /// </summary>
    static readonly string[] Sounds = { "CuaMay", "ChemVaoXuong", "pigDie", "pigRedDie", "pigVisible", "SkullFire", "CLICK" };

    /// <summary>
    /// Registering comes first because Engine.Load looks the level up by name.
    /// </summary>
    public static void Load()
    {
        Engine.Register("GamePlay", Build);
        Engine.Load("GamePlay");
    }

    /// <summary>
    /// Position is set before the parent, and setting a parent moves nothing, so x and y are world
    /// coordinates whether or not a parent is given.
    /// </summary>
    static GameObject Make(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        go.transform.parent = parent?.transform;
        return go;
    }

    /// <summary>
    /// Placed on its parent and left inactive, so its scripts wake only when something activates
    /// it.
    /// </summary>
    static GameObject Hidden(string name, GameObject parent)
    {
        GameObject go = Make(name, parent.transform.position.x, parent.transform.position.y, parent);
        go.SetActive(false);
        return go;
    }

    static BoxCollider2D Box(GameObject go, float width, float height)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    /// <summary>
    /// Built at the origin, then taken out of the scene so that only Instantiate copies of it run;
    /// speed scales the scroll speed, so bullet4 at 1 moves left at that speed and the enemy's
    /// Bullet at 0 stays put.
    /// </summary>
    static GameObject Bullet(string name, float speed)
    {
        GameObject bullet = Make(name, 0, 0, null, "Enemy");
        bullet.AddComponent<MeshRenderer>();
        Box(bullet, 0.5f, 0.5f);
        bullet.AddComponent<BulletController>().speed = speed;
        Engine.Prefab(bullet);
        return bullet;
    }

    static GameObject Effect(string name)
    {
        GameObject effect = Make(name, 0, 0);
        effect.AddComponent<MeshRenderer>();
        Engine.Prefab(effect);
        return effect;
    }

    /// <summary>
    /// Children are made at the enemy's x and at y -2, and they move with it; the attack box is
    /// centred 1 to the left, so for Enemy0 at 12 it spans 10.5 to 11.5.
    /// </summary>
    static void Enemy(string name, int type, float x, float speed, bool animated)
    {
        GameObject go = Make(name, x, -2, null, "Enemy");
        go.AddComponent<MeshRenderer>();
        EnemyController enemy = go.AddComponent<EnemyController>();
        enemy._iTypeOfEnemy = type;
        enemy._fSpeed = speed;
        enemy._fOffsetX = 2;
        if (animated) enemy.animator = go.AddComponent<Animator>();
        enemy.Enemy = Make("Body", x, -2, go);
        enemy.vetchem = Hidden("Slash", go);
        enemy.EffectEnemyDie = Hidden("DieEffect", go);
        enemy.EffectEnemy2 = Hidden("Glow", go);
        enemy.AttackEnemy = Box(Make("Attack", x - 1, -2, go, "Enemy"), 1, 1);
        enemy.BulletPos = Make("BulletPos", x - 0.5f, -1.5f, go).transform;
        enemy.effectBlade = Effect("Blade");
        enemy.effectTrap = Effect("Trap");
        enemy.danQuai2 = Bullet("Bullet", 0);
    }

    static tk2dTextMesh Text(string name, GameObject parent) => Make(name, 0, 0, parent).AddComponent<tk2dTextMesh>();

    /// <summary>
    /// Runs while Engine.building is set, so AddComponent wakes nothing; Engine.Load wakes the
    /// active roots afterwards, so every field assigned here is in place before any Awake or
    /// OnEnable.
    /// </summary>
    static void Build()
    {
        // Resources.table is never cleared, so a reload overwrites these keys, and bullet4 gets a
        // new prefab.
        foreach (string sound in Sounds) Resources.table["SOUNDS/" + sound] = new AudioClip { name = sound };
        Resources.table["bullet4"] = Bullet("bullet4", 1);

        // The MainCamera tag is what Camera.main looks for; with size 5 on the 900 by 500 screen,
        // the view spans x from -9 to 9 and y from -5 to 5.
        Make("Main Camera", 0, 0, null, "MainCamera").AddComponent<Camera>();

        Parallax parallax = Make("Parallax", 0, 0).AddComponent<Parallax>();
        parallax.BG1 = Make("BG1", 0, 0);
        parallax.BG2 = Make("BG2", 20, 0);
        parallax.BG3 = Make("BG3", 40, 0);
        // The tiles are 20 wide and 20 apart, so they meet edge to edge.
        foreach (GameObject tile in new[] { parallax.BG1, parallax.BG2, parallax.BG3 }) Box(tile, 20, 10);

        // Inactive until the player's trigger sets it active, which is when GameOverController
        // first wakes.
        GameObject gameOver = Make("GameOver", 0, 0);
        gameOver.SetActive(false);
        GameOverController over = gameOver.AddComponent<GameOverController>();
        over.txtTotalCoin = Text("TotalCoin", gameOver);
        over.txtScore = Text("Score", gameOver);
        over.txtKill = Text("Kill", gameOver);
        over.txtCoin = Text("Coin", gameOver);
        over.txtBest = Text("Best", gameOver);
        over.shop = Make("Shop", 0, 0);
        over.shop.SetActive(false);

        // The 1 by 2 box spans x from -5.5 to -4.5 and y from -3 to -1.
        GameObject player = Make("Player", -5, -2, null, "Player");
        Box(player, 1, 2);
        player.AddComponent<PlayerController>().gameOver = gameOver;

        GameObject hit = Make("Hit", -5, 1, null, "Hit");
        hit.AddComponent<MeshRenderer>().enabled = false;
        hit.AddComponent<tk2dTextMesh>();
        hit.AddComponent<HitDamage>().time = 2;

        Enemy("Trap", 6, 6, 0, false);
        Enemy("Enemy0", 0, 12, 1, true);
        Enemy("Enemy1", 1, 20, 1, true);
        Enemy("Enemy2", 2, 28, 1, true);
        Enemy("Enemy3", 3, 36, 1, true);

        Make("Flower", 10, -3).AddComponent<HoaLaCoCay>().offsetX = 2;
        Make("Platform", 14, 1).AddComponent<OneWayPlatform>().offsetX = 2;

        GameObject ground = Make("Ground", 0, -4);
        ground.AddComponent<MeshRenderer>();
        ground.AddComponent<MySortLayer>();
        GameObject dust = Make("Dust", -5, -3);
        dust.AddComponent<ParticleSystem>();
        dust.AddComponent<Renderer>();
        MySortLayer dustLayer = dust.AddComponent<MySortLayer>();
        dustLayer.nameLayer = "Back";
        dustLayer.index = 5;
        GameObject sparks = Make("Sparks", -5, -2);
        sparks.AddComponent<ParticleSystem>();
        sparks.AddComponent<Renderer>();
        sparks.AddComponent<Particles>();

        GameObject pause = Make("Pause", 0, 0);
        pause.SetActive(false);
        PauseController pauseController = pause.AddComponent<PauseController>();
        pauseController.txtTotalCoin = Text("PauseTotalCoin", pause);
        pauseController.spriteMusic = Make("Music", 0, 0, pause).AddComponent<tk2dSprite>();
        pauseController.spriteSound = Make("Sound", 0, 0, pause).AddComponent<tk2dSprite>();
        Make("PauseButton", 8, 4).AddComponent<PauseButton>().pausePanel = pause;

        Make("Ads", 0, 0).AddComponent<AdsController>();
    }
}
