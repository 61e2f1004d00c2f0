// The two scenes, built in code as their scene files would hold them: every object and inspector
// value that the scripts read, and the method that each button calls. Art is blank placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Example calls Gameplay or Shop between Host.Unload and Host.Load; each one makes the scene's
/// objects and sets the fields that the scripts would otherwise get from the inspector.
/// </summary>
public static class Scenes
{
    public static void Gameplay()
    {
        // The touch controller shakes this holder, so both cameras move with it.
        Transform cameras = Make("Cameras").transform;
        GameObject normalCamera = Make<Camera>("NormalCamera", cameras).gameObject;
        // The cross view starts inactive, so only the normal camera shows until the View button
        // calls ChangeView.
        GameObject crossCamera = Make<Camera>("CrossCamera", cameras, false).gameObject;

        // The player stands at the origin of Enemies, and the spawn points share its local space.
        GameplayManager manager = Make<GameplayManager>("GameplayManager");
        // Both events are made here so the coin listener added at the end of Gameplay has an event
        // to join.
        manager.onChangeGameCoin = new UnityEvent();
        manager.onGameOver = new UnityEvent();
        manager.playerAttackRange = 2.5f;
        manager.dropCoinChance = 30;
        manager.enemyParentHolder = Make("Enemies").transform;
        manager.enemyDeadHolder = Make("EnemyPool").transform;
        Transform spawnPoints = Make("SpawnPoints").transform;
        // Each name must match a CharacterDirection name exactly, because
        // EnemyController.CheckDirection parses it with Enum.Parse; a point named "Left" would
        // throw. Each point lies 6 units from the origin on its own axis.
        manager.spawnPoints = new[] { Make("LEFT", spawnPoints, true, -6f, 0f), Make("RIGHT", spawnPoints, true, 6f, 0f),
                                      Make("UP", spawnPoints, true, 0f, 6f), Make("DOWN", spawnPoints, true, 0f, -6f) }.Select(o => o.transform).ToArray();
        // Eight enemies, Enemy1 to Enemy8, start as children of EnemyPool, which is also their
        // enemyDeadHolder, so ResetPosition puts each one back under the object it started in.
        manager.enemies = Enumerable.Range(1, 8).Select(i => Enemy("Enemy" + i, manager.enemyDeadHolder)).ToArray();
        manager.rangeSpriteRenderer = Make<SpriteRenderer>("RangeSprite");
        manager.playerRangeSprite = manager.rangeSpriteRenderer.transform;
        manager.inRangeSprite = new Sprite { name = "in range" };
        // The chained assignment gives the renderer and notInRangeSprite the same Sprite, so the
        // range marker starts with its out-of-range look.
        manager.notInRangeSprite = manager.rangeSpriteRenderer.sprite = new Sprite { name = "not in range" };
        manager.NormalViewCamera = normalCamera;
        manager.CrossViewCamera = crossCamera;

        EnemySpawner spawner = Make<EnemySpawner>("EnemySpawner");
        // Two level entries; the second has a higher spawn probability and enemy speed and shorter
        // rest and interval ranges than the first.
        spawner.levels = new[] {
            new EnemySpawner.Levels { timeToNextLevel = 30, spawnProbability = 60, restCounterMax = 2, restTimeMin = 1, restTimeMax = 2,
                spawnLengthMin = 1, spawnLengthMax = 3, spawnIntervalMin = 1, spawnIntervalMax = 2, sameSpawnLocationChance = 30, enemyMovementSpeed = 1.5f, dropCoinChance = 30 },
            new EnemySpawner.Levels { timeToNextLevel = 30, spawnProbability = 80, restCounterMax = 1, restTimeMin = 0.5f, restTimeMax = 1,
                spawnLengthMin = 2, spawnLengthMax = 4, spawnIntervalMin = 0.5f, spawnIntervalMax = 1, sameSpawnLocationChance = 50, enemyMovementSpeed = 2.5f, dropCoinChance = 20 } };

        ScreenTouchController touch = Make<ScreenTouchController>("ScreenTouch");
        // The order must follow CharacterDirection (LEFT, RIGHT, UP, DOWN), because Slash indexes
        // this array with the cast direction: UP is 2, which gives SlashUp.
        touch.slashPoints = new[] { Make("SlashLeft", touch.transform, true, -1f, 0f), Make("SlashRight", touch.transform, true, 1f, 0f),
                                    Make("SlashUp", touch.transform, true, 0f, 1f), Make("SlashDown", touch.transform, true, 0f, -1f) }.Select(o => o.transform).ToArray();
        touch.cameraHolder = cameras;
        // Example's swipes move 200 units, well over this 50, so each one counts as a swipe; any
        // release closer than 50 units to the press is ignored.
        touch.minSwipeLength = 50f;

        PlayerCharacter player = Make<PlayerCharacter>("Player");
        player.desertPanday = Make<Animator>("DesertPanday", player.transform).gameObject;
        player.viganPanday = Make<Animator>("ViganPanday", player.transform).gameObject;
        player.presentPanday = Make<Animator>("PresentPanday", player.transform).gameObject;
        // Each sword sits under its own character, so it is shown only while that character is
        // active.
        touch.longHairPanday = Make("LongHairSword", player.desertPanday.transform);
        touch.shortHairPanday = Make("ShortHairSword", player.viganPanday.transform);
        touch.presentHairPanday = Make("PresentHairSword", player.presentPanday.transform);

        EnvironmentController environment = Make<EnvironmentController>("Environment");
        // The four backgrounds follow GameEnvironment's names and order and all start inactive;
        // only the desert and vigan skyboxes are set.
        environment.environments = new[] { "Desert", "Vigan", "Urban", "Kubo" }.Select(name => Make<UISprite>(name, environment.transform, false).gameObject).ToArray();
        environment.desertSkybox = new Material { name = "desert sky" };
        environment.viganSkybox = new Material { name = "vigan sky" };
        environment.rain = Make<ParticleSystem>("Rain", environment.transform, false).gameObject;
        // The rain audio is on the rain object itself, so it goes inactive along with the rain.
        environment.rainAudio = environment.rain.AddComponent<AudioSource>();

        SlashEffectHandler slash = Make<SlashEffectHandler>("SlashEffect");
        slash.SlashParticle = Make<ParticleSystem>("Slash", slash.transform, false);

        TutorialManager tutorial = Make<TutorialManager>("Tutorial");
        // Four prompts, SwipeLeft to SwipeDown, start inactive.
        tutorial.prompts = new[] { "Left", "Right", "Up", "Down" }.Select(side => Label("Swipe" + side, tutorial.transform, "Swipe " + side.ToLower(), false).gameObject).ToArray();

        GameOverController gameOver = Make<GameOverController>("GameOver");
        // The panel and the flash start hidden until GameOverController turns them on.
        gameOver.holder = Make("GameOverPanel", gameOver.transform, false);
        gameOver.scoreLabel = Label("Score", gameOver.holder.transform, "");
        gameOver.coinLabel = Label("RunCoins", gameOver.holder.transform, "");
        gameOver.flash = Make<UISprite>("Flash", gameOver.transform, false).gameObject;

        MenuController menu = Make<MenuController>("Menu");
        menu.holder = Make("MenuPanel", menu.transform);
        // The menu panel starts active, and its Play button calls OnClickPlay.
        Button("Play", menu.holder.transform, menu.OnClickPlay);

        Timer timer = Make<Timer>("Timer");
        // "00:00" matches the format that Timer writes, so the label does not change shape when
        // counting starts.
        timer.timeLabel = Label("Time", timer.transform, "00:00");

        PowerupController powerup = Make<PowerupController>("Powerup");
        powerup.maxPower = 10;
        powerup.slowMotionTime = 5f;
        // "0/10" matches the format that UpdateLabel writes for a maxPower of 10.
        powerup.powerLabel = Label("Power", powerup.transform, "0/10");

        Transform hud = Make("HUD").transform;
        UILabel coins = Label("Coins", hud, "0");
        // The lambda reads the static GameCoin each time the event fires, so the label shows the
        // count at that moment and not a value captured here.
        manager.onChangeGameCoin.AddListener(() => coins.text = GameplayManager.GameCoin.ToString());
        Button("View", hud, manager.ChangeView);
        // Both toggles go through GameCore.GameSettings, which is made on first use.
        Button("SFX", hud, () => GameCore.GameSettings.SFX = !GameCore.GameSettings.SFX);
        Button("Music", hud, () => GameCore.GameSettings.Music = !GameCore.GameSettings.Music);
        Button("Reward", hud, manager.KillAllEnemies);
        Button("Delay", hud, manager.AddDelaySpawn);
    }

