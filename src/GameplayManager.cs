using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/* 
 * 
 * 
 * This class controls the gameplays factors. Such as speed, enemy spawn, swipe evaluation.
 * This acts as a sort of a game mananger, since it controls gameplay values.
 * 
 */
public class GameplayManager : MonoBehaviour
{
    /// <summary>
    /// Game flags and coins are static, so they outlive this component. GameCoin needs instance,
    /// set in Awake, before it is assigned.
    /// </summary>
    public static GameplayManager Instance => instance;

    private static GameplayManager instance;

    public static bool IsGameOver
    {
        get => isGameOver;
        set => isGameOver = value;
    }
    /// <summary>
    /// Starts true, so Update and SpawnEnemy do nothing until a game is started.
    /// </summary>
    private static bool isGameOver = true;

    public static bool IsPaused
    {
        get => isPaused;
        set => isPaused = value;
    }
    private static bool isPaused;

    public static bool IsTutorial
    {
        get => isTutorial;
        set => isTutorial = value;
    }
    private static bool isTutorial = true;

    public static int GameCoin
    {
        get => gameCoin;
        set
        {
            gameCoin = value;
            // Every assignment fires onChangeGameCoin, including the reset to 0.
            instance.onChangeGameCoin.Invoke();
        }
    }
    private static int gameCoin;

    public bool automaticSwipe;

    public UnityEvent onChangeGameCoin;

    public UnityEvent onGameOver;

    public float timeCounter;

    private float timeCounterSpeed;

    public float maxTimeCounter;

    public float minimumTimeCounter;

    public float minimumSpeed;

    public float defaultTimeReduceMultiplier;

    private float timeReduceMultiplier;

    public float defaultTimeCounterSpeed;

    public float speedIncrease;

    public Transform[] spawnPoints;

    public Transform[] enemies;

    public Transform enemyParentHolder;

    public Transform enemyDeadHolder;

    public float playerAttackRange;

    public Sprite inRangeSprite;

    public Sprite notInRangeSprite;

    public SpriteRenderer rangeSpriteRenderer;

    public GameObject NormalViewCamera;

    public GameObject CrossViewCamera;

    private bool isOkToSpawn;

    public int dropCoinChance;

    public Transform playerRangeSprite;

    private float defaultSpawnTime = 1.0f;

    private float speedMultiplier = 1.0f;

    private void Awake()
    {
        instance = this;

        timeCounter = 200;
        
        timeCounterSpeed = defaultTimeCounterSpeed;
        
        timeReduceMultiplier = defaultTimeReduceMultiplier;

        isOkToSpawn = true;

        //Set value for player attack range base from Game Settings
        playerRangeSprite.localScale = new Vector2(playerAttackRange,playerAttackRange);
    }

    public void Update()
    {
        // if game is over, prevent enemy spawning.

        if (IsGameOver)
            return;

        // While the spawn delay runs, range and contact checks pause too, not only spawning.
        if (isOkToSpawn == false)
            return;

        if (GameCore.IsSlowMotion || IsPaused)
            return;

        if (enemyParentHolder.childCount > 0)
        {
            CheckEnemyInRange();
        }

        CheckEnemyTouchPlayer();
    }

    /// <summary>
    /// Each call starts its own coroutine, and the first to finish re-enables spawning. Calls at 0
    /// s and 1 s both resume at 2 s.
    /// </summary>
    public void AddDelaySpawn()
    {
        isOkToSpawn = false;

        StartCoroutine(DelaySpawn());
    }

    public void ChangeView()
    {
        if (CrossViewCamera.activeSelf)
        {
            CrossViewCamera.SetActive(false);

            NormalViewCamera.SetActive(true);
        }
        else
        {
            CrossViewCamera.SetActive(true);

            NormalViewCamera.SetActive(false);
        }
    }

    IEnumerator DelaySpawn()
    {
        yield return new WaitForSeconds(2.0f);

        isOkToSpawn = true;
    }

