/*
 * Plays levels through PlayLevel, which boots with all twenty missions unlocked and goes Missions,
 * then Weapons, then GamePlay. The tests check level set-up, the GameController buttons, the
 * timer, winning and losing, banking of coins, and the cutscene, turret and jeep scripts.
 * Engine.Run takes seconds of play, Engine.Frame advances one frame, and Kill sets a named
 * CharacterHealth straight to zero. Level numbers are zero-based while level objects are named
 * from one, so PlayLevel(3) shows Level4.
 */
using System;
using System.Linq;
using CnControls;
using CoverShooter;
using UnityEngine;
using Xunit;
using static Play;

public class GamePlayTests
{
    static void Kill(string name) => Get<CharacterHealth>(name).Health = 0;

    [Fact]
    public void ALevelStartsWithItsWeaponsTimeCountsPlaceAndPath()
    {
        PlayLevel(0);
        Assert.True(Shown("Level1"));
        Assert.False(Shown("Level2"));
        // With nothing saved, level 0 starts with Weapon0 and Weapon2, a 2:00 timer, and two each
        // of grenades and medical kits.
        Assert.Equal(new[] { "Weapon0", "Weapon2" }, Get<CharacterMotor>("Player").Weapons.Select(slot => slot.Item.name));
        Assert.Equal("2:00", Text("Timer"));
        Assert.Equal("2", Text("GrenadeText"));
        Assert.Equal("2", Text("MedicalKitText"));
        // The player is placed on Start and the Dummy follows Path1. Background music stays off
        // during play and only restarts on Home.
        Assert.Equal(Get<Transform>("Start").position, Get<Transform>("Player").position);
        Assert.Same(Get<SWS.PathManager>("Path1"), Get<SWS.splineMove>("Dummy").pathContainer);
        Assert.False(SoundManager.instance.backgroundsound.isPlaying);
    }

    [Fact]
    public void OtherLevelsGetThreeMinutes()
    {
        PlayLevel(1);
        Assert.Equal("3:00", Text("Timer"));
    }

    [Fact]
    public void TheIntroEndLetsTheFightBegin()
    {
        PlayLevel(0);
        Assert.False(Get<AIFire>("Enemy1").enabled);
        Click<DisableCamera>(intro => intro._Disable());
        // Ending the intro turns on player damage, the controls and both enemies' AIFire, which
        // start disabled.
        Assert.True(Get<CharacterHealth>("Player").IsTakingDamage);
        Assert.True(Shown("Controls"));
        Assert.False(Shown("IntroCamera"));
        Assert.True(Get<AIFire>("Enemy1").enabled && Get<AIFire>("Enemy2").enabled);
    }

    [Fact]
    public void ChangeWeaponTogglesBetweenTheSlots()
    {
        PlayLevel(0);
        Click<GameController>(game => game.ChangeWeapon());
        // Weapon is counted from one, so toggling goes 1, then 2, then 1.
        Assert.Equal(2, Get<CharacterMotor>("Player").Weapon);
        Click<GameController>(game => game.ChangeWeapon());
        Assert.Equal(1, Get<CharacterMotor>("Player").Weapon);
    }

    [Fact]
    public void AGrenadeIsThrownOnlyWhileAnyAreLeft()
    {
        // With one grenade saved, the second throw finds none left: the count ends at 0 and only
        // one grenade is thrown.
        PlayLevel(0, ("Gernade", 1));
        Click<GameController>(game => game.ThrowGernade());
        Click<GameController>(game => game.ThrowGernade());
        Assert.Equal(0, PlayerPrefs.GetInt("Gernade"));
        Assert.Equal("0", Text("GrenadeText"));
        Assert.Equal(1, Get<ThirdPersonController>("Player").GrenadesThrown);
    }

    [Fact]
    public void AMedicalKitHealsOnlyBelow230()
    {
        PlayLevel(0);
        // 230 is the cut-off. At 230 a kit does nothing; at 229 it heals to 300 and uses one of
        // the default two kits.
        Get<CharacterHealth>("Player").Health = 230;
        Click<GameController>(game => game.OnMedical());
        Assert.Equal(230, Get<CharacterHealth>("Player").Health);
        Get<CharacterHealth>("Player").Health = 229;
        Click<GameController>(game => game.OnMedical());
        Assert.Equal(300, Get<CharacterHealth>("Player").Health);
        Assert.Equal("1", Text("MedicalKitText"));
    }

