/*
 * Tests drive the game through helpers that build a game or shop, change level fields, and replay
 * taps, swipes and waits. Each test calls Game, Shop or Reset first and sets level data before
 * "tap Play". Results are then read back through GameplayManager, GameCore.Player, PlayerPrefs and
 * UI labels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public partial class GameTests
{
    [Fact]
    public void Spawner_ForcesASpawnAfterRestCounterMaxRests()
    {
        // Spawn probability is 0, so any enemy must come from the rest counter. With a max of 2
        // and zero rest time, one spawns within 3 seconds; with 1000 none does and Alive stays
        // empty.
        foreach (int restCounterMax in new[] { 2, 1000 })
        {
            Game(tutorial: false);
            Level(0).spawnProbability = 0;
            Level(0).restCounterMax = restCounterMax;
            Level(0).restTimeMin = Level(0).restTimeMax = 0;
            Level(0).spawnIntervalMin = Level(0).spawnIntervalMax = 0;
            Do("tap Play");
            Do("wait 3");
            Assert.Equal(restCounterMax == 2, Alive.Length > 0);
        }
    }

    [Fact]
    public void Spawner_GoesUpALevelAfterTimeToNextLevel_StaysOnTheLast_AndGameOverResetsItToLevel0()
    {
        Game(tutorial: false);
        // Each level lasts 1 second, and the distinct dropCoinChance values 11 and 22 show which
        // level is active.
        Level(0).timeToNextLevel = Level(1).timeToNextLevel = 1;
        Level(0).dropCoinChance = 11;
        Level(1).dropCoinChance = 22;
        Level(0).spawnProbability = 0;
        Level(0).restCounterMax = 1000;
        Level(1).spawnProbability = 100;
        Do("tap Play");
        Assert.Equal(11, GameplayManager.Instance.dropCoinChance);
        Do("wait 1");
        Assert.Equal(22, GameplayManager.Instance.dropCoinChance);
        // Two more seconds still read 22, so the spawner stays on the last level rather than
        // moving past it.
        Do("wait 2");
        Assert.Equal(22, GameplayManager.Instance.dropCoinChance);
        WaitFor(() => GameplayManager.IsGameOver);
        Do("wait 1.5");
        // Playing again after game over reads level 0's 11 again.
        Do("tap Play");
        Assert.Equal(11, GameplayManager.Instance.dropCoinChance);
    }

    [Fact]
    public void Swipe_KillsOnlyTheClosestLivingEnemy_InRange_InItsDirection_AndLongEnough()
    {
        Game(tutorial: false);
        Level(0).spawnProbability = 100;
        Level(0).spawnLengthMin = Level(0).spawnLengthMax = 2;
        // The shared spawn location lines both enemies up on one side at different distances.
        Level(0).sameSpawnLocationChance = 100;
        Level(0).spawnIntervalMin = Level(0).spawnIntervalMax = 0;
        // A chance of -1 stops coin drops, so the final GameCoin check shows that kills paid
        // nothing.
        Level(0).dropCoinChance = -1;
        Do("tap Play");
        WaitFor(() => Alive.Length == 2);
        EnemyController front = Alive.OrderBy(e => e.transform.localPosition.magnitude).First();
        EnemyController back = Alive.Single(e => e != front);
        string side = front.characterDirection.ToString().ToLower();
        Do("swipe " + side);
        Assert.True(front.IsAlive);
        WaitFor(() => GameplayManager.Instance.IsInRange(front.transform));
        // Picks the vertical swipe that is not the enemy's side.
        Do("swipe " + (side == "up" ? "down" : "up"));
        Assert.True(front.IsAlive);
        Vector3 middle = new Vector3(400f, 300f);
        Host.Mouse(middle, true, false);
        Host.Frame();
        // Scales the enemy's offset to length 40, giving a drag from the middle toward it that is
        // too short to kill.
        Host.Mouse(middle + front.transform.localPosition * (40f / front.transform.localPosition.magnitude), false, true);
        Host.Frame();
        Assert.True(front.IsAlive);
        Do("swipe " + side);
        Assert.False(front.IsAlive);
        Assert.True(back.IsAlive);
        Assert.Equal(0, GameplayManager.GameCoin);
    }

    [Fact]
    public void Buy_TakesCoinsEqualToThePrice_AndDoesNothingOneCoinShort()
    {
        foreach (int coins in new[] { 50, 49 })
        {
            // A price of 50 is met exactly. With 49, the label turns red, nothing is bought, the
            // coins stay and a popup appears.
            Shop(coins);
            Do("drag SlashFire");
            Do("tap SlashFire");
            Assert.Equal(coins == 50 ? Color.white : Color.red, Find("BuyText").GetComponent<UILabel>().color);
            Do("tap Buy");
            Assert.Equal(coins == 50, GameCore.Player.IsSlashBought(SlashElement.Fire, SlashPart.Slash));
            Assert.Equal(coins == 50 ? 0 : 49, GameCore.Player.Coin);
            Assert.Equal(coins == 49, Shows("Popup"));
        }
    }

    [Fact]
    public void Buy_LingerIsOfferedAsTrail_AndAnElementMissingFromThePriceTableIsFree()
    {
        Shop(0);
        // Lightning has no entry for Linger in the price table, so the price shows 0 and the
        // dialog calls the item Trail.
        Assert.Equal("0", Text("LingerLightningPrice"));
        Do("drag LingerLightning");
        Do("tap LingerLightning");
        Assert.Equal("Would you like to buy Trail for 0 coins?", Text("Description"));
        Do("tap Buy");
        Assert.True(GameCore.Player.IsSlashBought(SlashElement.Lightning, SlashPart.Linger));
    }

    [Fact]
    public void Settings_AreOnByDefault_AndAStoredValueOtherThanOneReadsAsOff()
    {
        Reset();
        Assert.True(GameCore.GameSettings.SFX);
        Assert.True(GameCore.GameSettings.Music);
        // Any stored value other than 1, here 2, reads as off.
        PlayerPrefs.SetInt("SFX", 2);
        PlayerPrefs.SetInt("Music", 2);
        Assert.False(GameCore.GameSettings.SFX);
        Assert.False(GameCore.GameSettings.Music);
    }
}