    /* function: SpawnEnemy
     * description: This function is called by EnemySpawner class. At each designated interval the enemy will be spawned.
     * At a random dataset returned from the enemy spawner algorithm, the enemy will be dispatched from a a random location
     * from the list of spawn points. It serves as pooling of enemies.
     * param: int spawnPointDice, float enemyMovementSpeed
     * return: void
     */
    public void SpawnEnemy(int spawnPointDice, float enemyMovementSpeed)
    {
        if (IsGameOver)
            return;

        if (isOkToSpawn == false)
            return;

        if (GameCore.IsSlowMotion)
            return;

        // Pooled enemies only. An empty dead holder silently drops the spawn, while EnemySpawner
        // still counts it.
        if (enemyDeadHolder.childCount <= 0)
            return;

        // Takes only the first pooled enemy. The break right after reparenting stops the loop from
        // walking a changed child list.
        foreach (Transform enemy in enemyDeadHolder)
        {
            enemy.SetParent(enemyParentHolder, false);

            // Spawn point local values are copied unchanged, so spawn points must share
            // enemyParentHolder's local space.
            enemy.localPosition = spawnPoints[spawnPointDice].transform.localPosition;

            enemy.localRotation = spawnPoints[spawnPointDice].transform.localRotation;

            // Direction comes from the spawn point's name, not its index.
            enemy.GetComponent<EnemyController>().CheckDirection(spawnPoints[spawnPointDice].name);

            enemy.GetComponent<EnemyController>().body.SetActive(true);

            enemy.GetComponent<EnemyController>().enemyDeadHolder = enemyDeadHolder;

            // GetClosestEnemy ignores this enemy until IsAlive is set.
            enemy.GetComponent<EnemyController>().IsAlive = true;

            enemy.GetComponent<EnemyController>().speed = enemyMovementSpeed;

            break;
        }
    }

    /* function: CheckEnemyInRange
     * description: This function is called by the Update function. This is the function that checks the
     * current in-alive enemy is within the player's range sprite.
     * param:
     * return: void
     */
    public void CheckEnemyInRange()
    {
        // if enemy parent holder has no child, exit
        if (enemyParentHolder.childCount <= 0)
        {
            rangeSpriteRenderer.sprite = notInRangeSprite;
            return;
        }

        Transform closestEnemy = GetClosestEnemy();

        // IsInRange returned true, so closestEnemy is not null inside this branch.
        if (IsInRange(closestEnemy))
        {
            rangeSpriteRenderer.sprite = inRangeSprite;

            if (automaticSwipe)
            {
                // Enum.Parse needs a SwipeDirection member for every CharacterDirection name;
                // otherwise it throws.
                ScreenTouchController.Instance.Slash(
                        closestEnemy.GetComponent<EnemyController>().characterDirection,
                        (SwipeDirection) System.Enum.Parse(typeof(SwipeDirection),
                            closestEnemy.GetComponent<EnemyController>().characterDirection.ToString()));
            }
        }
        else
        {
            rangeSpriteRenderer.sprite = notInRangeSprite;
        }
    }

    /* function: CheckEnemyTouchPlayer
     * description: This function is called by the Update function. This is the function that checks the 
     * currently alive enemy is within the player's touchable radius. If the enemy is within radius the function:
     * player stops, the game will be stopped and gameover screen will show.
     * param:
     * return: void
     */
    public void CheckEnemyTouchPlayer()
    {
        // if enemy parent holder has no child, exit
        if (enemyParentHolder.childCount <= 0)
            return;

        if (IsTouchingPlayer(GetClosestEnemy()))
        {
            PlayerCharacter.Instance.IsAlive = false;

            PlayerCharacter.Instance.DeathAnimation();

            // Set first so the following Update calls return early and this sequence runs once.
            IsGameOver = true;

            GameOverController.Instance.FlashEffectShow();

            ScreenTouchController.Instance.CameraShake(.2f, .4f, 20);

            StartCoroutine(DelayShowGameOverScreen());

            // Stops pending waves and returns to level 0. The spawner is not restarted here.
            EnemySpawner.Instance.Reset();
        }
    }

    public IEnumerator DelayShowGameOverScreen()
    {
        // The screen and the timer stop come 1.5 s after contact, so the timer runs until then.
        yield return new WaitForSeconds(1.5f);
        GameOverController.Instance.Show();
        MenuController.Instance.Show();

        Timer.Instance.StopCounting();
        
    }

