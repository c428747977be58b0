// The game's scenes, which Unity keeps as files, built here in code: each object with the project's
// components, wired the way the scene wires them.
using System;
using System.Collections.Generic;
using System.Linq;
using CoverShooter;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene of the game in code. Start registers one builder per scene name with Engine
/// and loads Boot. Engine runs a builder while its building flag is set, so objects made or hidden
/// inside send no messages until the load wakes the active roots. The helpers make named objects,
/// labels, sliders and characters, and each builder wires them into its manager's public fields.
/// GamePlay also adds twenty inactive levels, each made by Level from LevelScripts.
/// </summary>
public static class Scenes
{
    /// <summary>Registers every scene and starts the first one, whose AdsManager loads Home.</summary>
    public static void Start()
    {
        // These names must match the ones passed to scene loads, such as "GamePlay" in
        // WeaponsManager.Play; an unregistered name throws KeyNotFoundException in Engine.Load.
        Engine.Register("Boot", Boot);
        Engine.Register("Home", Home);
        Engine.Register("Missions", Missions);
        Engine.Register("Weapons", Weapons);
        Engine.Register("Store", Store);
        Engine.Register("GamePlay", GamePlay);
        Engine.Start("Boot");
    }

    /// <summary>
    /// The GameObject constructor lists each new object as a root, and SetParent moves it into its
    /// parent's children. Siblings therefore keep their creation order in Engine.All and in Look.
    /// Inside a build, passing active as false only records the flag.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var obj = new GameObject(name);
        if (parent != null) obj.transform.SetParent(parent.transform);
        obj.SetActive(active);
        return obj;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Slider Slider(string name, GameObject parent)
    {
        var slider = Obj(name, parent).AddComponent<Slider>();
        slider.value = 1;
        return slider;
    }

    static CharacterMotor Character(string name, GameObject parent, float health)
    {
        var character = Obj(name, parent);
        // Health goes on first, because the stub CharacterMotor reads IsAlive from the
        // CharacterHealth on the same object. The Collider is what the host's enter command hands
        // to a trigger.
        character.AddComponent<CharacterHealth>().Health = health;
        character.AddComponent<Collider>();
        return character.AddComponent<CharacterMotor>();
    }

    static void Boot()
    {
        var ads = Obj("AdsManager").AddComponent<AdsManager>();
        ads.banner_adunit_array = new[] { "banner-1" };
        ads.interstatial_adunit_array = new[] { "interstitial-1", "interstitial-2", "interstitial-3" };
        ads.rewarded_adunit_array = new[] { "rewarded-1", "rewarded-2" };
        ads.gameObject.AddComponent<AdsManagerEventListener>();
        var sound = Obj("SoundManager").AddComponent<SoundManager>();
        // Music hangs under SoundManager, so it is destroyed or kept along with that root, and it
        // starts playing at build.
        sound.backgroundsound = Obj("Music", sound.gameObject).AddComponent<AudioSource>();
        sound.backgroundsound.Play();
        sound.btnsound = Obj("ButtonSound", sound.gameObject).AddComponent<AudioSource>();
    }

    static void Home()
    {
        var menu = Obj("MainMenu").AddComponent<MainMenu>();
        var root = menu.gameObject;
        menu.CoinsText = Label("CoinsText", root);
        // Loading and the Exit, Setting and Credit dialogs start hidden, while cp_Dlg starts
        // shown.
        menu.Loading = Obj("Loading", root, false);
        menu.Exit_Dlg = Obj("Exit_Dlg", root, false);
        menu.Setting_Dlg = Obj("Setting_Dlg", root, false);
        // Both sliders sit under the hidden Setting_Dlg, so neither GameObject.Find nor the host
        // can reach them until it is shown.
        menu.MasterSound = Slider("MasterSound", menu.Setting_Dlg);
        menu.SFXSound = Slider("SFXSound", menu.Setting_Dlg);
        menu.Credit_Dlg = Obj("Credit_Dlg", root, false);
        menu.cp_Dlg = Obj("cp_Dlg", root);
    }

