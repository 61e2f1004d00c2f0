/*
 * Plays the game and shop scenes through Example.Do lines such as "load game", "tap Play", "swipe
 * left", "drag SlashFire" and "wait 3", then checks the static managers and the objects in
 * Host.Objects. Each test begins with Reset, so stored values, mute flags, run state and the
 * Random seed start the same; Game and Shop then load their scene. Tests that tune spawning change
 * Level(0) or GameplayManager fields after loading and before "tap Play", so the run starts with
 * them. Find, Shows and Text look objects up by name, so renaming a scene object breaks them.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

// The engine stand-in, PlayerPrefs and the singletons are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The scenes of example/, driven as a player does: taps, swipes, drags and game time.
/// </summary>
public partial class GameTests
{
    // A fresh program: nothing stored, no run going, a known roll.
    static void Reset(bool tutorial = true)
    {
        // Stored values are cleared first so toggles and purchases from an earlier test do not
        // carry over; seeding Random with 1 makes its draws repeat on every run of a test.
        PlayerPrefs.DeleteAll();
        MasterAudio.soundsMuted = MasterAudio.playlistMuted = false;
        GameplayManager.IsGameOver = true;
        // Tests that wait for spawner waves pass false; with the default, the run opens on the
        // tutorial's single prompted enemy, as G1 and G2 check.
        GameplayManager.IsTutorial = tutorial;
        GameCore.IsSlowMotion = false;
        Random.InitState(1);
    }

    static void Game(bool tutorial = true)
    {
        Reset(tutorial);
        Do("load game");
    }

    static void Shop(int coins)
    {
        Reset();
        // Set before the shop loads, so the balance label starts at this value, as S1 reads "300"
        // at once.
        GameCore.Player.Coin = coins;
        Do("load shop");
    }

    // Returns the screen, with the sounds played during the line.
    static string Do(string line)
    {
        string screen = Example.Do(line);
        // A line whose screen contains "nothing to" fails the test at that line instead of letting
        // it go on.
        Assert.DoesNotContain("nothing to", screen);
        return screen;
    }

    static GameObject Find(string name) => Host.Objects.First(o => o.name == name);

    static bool Shows(string name) => Find(name).activeInHierarchy;

    static string Text(string name) => Find(name).GetComponent<UILabel>().text;

    /// <summary>
    /// Enemies whose IsAlive is false are left out while they are still children of the holder; G4
    /// shows a killed enemy moving to enemyDeadHolder only later.
    /// </summary>
    static EnemyController[] Alive => GameplayManager.Instance.enemyParentHolder.Cast<Transform>()
        .Select(t => t.GetComponent<EnemyController>()).Where(e => e.IsAlive).ToArray();

    static EnemySpawner.Levels Level(int level) => EnemySpawner.Instance.levels[level];

    static void WaitFor(System.Func<bool> condition)
    {
        // The condition is checked before each frame, so one already true runs no frame; 1000
        // frames of 1/30 s give up after about 33 seconds of game time.
        for (int frame = 0; !condition(); frame++)
        {
            Assert.True(frame < 1000);
            Host.Frame();
        }
    }

    [Fact]
    public void G1_PlayStartsARunThroughTheTutorial()
    {
        Game();
        Assert.True(Shows("Play"));
        Do("tap Play");
        Assert.False(Shows("MenuPanel"));
        Assert.False(GameplayManager.IsGameOver);
        Do("wait 2");
        Assert.Equal("00:02", Text("Time"));
        Assert.Equal(CharacterDirection.LEFT, Assert.Single(Alive).characterDirection);
        Assert.True(Shows("SwipeLeft"));
    }

    [Fact]
    public void G2_EachCorrectSwipeBringsTheNextTutorialEnemyAndDownEndsIt()
    {
        Game();
        // Set before Play so the spawner has enemies once the tutorial ends; the last check
        // expects one alive within 3.5 seconds.
        Level(0).spawnProbability = 100;
        Do("tap Play");
        foreach (string side in new[] { "Left", "Right", "Up", "Down" })
        {
            Assert.True(Shows("Swipe" + side));
            // The side in upper case must equal the enemy's CharacterDirection name, e.g. "Left"
            // gives "LEFT", so the tutorial goes left, right, up, down, one point per kill.
            Assert.Equal(side.ToUpper(), Assert.Single(Alive).characterDirection.ToString());
            Do("wait 3");
            Do("swipe " + side.ToLower());
        }
        Assert.False(GameplayManager.IsTutorial);
        Assert.DoesNotContain(TutorialManager.Instance.prompts, prompt => prompt.activeSelf);
        Assert.Equal(4, GameCore.Player.Score);
        Do("wait 3.5");
        Assert.NotEmpty(Alive);
    }

    [Fact]
    public void G3_WavesComeFromTheSpawnPointsAtTheLevelsSpeed()
    {
        Game(tutorial: false);
        Level(0).spawnProbability = 100;
        // Pinning each min and max to one value and the chances to 100 removes the rolls: a wave
        // of three from one spawn point with no gap, moving at 0.5.
        Level(0).spawnLengthMin = Level(0).spawnLengthMax = 3;
        Level(0).sameSpawnLocationChance = 100;
        Level(0).spawnIntervalMin = Level(0).spawnIntervalMax = 0;
        Level(0).enemyMovementSpeed = 0.5f;
        Do("tap Play");
        WaitFor(() => Alive.Length == 3);
        EnemyController[] wave = Alive;
        Assert.Single(wave.Select(enemy => enemy.characterDirection).Distinct());
        Assert.All(wave, enemy => Assert.Equal(0.5f, enemy.speed));
        Vector3 before = wave[0].transform.localPosition;
        Do("wait 1");
        // Wait 1 runs about 30 frames of 1/30 s, so at speed 0.5 the enemy moves about 0.5 units;
        // the range allows a frame's drift.
        Assert.InRange(Vector3.Distance(before, wave[0].transform.localPosition), 0.45f, 0.6f);
    }

    [Fact]
    public void G4_AMatchingSwipeKillsTheEnemyInRangeWithItsPerks()
    {
        Game();
        GameplayManager.Instance.dropCoinChance = 100;
        Do("tap Play");
        // Three seconds bring the first tutorial enemy, from the left, into range; G5 sees "in
        // range" at the same time.
        Do("wait 3");
        EnemyController enemy = Alive[0];
        string screen = Do("swipe left");
        Assert.False(enemy.IsAlive);
        Assert.False(enemy.body.activeSelf);
        Assert.Equal(1, GameCore.Player.Score);
        Assert.Equal("1/10", Text("Power"));
        // The kill shakes Cameras off zero; a second later it is back at zero, so the shake must
        // take its offset back.
        Assert.NotEqual(Vector3.zero, Find("Cameras").transform.localPosition);
        Assert.True(Shows("Slash"));
        Assert.Equal(1, GameplayManager.GameCoin);
        Assert.Equal("1", Text("Coins"));
        Assert.True(enemy.coinParticle.activeSelf);
        Assert.Contains("sfx_swordswing1", screen);
        Assert.Contains("sfx_coinappear", screen);
        Assert.Contains("sfx_enemydead", screen);
        Assert.Contains("sfx_fleshcut", screen);
        Do("wait 1");
        Assert.Equal(GameplayManager.Instance.enemyDeadHolder, enemy.transform.parent);
        Assert.Equal(Vector3.zero, Find("Cameras").transform.localPosition);
    }

    [Fact]
    public void G5_TheRangeSpriteFollowsTheClosestEnemyAndAutomaticSwipeSlashesIt()
    {
        Game();
        Do("tap Play");
        SpriteRenderer range = Find("RangeSprite").GetComponent<SpriteRenderer>();
        Assert.Equal("not in range", range.sprite.name);
        Do("wait 3");
        Assert.Equal("in range", range.sprite.name);
        Assert.Equal(0, GameCore.Player.Score);
        // Turned on only once the enemy is in range, so the kill within 0.1 s, three frames, comes
        // from the automatic swipe.
        GameplayManager.Instance.automaticSwipe = true;
        Do("wait 0.1");
        Assert.Equal(1, GameCore.Player.Score);
    }

    [Fact]
    public void G6_AnEnemyReachingThePlayerEndsTheRun()
    {
        Game();
        // Starting at 5 coins with one dropped coin, the stored balance is 6 when the panel shows,
        // while RunCoins shows only this run's 1.
        GameCore.Player.Coin = 5;
        GameplayManager.Instance.dropCoinChance = 100;
        Do("tap Play");
        Do("wait 3");
        // Only the first tutorial enemy is answered; the next one reaches the player.
        Do("swipe left");
        WaitFor(() => GameplayManager.IsGameOver);
        Assert.False(PlayerCharacter.Instance.IsAlive);
        Assert.Equal("Death", PlayerCharacter.Instance.animator.trigger);
        Assert.True(Shows("Flash"));
        Assert.False(Shows("GameOverPanel"));
        Do("wait 1.5");
        Assert.True(Shows("GameOverPanel"));
        Assert.Equal("1", Text("Score"));
        Assert.Equal("1", Text("RunCoins"));
        Assert.True(Shows("Play"));
        Assert.Equal(6, GameCore.Player.Coin);
        // The timer stops at game over: two more seconds leave the Time label unchanged.
        string time = Text("Time");
        Do("wait 2");
        Assert.Equal(time, Text("Time"));
    }

    [Fact]
    public void G7_PlayAfterAGameOverResetsEverythingAndStartsTheSpawner()
    {
        Game(tutorial: false);
        Level(0).spawnProbability = 100;
        GameplayManager.Instance.dropCoinChance = 100;
        Do("tap Play");
        WaitFor(() => Alive.Length > 0);
        Do("tap Reward");
        WaitFor(() => GameplayManager.IsGameOver);
        Do("wait 1.5");
        // Play after the panel must clear the holder, score and run coins, revive the player and
        // let the spawner send enemies again.
        Do("tap Play");
        Assert.True(PlayerCharacter.Instance.IsAlive);
        Assert.Equal(0, GameplayManager.Instance.enemyParentHolder.childCount);
        Assert.Equal(0, GameCore.Player.Score);
        Assert.Equal(0, GameplayManager.GameCoin);
        Assert.False(Shows("GameOverPanel"));
        WaitFor(() => Alive.Length > 0);
    }

    [Fact]
    public void G8_AFullPowerMeterGivesSlowMotionForAWhile()
    {
        Game();
        // A maximum of 1 makes the first kill fill the meter and start slow motion.
        PowerupController.Instance.maxPower = 1;
        GameplayManager.Instance.dropCoinChance = -1;
        Do("tap Play");
        Do("wait 3");
        Do("swipe left");
        Assert.True(GameCore.IsSlowMotion);
        // Slow motion still holds 4.5 s after the kill and the player lives; a second later it has
        // ended and the meter reads 0/1.
        Do("wait 4.5");
        Assert.True(PlayerCharacter.Instance.IsAlive);
        Do("swipe right");
        Assert.Equal(2, GameplayManager.GameCoin);
        Assert.Empty(Alive);
        Do("wait 1");
        Assert.False(GameCore.IsSlowMotion);
        Assert.Equal("0/1", Text("Power"));
    }

    [Fact]
    public void G9_TheRewardKillsEveryEnemyOnTheField()
    {
        Game(tutorial: false);
        Level(0).spawnProbability = 100;
        // Interval 0 and speed 0.5 let two enemies be alive together; the Reward kills both and
        // scores 2.
        Level(0).spawnIntervalMin = Level(0).spawnIntervalMax = 0;
        Level(0).enemyMovementSpeed = 0.5f;
        Do("tap Play");
        WaitFor(() => Alive.Length == 2);
        Do("tap Reward");
        Assert.Empty(Alive);
        Assert.Equal(2, GameCore.Player.Score);
    }

    [Fact]
    public void G10_ViewSwitchesBetweenTheCameras()
    {
        Game();
        Do("tap View");
        Assert.True(Shows("CrossCamera"));
        Assert.False(Shows("NormalCamera"));
        Do("tap View");
        Assert.False(Shows("CrossCamera"));
        Assert.True(Shows("NormalCamera"));
    }

    [Fact]
    public void G11_DelayPausesTheContactCheckForTwoSeconds()
    {
        Game();
        Do("tap Play");
        Do("wait 2.5");
        // Tapped at 2.5 s, the pause lasts to 4.5 s: the player is alive at 4 s and dead by 5 s.
        Do("tap Delay");
        Do("wait 1.5");
        Assert.True(PlayerCharacter.Instance.IsAlive);
        Do("wait 1");
        Assert.False(PlayerCharacter.Instance.IsAlive);
    }

    [Fact]
    public void G12_OneEnvironmentShowsWithItsSkyCharacterAndSword_AndNoRainInTheDesert()
    {
        Reset();
        var looks = new System.Collections.Generic.Dictionary<string, (string sky, string character, string sword)> {
            ["Desert"] = ("desert sky", "DesertPanday", "LongHairSword"), ["Vigan"] = ("vigan sky", "DesertPanday", "LongHairSword"),
            ["Urban"] = ("vigan sky", "PresentPanday", "PresentHairSword"), ["Kubo"] = ("vigan sky", "ViganPanday", "ShortHairSword") };
        var seen = new System.Collections.Generic.HashSet<string>();
        // Reset runs once, so only the seed changes between loads; the 30 seeds must together show
        // Desert, Kubo with rain and Kubo without, so a change in the scene's Random draws can
        // shift which seeds give which.
        for (int seed = 0; seed < 30; seed++)
        {
            Random.InitState(seed);
            Do("load game");
            EnvironmentController environment = EnvironmentController.Instance;
            GameObject shown = Assert.Single(environment.environments, e => e.activeSelf);
            (string sky, string character, string sword) = looks[shown.name];
            Assert.Equal(shown.name, environment.gameEnvironment.ToString());
            Assert.Equal(sky, RenderSettings.skybox.name);
            // Shows is the predicate, so exactly one of the three characters is active, and its
            // Animator must be the player's.
            Assert.Equal(character, Assert.Single(new[] { "DesertPanday", "ViganPanday", "PresentPanday" }, Shows));
            Assert.Equal(Find(character).GetComponent<Animator>(), PlayerCharacter.Instance.animator);
            Assert.Equal(sword, ScreenTouchController.Instance.currentSwordElongationController.name);
            Assert.Equal(environment.rain.activeSelf, environment.rainAudio.enabled);
            seen.Add(shown.name + (environment.rain.activeSelf ? " rain" : ""));
        }
        Assert.DoesNotContain("Desert rain", seen);
        Assert.Contains("Desert", seen);
        Assert.Contains("Kubo rain", seen);
        Assert.Contains("Kubo", seen);
    }

    [Fact]
    public void G13_SfxAndMusicTogglesAreStoredAndApplied()
    {
        Game();
        Do("tap SFX");
        Do("tap Music");
        // The toggles store 0 for off; reading with default 1 means a key never set counts as on.
        Assert.Equal(0, PlayerPrefs.GetInt("SFX", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("Music", 1));
        Assert.False(EnvironmentController.Instance.rainAudio.enabled);
        Assert.True(MasterAudio.playlistMuted);
        Do("tap Play");
        Do("wait 3");
        // With sounds muted, the kill's swipe plays no sfx_ sound.
        Assert.DoesNotContain("sfx_", Do("swipe left"));
        Do("tap SFX");
        Do("tap Music");
        Assert.True(EnvironmentController.Instance.rainAudio.enabled);
        Assert.False(MasterAudio.soundsMuted);
        Assert.False(MasterAudio.playlistMuted);
    }

    [Fact]
    public void S1_TheCoinBalanceFollowsEveryChange()
    {
        Shop(300);
        Assert.Equal("300", Find("CoinBalance").GetComponent<UnityEngine.UI.Text>().text);
        GameCore.Player.Coin = 120;
        // No frame runs between setting Coin and reading the label, so the label must change as
        // Coin is set.
        Assert.Equal("120", Find("CoinBalance").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void S2_ALockedSlashPartIsBoughtThroughThePopup()
    {
        Shop(100);
        Assert.Equal("50", Text("SlashFirePrice"));
        Assert.Equal("150", Text("SlashIcePrice"));
        Assert.True(Shows("SparksFireLock"));
        // The item is centred by a drag before the tap, as a player would do.
        Do("drag SlashFire");
        Do("tap SlashFire");
        Assert.Equal("Would you like to buy Slash for 50 coins?", Text("Description"));
        Assert.Equal(Color.white, Find("BuyText").GetComponent<UILabel>().color);
        Do("tap Buy");
        Assert.True(GameCore.Player.IsSlashBought(SlashElement.Fire, SlashPart.Slash));
        // 100 coins less the price 50 leaves 50; only the Slash lock and price hide, the Sparks
        // lock stays.
        Assert.Equal(50, GameCore.Player.Coin);
        Assert.False(Shows("SlashFireLock"));
        Assert.False(Shows("SlashFirePrice"));
        Assert.True(Shows("SparksFireLock"));
        Assert.False(Shows("Popup"));
    }

    [Fact]
    public void S3_ALockedDeathEffectIsBoughtThroughThePopup()
    {
        Shop(100);
        Assert.Equal("60", Text("DeathFirePrice"));
        Do("drag DeathFire");
        Do("tap DeathFire");
        Assert.Equal("Would you like to buy Enemy Death Effect for 60 coins?", Text("Description"));
        Do("tap Buy");
        Assert.True(GameCore.Player.IsDeathParticleBought(SlashElement.Fire));
        Assert.Equal(40, GameCore.Player.Coin);
        Assert.False(Shows("DeathFireLock"));
        Assert.False(Shows("Popup"));
    }

    [Fact]
    public void S4_TheDeathSlotCoverShowsUntilTheSlotIsBought()
    {
        Shop(300);
        Assert.True(Shows("DeathSlotCover"));
        Do("tap BuySlot");
        Assert.Equal("Would you like to buy Slot for 200 coins?", Text("Description"));
        Do("tap Buy");
        Assert.True(GameCore.Player.IsDeathSlotBought);
        Assert.False(Shows("DeathSlotCover"));
        // 300 less 200 leaves 100.
        Assert.Equal(100, GameCore.Player.Coin);
    }

    [Fact]
    public void S5_CentringAnItemEquipsItAndOpeningCentresTheEquippedOne()
    {
        Reset();
        GameCore.Player.Sparks = SlashElement.Ice;
        Do("load shop");
        Do("wait 0.5");
        // Sparks was set before loading; after 0.5 s the equipped item is centred, grown to 1.1,
        // and only its button is enabled.
        Assert.Equal(1.1f, Find("SparksIce").transform.localScale.x, 3);
        Assert.True(Find("SparksIce").GetComponent<UIButton>().enabled);
        Assert.False(Find("SparksNormal").GetComponent<UIButton>().enabled);
        Do("drag SlashLightning");
        Do("drag DeathIce");
        Do("wait 0.5");
        Assert.Equal(SlashElement.Lightning, GameCore.Player.Slash);
        Assert.Equal(SlashElement.Ice, GameCore.Player.DeathParticle);
        Assert.Equal(1.1f, Find("SlashLightning").transform.localScale.x, 3);
        Assert.Equal(1f, Find("SlashNormal").transform.localScale.x, 3);
        // The item left behind returns to scale 1 with its button off.
        Assert.False(Find("SlashNormal").GetComponent<UIButton>().enabled);
    }

    [Fact]
    public void S6_ASkillTapPlaysTheHerosAttackOutsideItsCooldown()
    {
        Shop(0);
        string screen = Do("tap Attack2");
        Animator hero = Find("Hero").GetComponent<Animator>();
        Assert.Equal("Attack", hero.trigger);
        Assert.Equal(2, hero.integers["AttackNumber"]);
        Assert.True(Find("ShopSlash").GetComponent<ParticleSystem>().isPlaying && Shows("ShopSlash"));
        Assert.Contains("sfx_swordswing1", screen);
        Do("tap Slam");
        Assert.Equal(3, hero.integers["AttackNumber"]);
        Assert.True(Shows("SlamParticle"));
        // During the cooldown Attack2 plays nothing and keeps AttackNumber at 3 while its button
        // is shrunk; within a second it is full size and taps work again.
        Assert.DoesNotContain("sfx_", Do("tap Attack2"));
        Assert.Equal(3, hero.integers["AttackNumber"]);
        Assert.True(Find("Attack2").transform.localScale.x < 1f);
        Do("wait 1");
        Assert.Equal(Vector3.one, Find("Attack2").transform.localScale);
        Do("tap Attack2");
        Assert.Equal(2, hero.integers["AttackNumber"]);
    }

    [Fact]
    public void S7_TheShopTutorialShowsOnePartATimeAndStartsOverWhenOpened()
    {
        Shop(0);
        for (int part = 1; part <= 4; part++)
        {
            Assert.Equal(new[] { part }, Enumerable.Range(1, 4).Where(i => Shows("TutorialPart" + i)));
            // Each tap moves on exactly one part; after the fourth the tutorial hides, and Help
            // reopens it at part 1.
            Do("tap ShopTutorial");
        }
        Assert.False(Shows("ShopTutorial"));
        Do("tap Help");
        Assert.True(Shows("TutorialPart1"));
        Assert.False(Shows("TutorialPart4"));
    }
}