    [Fact]
    public void NoMedicalKitLeftHealsNothing()
    {
        PlayLevel(0, ("MedicalKit", 0));
        Get<CharacterHealth>("Player").Health = 10;
        Click<GameController>(game => game.OnMedical());
        Assert.Equal(10, Get<CharacterHealth>("Player").Health);
    }

    [Fact]
    public void PauseSlowsTimeAndResumeRestoresIt()
    {
        PlayLevel(0);
        Click<GameController>(game => game.OnPaused());
        // Pause slows time to 0.01 rather than stopping it, and it hides the crosshair.
        Assert.Equal(0.01f, Time.timeScale);
        Assert.False(Get<ThirdPersonCamera>("Camera").IsCrosshairEnabled);
        Assert.True(Shown("Paused"));
        Click<GameController>(game => game.OnResume());
        Assert.Equal(1, Time.timeScale);
        Assert.True(Get<ThirdPersonCamera>("Camera").IsCrosshairEnabled);
        Assert.False(Shown("Paused"));
    }

    [Fact]
    public void KillingTheEnemiesCompletesTheLevelAfterTwoSecondsAndStopsTheTimer()
    {
        PlayLevel(0);
        Kill("Enemy1");
        Kill("Enemy2");
        // Completion waits two seconds: it is not shown at 1.9 s but is shown by 2.1 s. After that
        // the timer text stays frozen for 200 more seconds and the level never fails.
        Engine.Run(1.9f);
        Assert.False(Shown("Completed"));
        Engine.Run(0.2f);
        Assert.True(Shown("Completed"));
        string time = Text("Timer");
        Engine.Run(200);
        Assert.Equal(time, Text("Timer"));
        Assert.False(Shown("Failed"));
    }

    [Fact]
    public void ALevelPassesOnlyWhenEveryCheckedEnemyIsDead()
    {
        // Level index 16 has six enemies that must all die; five dead is not enough even after
        // three seconds.
        PlayLevel(16);
        for (int i = 1; i <= 5; i++) Kill("Enemy" + i);
        Engine.Run(3);
        Assert.False(Shown("Completed"));
        Kill("Enemy6");
        Engine.Run(3);
        Assert.True(Shown("Completed"));
    }

    [Fact]
    public void ThePlayersDeathFailsTheLevelAfterThreeSeconds()
    {
        PlayLevel(0);
        Kill("Player");
        // Failure comes three seconds after death: not at 2.9 s, but by 3.1 s.
        Engine.Run(2.9f);
        Assert.False(Shown("Failed"));
        Engine.Run(0.2f);
        Assert.True(Shown("Failed"));
    }

    [Fact]
    public void TheLevelFailsWhenTheTimeRunsOut()
    {
        PlayLevel(0);
        // Level 0 has 120 seconds. At 119 the level still runs; at 120.1 it fails and the timer
        // shows 0:00.
        Engine.Run(119);
        Assert.False(Shown("Failed"));
        Engine.Run(1.1f);
        Assert.True(Shown("Failed"));
        Assert.Equal("0:00", Text("Timer"));
    }

