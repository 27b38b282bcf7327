/*
 * Drives one scrolling enemy. Each frame it drifts left at the shared parallax speed, starts its
 * attack once when the player comes within range ahead of it, and removes itself after passing the
 * left side of the view. Death is the entry point for a kill: it marks the enemy, disables its hit
 * collider, bumps the combo counter on the object tagged Hit, adds to the kill and coin totals in
 * GameManager, and plays a death effect chosen by _iTypeOfEnemy. Update does not call the public
 * effect, sound and bullet methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    /// <summary>
    /// Selects the branch in AnimationDieEnemy, Effect, OnBecameVisible and EffectEnemyActive; a
    /// value with no case there gets no sound or effect.
    /// </summary>
    public int _iTypeOfEnemy;
    public Collider2D AttackEnemy;
    /// <summary>
    /// Horizontal gap in world units at which the attack starts; with 3, an enemy at x=5 attacks
    /// once the player passes x=2.
    /// </summary>
    public float _fDistance = 3;
    public GameObject Enemy, vetchem;
    public GameObject EffectEnemyDie;
    public GameObject EffectEnemy2;
    public Animator animator;
    public Transform BulletPos;
    public float _fOffsetX, _fSpeed;
    public bool _bIsAttack;
    public bool _bIsDie;
    /// <summary>
    /// World x of the right screen edge, set in Start; its negative minus _fOffsetX marks where the
    /// enemy is destroyed.
    /// </summary>
    float _fMaxWidth;
    public GameObject danQuai2, effectBlade, effectTrap;
    bool isCombo;
    // Use this for initialization
    void Start()
    {
        // Converts the top-right screen pixel to world space, so the despawn bound follows the
        // screen's aspect and the camera's size.
        Vector3 upperCorner = new Vector3(Screen.width, Screen.height, 0.0f);
        Vector3 targetWidth = Camera.main.ScreenToWorldPoint(upperCorner);
        _fMaxWidth = targetWidth.x;
        // A speed of 0 set in the inspector stays 0, so that enemy never moves; any other value is
        // replaced by the shared parallax speed so it keeps pace with the background.
        if (_fSpeed != 0)
            _fSpeed = Parallax.Speed;
    }

    // Update is called once per frame
    void Update()
    {

        // Read again each frame, so later changes to Parallax.Speed also reach enemies that are
        // already moving.
        if (_fSpeed != 0)
            _fSpeed = Parallax.Speed;

        // Positive while the enemy is to the right of (ahead of) the player.
        float x = transform.position.x - PlayerController.instance.transform.position.x;

        if (!_bIsAttack && x < _fDistance)
        {
            // The range test alone also passes for enemies behind the player, where x is negative;
            // this check keeps those from attacking. Nothing here clears _bIsAttack, so the
            // trigger fires at most once per enemy unless other code resets it.
            if (transform.position.x > PlayerController.instance.transform.position.x && !_bIsDie)
            {
                _bIsAttack = true;
                if (animator != null)
                {
                    
                    EffectEnemyActive();
                    animator.SetTrigger("Attack");
                }

            }

        }
        // Movement and despawn both stop while the game is over, leaving enemies frozen in place.
        if (!PlayerController.instance._bIsGameOver)
        {
            // With _fMaxWidth 8 and _fOffsetX 2, the enemy keeps moving until its x is at or below
            // -10 and is destroyed on that frame; at speed 4 and 60 frames per second it moves
            // about 0.067 units per frame.
            if (transform.position.x > -_fMaxWidth - _fOffsetX)
            {
                transform.Translate(Vector3.left * _fSpeed* Time.deltaTime);
            }
            else
            {
                Destroy(gameObject);
            }
        }

    }
    public void Quai1Cua() {
        AudioSource.PlayClipAtPoint(Resources.Load("SOUNDS/CuaMay") as AudioClip, transform.position);
    }
    /// <summary>
    /// Tags the object Finish on every call, but the _bIsDie guard lets the kill, combo and coin
    /// steps run only once, even if Death is called repeatedly.
    /// </summary>
    public void Death()
    {
        gameObject.tag = "Finish";
        if (!_bIsDie)
        {
            if (AttackEnemy != null)
            {
                // Turns off the attack collider so a dying enemy can no longer hit.
                AttackEnemy.enabled = false;

            }
            StartCoroutine(IEvetchem());
            _bIsDie = true;
            isCombo =  true;
            
            // Finds the combo display by tag; ActiveHit raises its hit count and also adds that
            // count to iCoin, so a kill yields that bonus plus the random reward below. If no
            // object has the Hit tag, the lookup returns null and this line throws.
            GameObject.FindGameObjectWithTag("Hit").GetComponent<HitDamage>().ActiveHit();
            AnimationDieEnemy();
            GameManager.GetInstance().iCountEnemyKilled++;
            // Random.Range with int arguments excludes the upper bound, so this adds 2, 3 or 4
            // coins.
            GameManager.GetInstance().iCoin += Random.Range(2, 5);
        }
    }
    /// <summary>
    /// Spawns a blade effect at the given point, parented to the enemy so it moves along with it,
    /// and destroys it after 2 seconds.
    /// </summary>
    public void InstanceEffect(Vector3 pos)
    {
        GameObject effect = Instantiate(effectBlade,pos, transform.rotation) as GameObject;
        effect.transform.parent = gameObject.transform;
        AudioSource.PlayClipAtPoint(Resources.Load("SOUNDS/ChemVaoXuong") as AudioClip, transform.position);
        Destroy(effect, 2);
    }
    void AnimationDieEnemy()
    {
        gameObject.tag = "Finish";
        // With no animator, no type plays any death visuals or sound.
        if (animator != null)
        {
            switch (_iTypeOfEnemy)
            {
                case 0:
                    AudioSource.PlayClipAtPoint(Resources.Load("SOUNDS/ChemVaoXuong") as AudioClip, transform.position);
                    EffectEnemyDie.SetActive(true);
                    animator.SetTrigger("Die");
                    break;
                case 1:
                    // Type 1 gets an effect scaled to 1.5 and hides its Enemy object and attack
                    // effect instead of triggering a Die animation.
                    GameObject effect = Instantiate(effectBlade, transform.position, transform.rotation) as GameObject;
                    effect.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    effect.transform.parent = gameObject.transform;
                    AudioSource.PlayClipAtPoint(Resources.Load("SOUNDS/ChemVaoXuong") as AudioClip, transform.position);
                    Destroy(effect, 2);
                    Enemy.SetActive(false);
                    EffectEnemy2.SetActive(false);
                    EffectEnemyDie.SetActive(true);
                    break;
                case 2:
                    EffectEnemy2.SetActive(true);
                    EffectEnemyDie.SetActive(true);
                    AudioSource.PlayClipAtPoint(Resources.Load("SOUNDS/pigDie") as AudioClip, transform.position);
                    animator.SetTrigger("Die");
                    break;
                case 3:
                    AudioSource.PlayClipAtPoint(Resources.Load("SOUNDS/pigRedDie") as AudioClip, transform.position);
                    animator.SetTrigger("Die");
                    break;
                case 4:
                    // Types 4 and 9 place the effect 1 unit above the pivot; only type 4 also
                    // shows EffectEnemyDie.
                    GameObject effect4 = Instantiate(effectBlade, new Vector3(transform.position.x, transform.position.y + 1.0f, transform.position.z), transform.rotation) as GameObject;
                    effect4.transform.parent = gameObject.transform;
                    AudioSource.PlayClipAtPoint(Resources.Load("SOUNDS/ChemVaoXuong") as AudioClip, transform.position);
                    Destroy(effect4, 2);

                    animator.SetTrigger("Die");
                    EffectEnemyDie.SetActive(true);
                    break;
                case 9:
                    GameObject effect9 = Instantiate(effectBlade, new Vector3(transform.position.x, transform.position.y + 1.0f, transform.position.z), transform.rotation) as GameObject;
                    effect9.transform.parent = gameObject.transform;
                    AudioSource.PlayClipAtPoint(Resources.Load("SOUNDS/ChemVaoXuong") as AudioClip, transform.position);
                    Destroy(effect9, 2);
                    animator.SetTrigger("Die");
                    break;
            }
        }
    }

    /// <summary>
    /// Types 6, 11 and 12 share the same trap effect, which is parented to the enemy and removed
    /// after 1 second.
    /// </summary>
    public void Effect()
    {
        switch (_iTypeOfEnemy)
        {
            case 6:
                GameObject effect6 = Instantiate(effectTrap, transform.position, transform.rotation) as GameObject;
                effect6.transform.parent = gameObject.transform;
                AudioSource.PlayClipAtPoint(Resources.Load("SOUNDS/ChemVaoXuong") as AudioClip, transform.position);
                Destroy(effect6, 1);
                break;
            
            case 11:
                GameObject effect11 = Instantiate(effectTrap, transform.position, transform.rotation) as GameObject;
                effect11.transform.parent = gameObject.transform;
                AudioSource.PlayClipAtPoint(Resources.Load("SOUNDS/ChemVaoXuong") as AudioClip, transform.position);
                Destroy(effect11, 1);
                break;
            case 12:
                GameObject effect12 = Instantiate(effectTrap, transform.position, transform.rotation) as GameObject;
                effect12.transform.parent = gameObject.transform;
                AudioSource.PlayClipAtPoint(Resources.Load("SOUNDS/ChemVaoXuong") as AudioClip, transform.position);
                Destroy(effect12, 1);
                break;
        }
    }

    /// <summary>
    /// Unity calls this when any camera starts rendering the enemy; only types 2 and 3 react.
    /// </summary>
    void OnBecameVisible()
    {
        switch (_iTypeOfEnemy)
        {

            case 2:
                AudioSource.PlayClipAtPoint(Resources.Load("SOUNDS/pigVisible") as AudioClip, transform.position);
                break;
            case 3:
                AudioSource.PlayClipAtPoint(Resources.Load("SOUNDS/pigVisible") as AudioClip, transform.position);
                break;
        }
    }
    public void FireBullet()
    {
        // Two bullets start from the same point with speeds 1.0 and 1.15, so they spread apart as
        // they travel.
        GameObject bullet1 = Instantiate(danQuai2, transform.position, transform.rotation) as GameObject;
        bullet1.GetComponent<BulletController>().speed = 1.0f;
        GameObject bullet2 = Instantiate(danQuai2, transform.position, transform.rotation) as GameObject;
        bullet2.GetComponent<BulletController>().speed = 1.15f;
        AudioSource.PlayClipAtPoint(Resources.Load("SOUNDS/SkullFire") as AudioClip, transform.position);
    }

    /// <summary>
    /// Only type 1 shows EffectEnemy2 when its attack starts; its death branch hides it again.
    /// </summary>
    void EffectEnemyActive()
    {
        switch (_iTypeOfEnemy)
        {
            case 1:
                EffectEnemy2.SetActive(true);
                break;

        }
    }
    void EffectEnemyUnActive()
    {
        switch (_iTypeOfEnemy)
        {
            case 1:
                EffectEnemy2.SetActive(false);
                break;

        }
    }

    /// <summary>
    /// Shows vetchem for 0.2 seconds of scaled time, then hides it.
    /// </summary>
    IEnumerator IEvetchem()
    {

        vetchem.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        vetchem.SetActive(false);
    }

    public void bullet4()
    {
        // Loads the prefab named bullet4 from Resources on each call and spawns it at BulletPos
        // with no rotation.
        Instantiate(Resources.Load<GameObject>("bullet4"), BulletPos.position, Quaternion.identity);

    }
}