    /* function: OnSwipe
     * description: This function is called by the ScreenTouch Controller class. It is responsible for the kill move of the game. 
     * If the enemy is not within the player's range the function exits. If there are no alive enemies, the function exits.
     * The swipe direction from the player (up, down, left right) is compared to the direction of the. If matched, this function
     * kills the enemies, adds to the score, removes the enemy from the playfield.
     * param: Swipe Direction swipeDirection (Swipe)
     * return: void
     */
    public void OnSwipe(SwipeDirection swipeDirection)
    {
        // if enemy parent holder has no child
        if (enemyParentHolder.childCount <= 0)
            return;

        if (GetClosestEnemy() == null)
            return;

        if (GetClosestEnemy().GetComponent<EnemyController>() == null)
            return;

        EnemyController enemyController = GetClosestEnemy().GetComponent<EnemyController>();

        if(enemyController == null)
            return;

        // A swipe kills only the closest living enemy, and only when the directions match and it
        // is in range. Any other swipe does nothing.
        if (CharacterDirectionToSwipeDirection(enemyController.characterDirection) == swipeDirection
            && IsInRange(enemyController.transform) == true)
        {

            if(IsTutorial)
            {
                // Switches on the prompt just shown. Each correct tutorial swipe spawns the next
                // of left, right, up and down, and the down swipe ends the tutorial and starts the
                // spawner.
                switch (TutorialManager.Instance.swipeDirection)
                {
                    case SwipeDirection.LEFT:

                        EnemySpawner.Instance.SpawnEnemyRight();

                        break;
                    case SwipeDirection.RIGHT:

                        EnemySpawner.Instance.SpawnEnemyUp();

                        break;
                    case SwipeDirection.UP:

                        EnemySpawner.Instance.SpawnEnemyDown();

                        break;
                    case SwipeDirection.DOWN:

                        TutorialManager.Instance.DoneTutorial();

                        IsTutorial = false;

                        EnemySpawner.Instance.SpawnerEngineStart();

                        break;
                    default:
                       
                        break;
                }
            }

            // enemyController was taken before the next tutorial enemy spawned, so the swiped
            // enemy is the one killed.
            KillEnemyPerks(enemyController);
        }        
    }

    /* function: KillAllEnemies
     * description: This function is called rewarded video. Run's through every enemy in the parentHolder childs, perks applied.
     * param:
     * return: void
     */
    public void KillAllEnemies()
    {
        // Every living child with an EnemyController gets the full perks, each with its own score,
        // power and coin roll.
        foreach (Transform item in enemyParentHolder)
        {
            EnemyController enemyController = item.GetComponent<EnemyController>();
            
            if(enemyController != null && enemyController.IsAlive)
            {
                KillEnemyPerks(enemyController);
            }
               
        }
    }

    /* function: KillEnemyPerks
     * description: This function applies the perks when the player kills an enemy.
     * param: EnemyController enemy - Used for getting the neccesary positions for perks.
     * return: void
     */
    private void KillEnemyPerks(EnemyController enemy)
    {
        // Cleared first so GetClosestEnemy stops choosing this enemy.
        enemy.IsAlive = false;

        enemy.DeathAnimation();

        GameCore.Player.Score++;

        PowerupController.Instance.IncreasePower();

        ScreenTouchController.Instance.CameraShake(.2f, .2f, 20);

        // Roll is 0..100 inclusive, so dropCoinChance 20 drops on 21 of 101 rolls. Slow motion
        // always drops.
        int diceSpawn = Random.Range(0, 100 + 1);

        if (diceSpawn <= dropCoinChance || GameCore.IsSlowMotion)
        {
            GameCoin++;

            // Turning it off and on restarts the particle even while it is still active from an
            // earlier kill.
            enemy.coinParticle.SetActive(false);

            enemy.coinParticle.SetActive(true);

            MAController.PlaySFX(SFXList.sfx_coinappear);
        }

        SFXEnemyDeadRandom();
    }

    private void SFXEnemyDeadRandom()
    {
        // Range excludes 6 and 9, so each kill plays one of five death sounds and one of eight cut
        // sounds.
        int death = Random.Range(1, 6);

        switch (death)
        {
            case 1:
                MAController.PlaySFX(SFXList.sfx_enemydead1);
                break;
            case 2:
                MAController.PlaySFX(SFXList.sfx_enemydead2);
                break;
            case 3:
                MAController.PlaySFX(SFXList.sfx_enemydead3);
                break;
            case 4:
                MAController.PlaySFX(SFXList.sfx_enemydead4);
                break;
            case 5:
                MAController.PlaySFX(SFXList.sfx_enemydead5);
                break;
        }

        death = Random.Range(1, 9);

        switch (death)
        {
            case 1:
                MAController.PlaySFX(SFXList.sfx_fleshcut1);
                break;
            case 2:
                MAController.PlaySFX(SFXList.sfx_fleshcut2);
                break;
            case 3:
                MAController.PlaySFX(SFXList.sfx_fleshcut3);
                break;
            case 4:
                MAController.PlaySFX(SFXList.sfx_fleshcut4);
                break;
            case 5:
                MAController.PlaySFX(SFXList.sfx_fleshcut5);
                break;
            case 6:
                MAController.PlaySFX(SFXList.sfx_fleshcut6);
                break;
            case 7:
                MAController.PlaySFX(SFXList.sfx_fleshcut7);
                break;
            case 8:
                MAController.PlaySFX(SFXList.sfx_fleshcut8);
                break;
        }
    }