    [Fact]
    public void LevelCompleteBanksTheCountersAndUnlocksTheNextMission()
    {
        // Worked example: 10 + 20 + 5 + 5 = 40 earned, added to the 100 coins shown when no Coin
        // is saved, gives 140. All four counters go back to 0, and UnlockMission rises from 1 to
        // 2.
        PlayLevel(0, ("Head", 10), ("Body", 20), ("Leg", 5), ("Foot", 5));
        PlayerPrefs.SetInt("UnlockMission", 1);
        Kill("Enemy1");
        Kill("Enemy2");
        Engine.Run(2.1f);
        Assert.Equal(new[] { "10", "20", "5", "5", "40", "140" }, new[] { "Head", "Body", "Leg", "Foot", "Earned", "Total" }.Select(Text));
        Assert.Equal(140, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(0, PlayerPrefs.GetInt("Head") + PlayerPrefs.GetInt("Body") + PlayerPrefs.GetInt("Leg") + PlayerPrefs.GetInt("Foot"));
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockMission"));
    }

    [Fact]
    public void OnlyTheNewestLevelUnlocksAndNeverPastTheTwentieth()
    {
        // Level 0 with three missions unlocked is not the newest, so nothing changes. Level 19 is
        // the newest, but twenty is the ceiling, so it stays at 20.
        foreach (var (levelNo, unlocked) in new[] { (0, 3), (19, 20) })
        {
            PlayLevel(levelNo);
            PlayerPrefs.SetInt("UnlockMission", unlocked);
            Get<GameController>("GameController").OnLevelPassed();
            Frames();
            Assert.Equal(unlocked, PlayerPrefs.GetInt("UnlockMission"));
        }
    }

    [Fact]
    public void AfterALevelHomeRestartAndNextRestoreTimeAndLoad()
    {
        PlayLevel(3);
        // Pausing first shows that Home still restores timeScale to 1. Home shows Loading, loads
        // the Home scene without an interstitial, and restarts the background music.
        Click<GameController>(game => game.OnPaused());
        Get<GameController>("GameController").Home();
        Assert.True(Shown("Loading"));
        int ads = Interstitials;
        Frames();
        Assert.Equal(("Home", 1f, ads), (Engine.Scene, Time.timeScale, Interstitials));
        Assert.True(SoundManager.instance.backgroundsound.isPlaying);
        foreach (var (button, adsShown, level) in new (Action<GameController>, int, string)[] {
            (g => g.Restart(), 1, "Level4"), (g => g.Restart1(), 0, "Level4"), (g => g.Next(), 0, "Level5") })
        {
            PlayLevel(3);
            ads = Interstitials;
            Click(button);
            Assert.Equal(("GamePlay", ads + adsShown), (Engine.Scene, Interstitials));
            Assert.True(Shown(level));
        }
    }

    [Fact]
    public void NextOnTheTwentiethLevelReplaysIt()
    {
        PlayLevel(19);
        Click<GameController>(game => game.Next());
        // On index 19, Next keeps LevelNo at 19 instead of moving to 20.
        Assert.Equal(19, PlayerPrefs.GetInt("LevelNo"));
    }

    [Fact]
    public void TheCutsceneTriggerSwapsThePlayerForTheCowboyWithItsGuns()
    {
        PlayLevel(0, ("pweapon", 1), ("weapon1", 1));
        // An enemy's collider leaves everything in place; only the player's collider fires the
        // swap. The swap hides the player and the trigger, enables the cowboy's renderer and shows
        // the two cutscene guns expected for the saved weapons.
        Engine.Trigger(GameObject.Find("CutsceneTrigger"), Get<Collider>("Enemy1"));
        Assert.True(Shown("Player"));
        Engine.Trigger(GameObject.Find("CutsceneTrigger"), Get<Collider>("Player"));
        Assert.Equal(new[] { "CutsceneGun1", "CutsceneGun2" }, Engine.All().Where(o => o.activeInHierarchy && o.name.StartsWith("CutsceneGun")).Select(o => o.name));
        Assert.True(Get<SkinnedMeshRenderer>("Cowboy").enabled);
        Assert.False(Shown("Player"));
        Assert.False(Shown("CutsceneTrigger"));
    }

    [Fact]
    public void TheTurretTurnsWithTheJoystickAlone()
    {
        PlayLevel(4);
        CnInputManager.SetAxis("Horizontal", 1);
        Engine.Run(1);
        CnInputManager.SetAxis("Horizontal", 0);
        var turned = Get<Transform>("Turret").rotation;
        // A quaternion's y is sin(θ/2), so sin(π/12) ≈ 0.259 means a 30° turn in one second at
        // full horizontal input, checked to two decimals. With the input back at 0, the rotation
        // must stay put.
        Assert.Equal(Math.Sin(Math.PI / 12), turned.y, 2);
        Engine.Run(1);
        Assert.Equal(turned, Get<Transform>("Turret").rotation);
    }

    [Fact]
    public void TheJeepStopsOnItsPathWhenItsDriverDies()
    {
        PlayLevel(4);
        Kill("Driver");
        Engine.Frame();
        // The distance is read one frame after the driver dies and must not grow over the next
        // second.
        float gone = Get<SWS.splineMove>("Jeep").distance;
        Engine.Run(1);
        Assert.Equal(gone, Get<SWS.splineMove>("Jeep").distance);
    }
}
