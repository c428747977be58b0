/*
 * Checks the menu scenes through clicks and frames: which scene each MainMenu, MissionsManager and
 * WeaponsManager button loads, the Loading screen shown before a load, when interstitials appear,
 * the dialogs, the saved volumes and quality level, and which missions and weapons can be chosen.
 * Most tests boot afresh. The SoundManager test starts up by hand and checks after a single frame.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void HomeShowsTheCoinsAndLeadsOnShowingLoadingFirst()
    {
        // Only Mission shows an interstitial on the way. Loading appears at once, and the scene
        // changes within the following Frames.
        foreach (var (button, scene, ads) in new (Action<MainMenu>, string, int)[] { (m => m.Mission(), "Missions", 1), (m => m.Weapon(), "Weapons", 0), (m => m.Store(), "Store", 0) })
        {
            Boot();
            // 100 is the coin count shown when no Coin is saved.
            Assert.Equal("100", Text("CoinsText"));
            button(Get<MainMenu>("MainMenu"));
            Assert.True(Shown("Loading"));
            Frames();
            Assert.Equal(scene, Engine.Scene);
            Assert.Equal(ads, Interstitials);
        }
    }

    [Fact]
    public void ExitAsksFirstAndQuitsOnYes()
    {
        Boot();
        Click<MainMenu>(menu => menu.OnExit());
        Assert.True(Shown("Exit_Dlg"));
        Click<MainMenu>(menu => menu.OnExitNo());
        Assert.False(Shown("Exit_Dlg"));
        Click<MainMenu>(menu => menu.OnExit());
        Click<MainMenu>(menu => menu.OnExitYes());
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void SettingsSetAndSaveTheVolumesAndTheQualityBehindLoading()
    {
        Boot();
        Click<MainMenu>(menu => menu.OnSetting());
        Get<Slider>("MasterSound").value = 0.4f;
        Get<Slider>("SFXSound").value = 0.7f;
        // The slider values take effect on a frame, not when they are set. The master value goes
        // to the background volume, and the SFX value is saved as "btnsound".
        Frames();
        Assert.Equal(0.4f, SoundManager.instance.backgroundsound.volume);
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("btnsound"));
        Click<MainMenu>(menu => menu.OnSettingNo());
        Assert.False(Shown("Setting_Dlg"));
        Click<MainMenu>(menu => menu.SetQuality(2));
        Assert.Contains("quality level 2", Engine.Log);
        // A quality change shows Loading, which is gone again after one second.
        Assert.True(Shown("Loading"));
        Engine.Run(1);
        Assert.False(Shown("Loading"));
        Click<MainMenu>(menu => menu.Store());
        // Going to Store and back reloads Home, which must read the saved volumes back into the
        // slider and the button sound.
        Click<StoreManager>(store => store.Home());
        Assert.Equal(0.4f, Get<MainMenu>("MainMenu").MasterSound.value);
        Assert.Equal(0.7f, SoundManager.instance.btnsound.volume);
    }

    [Fact]
    public void CreditsOpenAndCloseAndTheCrossPromotionStartsHidden()
    {
        Boot();
        Assert.False(Shown("cp_Dlg"));
        Click<MainMenu>(menu => menu.OnCredits());
        Assert.True(Shown("Credit_Dlg"));
        Click<MainMenu>(menu => menu.OnCreditsNo());
        Assert.False(Shown("Credit_Dlg"));
        Get<MainMenu>("MainMenu").cp_Dlg.SetActive(true);
        Click<MainMenu>(menu => menu.onCpDlgCancel());
        Assert.False(Shown("cp_Dlg"));
    }

    [Fact]
    public void OneSoundManagerRestoresTheVolumesAndPlaysEveryButton()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetFloat("bcksound", 0.3f);
        SoundManager.instance = null;
        Scenes.Start();
        // After only the first frame, the saved bcksound of 0.3 is already on the background
        // sound.
        Engine.Frame();
        Assert.Equal(0.3f, SoundManager.instance.backgroundsound.volume);
        Engine.Frame();
        Click<MainMenu>(menu => menu.OnCredits());
        Click<MainMenu>(menu => menu.Store());
        // Two clicks give two plays of the button sound, and after the scene load exactly one
        // object named SoundManager exists.
        Assert.Equal(2, SoundManager.instance.btnsound.plays);
        Assert.Single(Engine.All(), o => o.name == "SoundManager");
    }

    [Fact]
    public void MissionsUnlockInOrderAndAnUnlockedOneLeadsToWeapons()
    {
        Boot(("UnlockMission", 3), ("Coin", 250));
        Click<MainMenu>(menu => menu.Mission());
        Assert.Equal("250", Text("CoinsText"));
        // Child 0 of each level button is active only for indices 3 and 4, so with UnlockMission
        // 3, missions 0 to 2 are open.
        Assert.Equal(new[] { 0, 0, 0, 1, 1 }, Enumerable.Range(0, 5).Select(i => Get<MissionsManager>("MissionsManager").Levels[i].transform.GetChild(0).gameObject.activeSelf ? 1 : 0));
        int ads = Interstitials;
        // Index 3 is not open, so nothing loads and no ad shows. Index 2 shows one interstitial,
        // saves LevelNo 2 and goes to Weapons.
        Click<MissionsManager>(missions => missions.SelectLevel(3));
        Assert.Equal("Missions", Engine.Scene);
        Assert.Equal(ads, Interstitials);
        Click<MissionsManager>(missions => missions.SelectLevel(2));
        Assert.Equal(ads + 1, Interstitials);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelNo"));
        Assert.Equal("Weapons", Engine.Scene);
    }

    [Fact]
    public void MissionsButtonsLoadStoreWeaponsAndHome()
    {
        foreach (var (button, scene) in new (Action<MissionsManager>, string)[] { (m => m.OnStore(), "Store"), (m => m.OnWeapon(), "Weapons"), (m => m.OnHome(), "Home") })
        {
            Boot();
            Click<MainMenu>(menu => menu.Mission());
            Click(button);
            Assert.Equal(scene, Engine.Scene);
        }
    }

    [Fact]
    public void OnlyOwnedWeaponsAreChosenAndPlayLoadsGamePlay()
    {
        Boot(("weapon3", 1));
        Click<MainMenu>(menu => menu.Weapon());
        Click<WeaponsManager>(weapons => weapons.SelectPrimary(1));
        // Weapon 1 is not owned, so pweapon stays unsaved and GetInt returns the -1 default.
        Assert.Equal(-1, PlayerPrefs.GetInt("pweapon", -1));
        Click<WeaponsManager>(weapons => weapons.SelectPrimary(3));
        Click<WeaponsManager>(weapons => weapons.SelectSecondary(0));
        Click<WeaponsManager>(weapons => weapons.Play());
        Assert.Equal("GamePlay", Engine.Scene);
        var slots = Get<CoverShooter.CharacterMotor>("Player").Weapons;
        // Primary 3 fills the first slot and secondary 0 fills the second.
        Assert.Equal(new[] { "Weapon3", "Weapon0" }, slots.Select(slot => slot.Item.name));
    }
}