    static void Missions()
    {
        var missions = Obj("MissionsManager").AddComponent<MissionsManager>();
        var root = missions.gameObject;
        missions.CoinsText = Label("CoinsText", root);
        // Mission buttons are numbered from 1, so Levels[0] is Mission1 and Levels[19] is
        // Mission20; each one carries a Lock child.
        missions.Levels = Enumerable.Range(1, 20).Select(i =>
        {
            var button = Obj("Mission" + i, root);
            Obj("Lock", button);
            return button;
        }).ToArray();
        missions.Loading = Obj("Loading", root, false);
    }

    static void Weapons()
    {
        var weapons = Obj("WeaponsManager").AddComponent<WeaponsManager>();
        weapons.Loading = Obj("Loading", weapons.gameObject, false);
    }

    static void Store()
    {
        var store = Obj("StoreManager").AddComponent<StoreManager>();
        var root = store.gameObject;
        store.CoinsText = Label("CoinsText", root);
        store.Coins_dlg = Obj("Coins_dlg", root);
        store.Health_dlg = Obj("Health_dlg", root, false);
        store.Guns_Dlg = Obj("Guns_Dlg", root, false);
        store.Grenades_dlg = Obj("Grenades_dlg", root, false);
        // Four lock images sit under the hidden Guns_Dlg, each with a Text child reading "Locked";
        // GunLock1 is element 0.
        store.Gun_Lock_imags = Enumerable.Range(1, 4).Select(i =>
        {
            var image = Obj("GunLock" + i, store.Guns_Dlg);
            Label("Text", image, "Locked");
            return image;
        }).ToArray();
        store.insuficientcoin_dlg = Obj("insuficientcoin_dlg", root, false);
        store.purchase_succesfull_dlg = Obj("purchase_succesfull_dlg", root, false);
        store.Loading = Obj("Loading", root, false);
        // The checker is a separate root, and its coins field is the very Text the store uses, so
        // both refer to one label.
        var checker = Obj("RewardedVideoChecker").AddComponent<RewardedVideoChecker>();
        checker.getMoreCoinsButton = Obj("GetMoreCoins", checker.gameObject);
        checker.rewardedNotAvailableDlg = Obj("RewardedNotAvailable", checker.gameObject, false);
        checker.coins = store.CoinsText;
    }

    /// <summary>
    /// The script of each level by LevelNo. Levels without a script of their own take the one that
    /// checks as many enemies as they hold.
    /// </summary>
    static readonly Type[] LevelScripts =
    {
        typeof(Level1), typeof(Level2), typeof(Level3), typeof(Level4), typeof(Level4),
        typeof(Level4), typeof(Level8), typeof(Level8), typeof(Level3), typeof(Level8),
        typeof(Level4), typeof(Level17), typeof(Level8), typeof(Level2), typeof(Level4),
        typeof(Level8), typeof(Level17), typeof(Level17), typeof(Level8), typeof(Level17),
    };

    /// <summary>
    /// Gives the number of enemies built for each script type. Every type in LevelScripts needs an
    /// entry, or Level throws KeyNotFoundException. For example, index 11 (level 12) uses Level17
    /// and gets six enemies.
    /// </summary>
    static readonly Dictionary<Type, int> EnemyCounts = new Dictionary<Type, int>
    {
        [typeof(Level1)] = 2, [typeof(Level2)] = 2, [typeof(Level3)] = 2,
        [typeof(Level4)] = 3, [typeof(Level8)] = 4, [typeof(Level17)] = 6,
    };