    /* function: IsInRange
     * description: This function is called by the CheckEnemyInRange. It returns true if the enemy is within the player's range
     * sprite radius
     * param: Transform enemy - In-Game Object is the function actually playing a role for the enemy
     * return: bool true if within playerRange or false if not within playerRange
     */
    public bool IsInRange(Transform enemy)
    {
        if (enemy == null)
            return false;

        // Measured from the local origin of the enemy's parent, in that parent's local units.
        var distance = Vector3.Distance(enemy.transform.localPosition,
                                        Vector3.zero);

        return distance <= playerAttackRange;
    }

    /* function: IsTouchingPlayer
     * description: This function is called by the CheckEnemyTouchPlayer. It returns true if the enemy
     * is within the player touchable radius. Player touchable radius is a constant value, player range does not affect this.
     * This checks the distance between the player and the enemy.
     * param: Transform enemy
     * return: bool true if enemy is on player touchable radius or false if it is not.
     */
    public bool IsTouchingPlayer(Transform enemy)
    {
        if (enemy == null)
            return false;

        var distance = Vector3.Distance(enemy.transform.localPosition,
                                        Vector3.zero);

        // Fixed contact radius. playerAttackRange must exceed it, or enemies reach the player
        // before they can be killed.
        return distance <= 0.6811651f;
    }

    /* function: GetClosestEnemy
     * description: This method is called by CheckEnemyInrange, CheckEnemyTouchPlayer, and onSwipe. It returns the usually the 
     * Very first child in the parentHolder.
     * param:
     * return: Transform
     */
    private Transform GetClosestEnemy()
    {
        Transform tMin = null;
        float minDist = Mathf.Infinity;
        foreach (Transform t in enemyParentHolder)
        {
            float dist = Vector3.Distance(t.localPosition, Vector3.zero);
            // Dead enemies still under the holder are skipped, and ties keep the earlier child.
            // Returns null when none is alive.
            if (dist < minDist  && t.GetComponent<EnemyController>().IsAlive )
            {
                tMin = t;
                minDist = dist;
            }
        }
        return tMin;
    }

    /* function: CharacterDirectionToSwipeDirection
     * description: This function is called by the OnSwipe function. It returns a SwipeDirection type from character direction.
     * These neccesary to determine the correct direction of the enemy vs the direction of the swipe. 
     * param: CharacterDirection characterDirection
     * return: SwipeDirection
     */
    private SwipeDirection CharacterDirectionToSwipeDirection(CharacterDirection characterDirection)
    {
        switch (characterDirection)
        {
            case CharacterDirection.LEFT:
                return SwipeDirection.LEFT;
            case CharacterDirection.RIGHT:
                return SwipeDirection.RIGHT;
            case CharacterDirection.UP:
                return SwipeDirection.UP;
            case CharacterDirection.DOWN:
                return SwipeDirection.DOWN;
            default:
                // Unmapped directions fall back to LEFT.
                return SwipeDirection.LEFT;
        }
    }

    /* function: ResetAll
     * description: This function is called by the GameOverController.
     * Simply resets the enemyParentHolder and if main menu or player restarts the game, game value are reset to default.
     * param:
     * return: void
     */
    public void ResetAll()
    {
        PlayerCharacter.Instance.ResetPosition();
        PlayerCharacter.Instance.IsAlive = true;

        foreach (Transform enemy in enemyParentHolder)
        {
            enemy.GetComponent<EnemyController>().ResetPosition();

        }

        // Set to 0 here, unlike the 200 set in Awake.
        timeCounter = 0;

        timeCounterSpeed = defaultTimeCounterSpeed;

        // Overrides the inspector value on every reset.
        maxTimeCounter = 300;

        timeReduceMultiplier = defaultTimeReduceMultiplier;

        defaultSpawnTime = 1;

        speedMultiplier = 1.0f;

        GameCore.Player.Score = 0;

        GameCoin = 0;
    }
}
