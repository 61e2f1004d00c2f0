/*
 * Runs timed enemy spawning as a chain of coroutines driven by the current entry in levels.
 * SpawnerEngineStart copies that level's coin chance, starts the level timer and calls
 * StartEngine. StartEngine rolls either a burst or a rest. A burst picks a length and a spawn
 * point, then SpawnInterval spawns repeatedly until spawnLimit reaches spawnLength and hands
 * control back to StartEngine. Coroutines are started by name so RevertToEngineLevel can stop them
 * by name and reset currentLevel, restCounter and spawnLimit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public static EnemySpawner Instance => instance;

    /// <summary>
    /// Per-level tuning; the hidden fields hold the values rolled for the burst in progress.
    /// </summary>
    [System.Serializable]
    public class Levels
    {
        public int timeToNextLevel;// tester

        public float spawnProbability; // tester
        
        public int restCounterMax;// tester

        public float restTimeMin; // tester

        public float restTimeMax;// tester

        [HideInInspector]
        public bool isRest;

        [HideInInspector]
        public int spawnPointDice;

        [HideInInspector]
        public float spawnInterval;

        [HideInInspector]
        public int spawnLength; // tester

        public int spawnLengthMin; // tester

        public int spawnLengthMax; // tester

        public float spawnIntervalMin; // tester

        public float spawnIntervalMax; // tester

        public int sameSpawnLocationChance; // tester

        public float enemyMovementSpeed;//tester

        public int dropCoinChance;
    }

    private int currentLevel;

    private int maxLevel;

    public Levels[] levels;

    private int restCounter;

    private int spawnLimit;

    private static EnemySpawner instance = null;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // StartTimeToNextLevel only advances while currentLevel is below maxLevel - 1, so the last
        // level stays active for the rest of the run.
        maxLevel = levels.Length;
    }

    public void SpawnerEngineStart()
    {
        GameplayManager.Instance.dropCoinChance = levels[currentLevel].dropCoinChance;

        StartCoroutine("StartTimeToNextLevel");

        StartEngine();
    }

    IEnumerator StartTimeToNextLevel()
    {
        yield return new WaitForSeconds(levels[currentLevel].timeToNextLevel);

        if (currentLevel < (maxLevel - 1))
        {
            currentLevel += 1;

            // Stops the running rest or spawn coroutine before restarting, so two spawn chains
            // never run at once after a level change.
            RevertToEngineLevel(currentLevel);

            SpawnerEngineStart();
        }
    }

    private void StartEngine()
    {
        // Float Random.Range includes both ends, so spawnProbability acts as a percent: 0 never
        // spawns here and 101 always does.
        float probability = Random.Range(1f, 101f);

        if (probability <= levels[currentLevel].spawnProbability)
        {
            Spawn();
        }
        else
        {
            Rest();
        }
    }

    // -------------------------------------  REST  -------------------------------------

    private void Rest()
    {
        // restCounter is not cleared by a normal spawn, only here or on revert. With
        // restCounterMax 2, the third rest roll since the last reset spawns instead.
        if (restCounter >= levels[currentLevel].restCounterMax)
        {
            RestYes();
        }
        else
        {
            RestNo();
        }
    }

    private void RestYes()
    {
        restCounter = 0;

        Spawn();
    }

    private void RestNo()
    {
        restCounter += 1;

        StartCoroutine("RestTimeInSeconds");
    }

    IEnumerator RestTimeInSeconds()
    {
        // The +1 widens the float range by one second: min 2 and max 4 give a rest between 2 and 5
        // seconds.
        float restTime = Random.Range(levels[currentLevel].restTimeMin,
                                     levels[currentLevel].restTimeMax + 1);

        yield return new WaitForSeconds(restTime);

        StartEngine();
    }

    // -------------------------------------  SPAWN  -------------------------------------

    private void Spawn()
    {
        SpawnLength();
    }

    private void SpawnLength()
    {
        // Int Random.Range excludes its upper bound, so +1 makes spawnLengthMax reachable: 2 and 4
        // give 2, 3 or 4 spawns.
        levels[currentLevel].spawnLength = Random.Range(levels[currentLevel].spawnLengthMin,
                                                        levels[currentLevel].spawnLengthMax + 1);

        ChooseSpawnLocation();
    }

    private void ChooseSpawnLocation()
    {
        levels[currentLevel].spawnPointDice = Random.Range(0, GameplayManager.Instance.spawnPoints.Length);

        // The point is both passed in and stored in spawnPointDice so SameLocSpawn can reuse it.
        StartCoroutine("SpawnInterval", levels[currentLevel].spawnPointDice);
    }

    IEnumerator SpawnInterval(int spawnPointDice)
    {
        levels[currentLevel].spawnInterval = Random.Range(levels[currentLevel].spawnIntervalMin,
                                                          levels[currentLevel].spawnIntervalMax + 1);

        yield return new WaitForSeconds(levels[currentLevel].spawnInterval);

        // SpawnEnemy may spawn nothing, for example during game over, slow motion or with an empty
        // pool, yet spawnLimit still counts the attempt.
        GameplayManager.Instance.SpawnEnemy(spawnPointDice, levels[currentLevel].enemyMovementSpeed);

        spawnLimit += 1;

        // A spawnLength of 0 or 1 ends the burst after one attempt.
        if (spawnLimit >= levels[currentLevel].spawnLength)
        {
            spawnLimit = 0;

            StartEngine();
        }
        else
        {
            SameLocSpawn();
        }
    }

    private void SameLocSpawn()
    {
        // Rolls 0 to 100, which is 101 values, so a chance of 30 repeats the location on 31 of
        // them.
        int probability = Random.Range(0, 100 + 1);

        if (probability <= levels[currentLevel].sameSpawnLocationChance)
        {
            StartCoroutine("SpawnInterval", levels[currentLevel].spawnPointDice);
        }
        else
        {
            ChooseSpawnLocation();
        }
    }

    ////--------------------------------------------------- RESET -----------------------------------------------

    public void Reset()
    {
        RevertToEngineLevel(0);
    }

    //--------------------------------------------------- TESTER -----------------------------------------------

    public void RevertToEngineLevel(int engineLevel)
    {
        // Stopping by name works because every coroutine here was started with its string name.
        StopCoroutine("StartTimeToNextLevel");

        StopCoroutine("RestTimeInSeconds");

        StopCoroutine("SpawnInterval");

        currentLevel = engineLevel;

        restCounter = 0;

        spawnLimit = 0;
    }

    /// <summary>
    /// Tutorial spawns use fixed point indices 0 to 3 at speed 1.5, and each one also shows the
    /// matching swipe prompt.
    /// </summary>
    public void SpawnEnemyLeft()
    {
        GameplayManager.Instance.SpawnEnemy(0,1.5f);
        TutorialManager.Instance.SwipeLeft();
    }

    public void SpawnEnemyRight()
    {
        GameplayManager.Instance.SpawnEnemy(1,1.5f);
        TutorialManager.Instance.SwipeRight();
    }

    public void SpawnEnemyUp()
    {
        GameplayManager.Instance.SpawnEnemy(2,1.5f);
        TutorialManager.Instance.SwipeUp();
    }

    public void SpawnEnemyDown()
    {
        GameplayManager.Instance.SpawnEnemy(3,1.5f);
        TutorialManager.Instance.SwipeDown();
    }
}