    public static void Shop()
    {
        ShopManager shop = Make<ShopManager>("ShopManager");
        // Each table has one price per element; Normal appears in none of them, and
        // Player.IsBought treats Normal as owned.
        shop.slashPrices = new[] { new ShopManager.SlashPrices { slashElement = SlashElement.Fire, goldCost = 50 },
            new ShopManager.SlashPrices { slashElement = SlashElement.Ice, goldCost = 150 }, new ShopManager.SlashPrices { slashElement = SlashElement.Lightning, goldCost = 400 } };
        shop.sparksPrices = new[] { new ShopManager.SparksPrices { slashElement = SlashElement.Fire, goldCost = 40 },
            new ShopManager.SparksPrices { slashElement = SlashElement.Ice, goldCost = 120 }, new ShopManager.SparksPrices { slashElement = SlashElement.Lightning, goldCost = 300 } };
        // Lightning is left out of this table, so it costs 0.
        shop.lingerPrices = new[] { new ShopManager.LingerPrices { slashElement = SlashElement.Fire, goldCost = 30 },
            new ShopManager.LingerPrices { slashElement = SlashElement.Ice, goldCost = 100 } };
        shop.deathItemPrices = new[] { new ShopManager.DeathItemPrices { slashElement = SlashElement.Fire, goldCost = 60 },
            new ShopManager.DeathItemPrices { slashElement = SlashElement.Ice, goldCost = 180 }, new ShopManager.DeathItemPrices { slashElement = SlashElement.Lightning, goldCost = 500 } };

        BuyPopupController popup = Make<BuyPopupController>("BuyPopup");
        popup.onBoughtItem = new UnityEvent();
        popup.holder = Make("Popup", popup.transform, false);
        popup.description = Label("Description", popup.holder.transform, "");
        // BuyText is a child of the Buy button, so buyButtonText is that button's own caption.
        popup.buyButtonText = Label("BuyText", Button("Buy", popup.holder.transform, popup.OnClickBuy).transform, "Buy");
        Button("Close", popup.holder.transform, popup.Hide);

        // One carousel for each SlashPart, three in all, each holding one item for each
        // SlashElement, four in all. Item names join part and element, such as SparksFire, and
        // Example's tap and drag lines look for those names.
        foreach (SlashPart part in System.Enum.GetValues(typeof(SlashPart)))
        {
            GameObject carousel = Carousel(part + "Carousel");
            // The carousel's slot component gets the same part as the items placed in it.
            carousel.AddComponent<ShopEquipCenterSlashSlot>().slashPart = part;
            foreach (SlashElement element in System.Enum.GetValues(typeof(SlashElement)))
            {
                (GameObject gameObject, GameObject lockIcon) = Item(part.ToString() + element, carousel.transform);
                SlashItem item = gameObject.AddComponent<SlashItem>();
                item.lockIcon = lockIcon;
                item.slashElement = element;
                item.slashPart = part;
                // Each item's button calls that item's own OnClickedItem.
                gameObject.GetComponent<UIButton>().onClick.AddListener(item.OnClickedItem);
            }
        }

        GameObject deathCarousel = Carousel("DeathCarousel");
        // The death carousel follows the same pattern, with items named DeathNormal to
        // DeathLightning.
        deathCarousel.AddComponent<ShopEquipCenterDeathSlot>();
        foreach (SlashElement element in System.Enum.GetValues(typeof(SlashElement)))
        {
            (GameObject gameObject, GameObject lockIcon) = Item("Death" + element, deathCarousel.transform);
            DeathItem item = gameObject.AddComponent<DeathItem>();
            item.lockIcon = lockIcon;
            item.slashElement = element;
            gameObject.GetComponent<UIButton>().onClick.AddListener(item.OnClickedItem);
        }

        // The cover lies over the death carousel until the slot is bought.
        DeathSlotController slot = Make<DeathSlotController>("DeathSlot");
        slot.goldCost = 200;
        slot.holder = Make<UISprite>("DeathSlotCover", slot.transform).gameObject;
        // BuySlot is a child of the cover, so hiding the cover also hides the button.
        Button("BuySlot", slot.holder.transform, slot.OnClickBuyDeathSlot);

        ShopGoldCoinController coins = Make<ShopGoldCoinController>("CoinBalance");
        // The balance is a Text on CoinBalance itself, and Example's Screen lists it as Text
        // rather than as a UILabel.
        coins.goldCoinText = coins.gameObject.AddComponent<Text>();

        ShopPandayAnimator hero = Make<ShopPandayAnimator>("Hero");
        hero.animator = hero.gameObject.AddComponent<Animator>();
        hero.slamParticle = Make<ParticleSystem>("SlamParticle", hero.transform, false).gameObject;
        hero.slashParticleDelay = 0.1f;

        ShopSlashEffectHandler effect = Make<ShopSlashEffectHandler>("ShopSlashEffect");
        effect.SlashParticle = Make<ParticleSystem>("ShopSlash", effect.transform, false);

        // One skill object per HeroAnimationType, named Attack1, Attack2, Attack3 and Slam; each
        // gets its own button.
        foreach (HeroAnimationType type in System.Enum.GetValues(typeof(HeroAnimationType)))
        {
            SkillItemClick skill = Make<SkillItemClick>(type.ToString());
            skill.heroAnimationType = type;
            skill.delayClick = 1f;
            skill.gameObject.AddComponent<UIButton>().onClick.AddListener(skill.OnClickedItem);
        }

        ShopTutorialManager tutorial = Make<ShopTutorialManager>("ShopTutorial");
        // The parts are named TutorialPart1 to TutorialPart4, from the index plus one, and all
        // start inactive.
        tutorial.TutorialPart = new[] { "Drag a carousel to equip its centre item", "Tap a locked item to buy it",
            "Tap a skill to watch it", "Coins come from the game" }.Select((text, i) => Label("TutorialPart" + (i + 1), tutorial.transform, text, false).gameObject).ToArray();
        tutorial.gameObject.AddComponent<UIButton>().onClick.AddListener(tutorial.ContinueTutorial);
        // Help has no parent and turns the tutorial object back on.
        Button("Help", null, () => tutorial.gameObject.SetActive(true));
    }