    static void GamePlay()
    {
        var game = Obj("GameController").AddComponent<GameController>();
        game.Main_Camera = Obj("Camera").AddComponent<ThirdPersonCamera>();
        var player = Character("Player", null, 300).gameObject;
        player.tag = "Player";
        player.AddComponent<ThirdPersonController>();
        // The player, a root with 300 health, is hidden during the build. Its scripts therefore
        // get Awake only when something later activates it.
        player.SetActive(false);
        game.Player = player;
        game.weapon = Enumerable.Range(0, 6).Select(i => Obj("Weapon" + i, player, false)).ToArray();
        game.Hostler_weapons = new GameObject[0];
        var ui = Obj("UI");
        var controls = Obj("Controls", ui, false);
        game.Gernadetext = Label("GrenadeText", ui);
        game.medicalKitText = Label("MedicalKitText", ui);
        game._TimeCounter = Obj("Timer", ui).AddComponent<TimeCounter>();
        game._TimeCounter.TimeText = game._TimeCounter.gameObject.AddComponent<Text>();
        game.completedlg = Obj("Completed", ui, false);
        var dialog = game.completedlg.AddComponent<levelCompleteDlg>();
        dialog.Head_Text = Label("Head", game.completedlg);
        dialog.Body_Text = Label("Body", game.completedlg);
        dialog.Leg_Text = Label("Leg", game.completedlg);
        dialog.Foot_Text = Label("Foot", game.completedlg);
        dialog.Earned_Text = Label("Earned", game.completedlg);
        dialog.Total_Text = Label("Total", game.completedlg);
        game.completedlg.AddComponent<ShowInterstitial>();
        game.faileddlg = Obj("Failed", ui, false);
        game.faileddlg.AddComponent<ShowInterstitial>();
        game.pauseddlg = Obj("Paused", ui, false);
        game.loading = Obj("Loading", ui, false);
        // Builds one level per LevelScripts entry, twenty in all and in that order; the Select
        // index is the level number minus one.
        game.Levels = LevelScripts.Select((script, index) => Level(index, script, player, controls)).ToArray();
    }

    static GameObject Level(int index, Type script, GameObject player, GameObject controls)
    {
        // Each level is an inactive root named from 1, so index 0 is Level1, and no level wakes at
        // scene load.
        var level = Obj("Level" + (index + 1), null, false);
        var start = Obj("Start", level).transform;
        start.position = new Vector3(index * 10, 0, 5);
        var path = Obj("Path" + (index + 1), level).AddComponent<SWS.PathManager>();
        var dummy = Obj("Dummy", level);
        dummy.AddComponent<SWS.splineMove>();
        var enemies = Enumerable.Range(1, EnemyCounts[script]).Select(i => Character("Enemy" + i, level, 100)).ToArray();
        var intro = Obj("IntroCamera", level).AddComponent<DisableCamera>();
        intro.LevelEnemies = enemies.Select(enemy => enemy.gameObject.AddComponent<AIFire>()).ToArray();
        // Each AIFire is disabled before its level is ever woken, so Wake later sends it Awake but
        // no OnEnable, and it holds fire until enabled.
        foreach (var fire in intro.LevelEnemies) fire.enabled = false;
        intro.player = player.GetComponent<CharacterHealth>();
        intro.UI_Controls = controls;
        // The script is reached through dynamic, so the five fields are matched by name at run
        // time. A script type without an accessible member of one of these names throws a
        // RuntimeBinderException, and the build fails.
        dynamic logic = level.AddComponent(script);
        logic._player = player;
        logic.dUMMY_player = dummy;
        logic.start_position = start;
        logic.path = path;
        logic.enemy = enemies;
        // Only the first level gets the cutscene trigger, with its collider, six hidden guns and a
        // cowboy whose mesh starts hidden.
        if (index == 0)
        {
            var trigger = Obj("CutsceneTrigger", level).AddComponent<Disabled_Self>();
            trigger.gameObject.AddComponent<Collider>();
            trigger.Guns = Enumerable.Range(0, 6).Select(i => Obj("CutsceneGun" + i, level, false)).ToArray();
            trigger.cowboy = Obj("Cowboy", level).AddComponent<SkinnedMeshRenderer>();
            trigger.cowboy.enabled = false;
        }
        // Only level 5 has the jeep. Its mover follows the level's path, so its distance grows
        // each frame, and it carries a Driver character and a Turret.
        if (index == 4)
        {
            var jeep = Obj("Jeep", level);
            jeep.AddComponent<SWS.splineMove>().pathContainer = path;
            jeep.AddComponent<StopJeeplevel5>().jeepplayer = Character("Driver", jeep, 100);
            Obj("Turret", jeep).AddComponent<GunRotator>();
        }
        return level;
    }
}
