// The host's part that Unity's scene files play: builds scene 1 (the menu) and scene 2 (the game)
// with the objects, sprites and fields the scripts use. Art is blank named sprites.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register hands both builders to Engine.Builders; Engine.Load clears every object and calls the
/// builder for its index, so each build starts from an empty scene and wires script fields straight
/// to the objects it makes.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Menu and Game key the builders in Register. Levels sizes both the menu's level buttons and
    /// sprites and the game's spawn points and level objects, so changing it changes both scenes.
    /// </summary>
    public const int Menu = 1, Game = 2, Levels = 12;

    /// <summary>The enemy animation controller's parameters.</summary>
    public static readonly string[] EnemyFlags = { "isFiring", "suspicious", "crouch" };

    /// <summary>Where each level's enemies stand, from its spawn point: one within 10 units, one
    /// seen within 25, one seen beyond 25, one behind the crate, one beyond 50.</summary>
    static readonly Vector3[] EnemyPlaces =
    {
        new Vector3(0, 0, 8), new Vector3(-10, 0, 15), new Vector3(20, 0, -30), new Vector3(6, 0, 16), new Vector3(0, 0, -60)
    };
    /// <summary>
    /// Halfway in x and z between a spawn point and the fourth enemy place (6, 0, 16), at that
    /// enemy's eye height of 1.5, so the segment from that eye to the spawn point passes within
    /// 0.75 of the centre, inside radius 1.
    /// </summary>
    static readonly Vector3 CratePlace = new Vector3(3, 1.5f, 8);

    /// <summary>
    /// Must run before the first Engine.Load, whose Builders lookup fails for an index with no
    /// builder; calling it again just overwrites both entries.
    /// </summary>
    public static void Register()
    {
        Engine.Builders[Menu] = BuildMenu;
        Engine.Builders[Game] = BuildGame;
    }

    /// <summary>
    /// Objects join Engine's list in the order made, which is the order Live, Host.Find and the
    /// frame's Awake, Start and Update passes walk; MainMenu is added before Store, so it runs
    /// first in each pass.
    /// </summary>
    static void BuildMenu()
    {
        Transform canvas = Make("Canvas").transform;
        GameObject menuObject = Make("Menu");
        MainMenu menu = menuObject.AddComponent<MainMenu>();
        Store store = menuObject.AddComponent<Store>();

        // Only MainPanel starts active; the other panels, and all under LevelPanel, stay out of
        // Live until a script turns them on.
        menu.newGamPanel = Make("MainPanel", canvas);
        menu.QuitPanel = Make("QuitPanel", canvas, false);
        menu.loadingPanel = Make("LoadingPanel", canvas, false);
        menu.LevelPanel = Make("LevelPanel", canvas, false);
        menu.GoldText = Add<Text>("Gold", menu.LevelPanel.transform);
        menu.MapPanel = Make("MapPanel", menu.LevelPanel.transform, false);
        Transform levelButtons = Make("LevelButtons", menu.MapPanel.transform).transform;
        // All twelve start not interactable, which Show prints as (locked).
        for (int i = 1; i <= Levels; i++) Button("Level" + i, levelButtons, Art("level")).interactable = false;
        menu.levelSelect = Arts("levelSelected", Levels);
        menu.shopPanel = Make("ShopPanel", menu.LevelPanel.transform, false);
        menu.SettingPanel = Make("SettingPanel", menu.LevelPanel.transform, false);
        menu.sensitivity = Add<Slider>("Sensitivity", menu.SettingPanel.transform);
        menu.sensitivity.maxValue = 3f;
        menu.AutomAim = new[] { Art("autoAimOff"), Art("autoAimOn") };
        menu.AutoAimButton = Button("AutoAim", menu.SettingPanel.transform, null);
        menu.musicoN = Arts("musicOn", 2);
        menu.musicoFF = Arts("musicOff", 2);
        // Both buttons are named Music, main panel first; only their place in this array tells
        // them apart here.
        menu.music = new[] { Button("Music", menu.newGamPanel.transform, null).gameObject, Button("Music", menu.SettingPanel.transform, null).gameObject };

        GameObject audio = Make("AudioSource");
        Add<AudioSource>("Music", audio.transform);
        Add<AudioSource>("Click", audio.transform);

        Transform shop = menu.shopPanel.transform;
        // Set before Items runs, since each item's Equip button takes this sprite when made.
        store.Equip = Art("equip");
        store.Equiped = Art("equipped");
        store.PistolsPanel = Make("PistolsPanel", shop);
        store.RiflesPanel = Make("RiflesPanel", shop, false);
        store.ShotGunPanel = Make("ShotGunPanel", shop, false);
        store.OtherPanel = Make("OtherPanel", shop, false);
        store.PistolsObjs = Items(store, "Pistol", store.PistolsPanel, 0, 50, 100, 150);
        store.RiflesObjs = Items(store, "Rifle", store.RiflesPanel, 200, 300, 400);
        store.ShotGunObjs = Items(store, "ShotGun", store.ShotGunPanel, 500);
        store.OthersObjs = new GameObject[0];
        // Child 3 is the Price (after Icon, Name and Damage), so this hides the price of the first
        // pistol, the one costing 0, which marks it owned from the start.
        store.PistolsObjs[0].transform.GetChild(3).gameObject.SetActive(false);
        store.NotEnoughCoinsPanel = Make("NotEnoughCoinsPanel", canvas, false);
        Make("NotEnoughCoins", store.NotEnoughCoinsPanel.transform);
        Make("BuyCoins", store.NotEnoughCoinsPanel.transform, false);
    }

    /// <summary>Each item: icon, name, damage, price (shown while unowned), equip button.</summary>
    static GameObject[] Items(Store store, string name, GameObject panel, params int[] prices)
    {
        // Children keep a fixed order, Icon, Name, Damage, Price, Equip, that index lookups such
        // as GetChild(3) rely on; prices 0, 50, 100, 150 give Pistol0 to Pistol3 with Price texts
        // "0" to "150".
        GameObject[] items = new GameObject[prices.Length];
        for (int i = 0; i < prices.Length; i++)
        {
            items[i] = Make(name + i, panel.transform);
            Make("Icon", items[i].transform);
            Make("Name", items[i].transform);
            Make("Damage", items[i].transform);
            Add<Text>("Price", items[i].transform).text = prices[i].ToString();
            Button("Equip", items[i].transform, store.Equip);
        }
        return items;
    }

    static void BuildGame()
    {
        GamePlayDesign game = Make("GamePlay").AddComponent<GamePlayDesign>();
        game.player = Make("Player");
        game.player.tag = "Player";
        game.player.AddComponent<Collider>().radius = 2f;
        game.player.AddComponent<vp_FPInput>();
        game.player.AddComponent<vp_NGUISimpleHUDMobile>();
        game.player.AddComponent<vp_Respawner>();
        game.Guns = Make("Guns", game.player.transform);
        GameObject camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.rotation = Quaternion.LookRotation(new Vector3(1, -0.5f, 1));
        Make("Billboard").AddComponent<CameraFacingBillboard>();
        Make("StartAppBackPlugin").AddComponent<StartAppBackPlugin>();

        game.PlayerTransformationPosition = Make("SpawnPoints");
        game.LevelsToEnable = Make("Levels");
        for (int level = 0; level < Levels; level++)
        {
            // Levels stand 100 units apart along x: Level4 spawns at (300, 0, 0), its nearest
            // enemy at (300, 0, 8). Each place is at most 60 units from its spawn, and a
            // neighbouring level's nearest enemy is about 85 away.
            Vector3 spawn = new Vector3(100 * level, 0, 0);
            Make("Spawn" + (level + 1), game.PlayerTransformationPosition.transform).transform.position = spawn;
            // Levels start inactive, so their enemies and crate are out of Live: tag searches,
            // raycasts and script calls skip them until a script activates one.
            Transform levelObject = Make("Level" + (level + 1), game.LevelsToEnable.transform, false).transform;
            foreach (Vector3 place in EnemyPlaces) Enemy(levelObject, spawn + place);
            GameObject crate = Make("Crate", levelObject);
            crate.tag = "crate";
            crate.transform.position = spawn + CratePlace;
            crate.AddComponent<Collider>().radius = 1f;
        }
        game.Environments = Make("Environments");
        for (int i = 1; i <= 3; i++) Make("Environment" + i, game.Environments.transform, false);

        Transform canvas = Make("Canvas").transform;
        game.MousePad = Make("MousePad", canvas);
        game.MousePad.AddComponent<vp_UITouchLook>();
        game.HUD = new[] { Make("HUD", canvas), Make("Controls", canvas) };
        game.AutoAim = Make("Crosshair", game.HUD[0].transform);
        game.AutoAim.AddComponent<vp_NGUICrosshair>();
        Make("DamageFlash", game.HUD[0].transform, false);
        game.enemiesTargetText = Add<Text>("Enemies", game.HUD[0].transform);
        Slider health = Add<Slider>("Health", game.HUD[0].transform);
        health.maxValue = health.value = 100f;
        game.Knob = Make("Knob", game.HUD[1].transform, false);

        game.PausePanel = Make("PausePanel", canvas, false);
        game.slider = Add<Slider>("Sensitivity", game.PausePanel.transform);
        game.slider.maxValue = 3f;
        game.AutomAim = new[] { Art("autoAimOff"), Art("autoAimOn") };
        game.AutoAimButton = Button("AutoAim", game.PausePanel.transform, null);

        game.LevelFailPanel = Make("LevelFailPanel", canvas, false);
        game.LevelCompletePanel = Make("LevelCompletePanel", canvas, false);
        // Index 0 is the fail panel's text, index 1 the complete panel's.
        game.enemyKilledRewardText = new[] { Add<Text>("Kills", game.LevelFailPanel.transform), Add<Text>("Kills", game.LevelCompletePanel.transform) };
        game.RewardText = new[] { Add<Text>("Gold", game.LevelFailPanel.transform), Add<Text>("Gold", game.LevelCompletePanel.transform) };
        game.TimerText = Add<Text>("Timer", game.LevelFailPanel.transform);
        game.rewardButton = Make("RewardButton", game.LevelFailPanel.transform);
        game.contButton = Make("ContinueButton", game.LevelFailPanel.transform, false);
        game.RewardPanel = Make("RewardPanel", canvas, false);
    }

    /// <summary>Tagged "enemy", with its eye inside its own collider and a bullet of two flashes.</summary>
    static void Enemy(Transform level, Vector3 place)
    {
        GameObject enemy = Make("Enemy", level);
        enemy.tag = "enemy";
        enemy.transform.position = place;
        enemy.AddComponent<Collider>().radius = 2f;
        enemy.AddComponent<Animator>();
        EnemyAI ai = enemy.AddComponent<EnemyAI>();
        // The eye sits 1.5 above the centre, inside the radius-2 collider, which Physics.Raycast
        // skips when it holds the ray's start; its world position is set by hand because a
        // Transform here does not follow its parent.
        ai.EYE = Make("EYE", enemy.transform);
        ai.EYE.transform.position = place + new Vector3(0, 1.5f, 0);
        ai.Bullet = Make("Bullet", enemy.transform);
        Make("MuzzleFlash", ai.Bullet.transform, false);
        Make("Fire", ai.Bullet.transform, false);
    }

    /// <summary>
    /// Each new GameObject adds itself to Engine's list; a null parent makes a root, and children
    /// of an inactive object drop out of Live.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    static Button Button(string name, Transform parent, Sprite sprite)
    {
        Button button = Add<Button>(name, parent);
        button.gameObject.AddComponent<Image>().sprite = sprite;
        return button;
    }

    static Sprite Art(string name) { return new Sprite { name = name }; }

    /// <summary>
    /// Numbered from 1: Arts("musicOn", 2) gives musicOn1 and musicOn2.
    /// </summary>
    static Sprite[] Arts(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++) sprites[i] = Art(name + (i + 1));
        return sprites;
    }
}