    /// <summary>
    /// Parenting with worldPositionStays false before setting localPosition makes x and y relative
    /// to the parent: SlashUp sits one unit above ScreenTouch. SetActive runs last, so a false flag
    /// leaves the object and all its children inactive.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true, float x = 0f, float y = 0f)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent, false);
        gameObject.transform.localPosition = new Vector3(x, y);
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// T needs a public parameterless constructor, as well as being a Component.
    /// </summary>
    static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    static UILabel Label(string name, Transform parent, string text, bool active = true)
    {
        UILabel label = Make<UILabel>(name, parent, active);
        label.text = text;
        return label;
    }

    static UIButton Button(string name, Transform parent, UnityAction action)
    {
        UIButton button = Make<UIButton>(name, parent);
        button.onClick.AddListener(action);
        return button;
    }

    /// <summary>
    /// Body and coin particle start inactive; the body gets a Sprite named "enemy" so the screen
    /// listing can name it.
    /// </summary>
    static Transform Enemy(string name, Transform pool)
    {
        EnemyController enemy = Make<EnemyController>(name, pool);
        enemy.body = Make<SpriteRenderer>(name + "Body", enemy.transform, false).gameObject;
        enemy.body.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "enemy" };
        enemy.coinParticle = Make<ParticleSystem>(name + "Coin", enemy.transform, false).gameObject;
        enemy.enemyDeadHolder = pool;
        return enemy.transform;
    }

    static GameObject Carousel(string name)
    {
        // Example's drag line needs a UICenterOnChild on the parent of the dragged item, which is
        // this carousel root.
        GameObject carousel = Make<UICenterOnChild>(name).gameObject;
        carousel.AddComponent<ScrollviewCenterResize>();
        return carousel;
    }

    // A carousel item: its button and sprite, a lock icon and a price label.
    static (GameObject, GameObject) Item(string name, Transform carousel)
    {
        // The lock icon is returned apart from the item, so the caller can set it on the item's
        // script.
        GameObject item = Make<UIButton>(name, carousel).gameObject;
        item.AddComponent<UISprite>();
        Label(name + "Price", item.transform, "");
        return (item, Make<UISprite>(name + "Lock", item.transform).gameObject);
    }
}
