/*
 * Exercises StoreManager after OpenStore boots with the given saved data and clicks Store on the
 * main menu. The tests check tab switching, the gun locks, coin purchases that succeed or open the
 * insufficient-coins dialog, and the real-money buttons, reading back PlayerPrefs, texts and shown
 * objects.
 */
using System;
using UnityEngine;
using Xunit;
using static Play;

public class StoreTests
{
    static void OpenStore(params (string key, object value)[] saved)
    {
        Boot(saved);
        Click<MainMenu>(menu => menu.Store());
    }

    [Fact]
    public void TabsSwitchAndGunLocksShowPurchasesFromTheirLevel()
    {
        // With LevelNo 9 and weapons 4 and 5 owned, GunLock2 reads "Purchaised", GunLock1 is
        // hidden and GunLock4 stays "Locked".
        OpenStore(("LevelNo", 9), ("weapon4", 1), ("weapon5", 1));
        Click<StoreManager>(store => store.OnGunsDlg());
        Assert.False(Shown("Coins_dlg"));
        Assert.Equal("Purchaised", Get<Transform>("GunLock2").GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
        Assert.False(Shown("GunLock1"));
        Assert.True(Shown("GunLock4"));
        Assert.Equal("Locked", Get<Transform>("GunLock4").GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
        Click<StoreManager>(store => store.OnHealthDlg());
        Assert.True(Shown("Health_dlg"));
        // The default 100 coins are too few for this buy, so the insufficient dialog opens.
        // OnCoinsDlg then closes it along with the health tab.
        Click<StoreManager>(store => store.BuyHealth_4_with_Coins());
        Click<StoreManager>(store => store.OnCoinsDlg());
        Assert.False(Shown("insuficientcoin_dlg"));
        Assert.True(Shown("Coins_dlg"));
        Assert.False(Shown("Health_dlg"));
    }

    [Fact]
    public void ABuyAtExactlyItsPriceTakesItSavesTheGoodsAndClosingRefreshes()
    {
        OpenStore(("Coin", 1500));
        // 1500 coins exactly buy it, leaving 0, and MedicalKit ends at 4. The coin text keeps
        // showing 1500 until the success dialog is closed.
        Click<StoreManager>(store => store.BuyHealth_1_with_Coins());
        Assert.True(Shown("purchase_succesfull_dlg"));
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(4, PlayerPrefs.GetInt("MedicalKit"));
        Assert.Equal("1500", Text("CoinsText"));
        Click<StoreManager>(store => store.On_Close_Buy_Seccesfull_dlg());
        Assert.False(Shown("purchase_succesfull_dlg"));
        Assert.Equal("0", Text("CoinsText"));
    }

    [Fact]
    public void OneCoinShortOpensInsufficientCoinsAndChangesNothing()
    {
        OpenStore(("Coin", 9999));
        // With 9999 coins the buy is refused and nothing changes. The default of 2 passes only if
        // Gernade was never saved.
        Click<StoreManager>(store => store.BuyGrenades_4_with_Coins());
        Assert.True(Shown("insuficientcoin_dlg"));
        Assert.Equal(9999, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(2, PlayerPrefs.GetInt("Gernade", 2));
        Click<StoreManager>(store => store.On_Close_Get_More_Coins());
        Assert.False(Shown("insuficientcoin_dlg"));
    }

    [Fact]
    public void AGunIsBoughtOnceThenCountsAsOwned()
    {
        OpenStore(("Coin", 5000));
        // 5000 − 1500 left means 3500 was spent. A second try with 1500 left opens the
        // insufficient dialog, and Coin stays at 1500.
        Click<StoreManager>(store => store.BuyGuns_3_with_Coins());
        Assert.Equal(1, PlayerPrefs.GetInt("weapon4"));
        Click<StoreManager>(store => store.On_Close_Buy_Seccesfull_dlg());
        Click<StoreManager>(store => store.BuyGuns_3_with_Coins());
        Assert.True(Shown("insuficientcoin_dlg"));
        Assert.Equal(1500, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void RealMoneyButtonsOpenSuccessAndChangeNothing()
    {
        OpenStore();
        foreach (var buy in new Action<StoreManager>[] { s => s.BuyCoin_1(), s => s.BuyHealth_2(), s => s.BuyGuns_3(), s => s.BuyGrenades_4() })
        {
            Click(buy);
            Assert.True(Shown("purchase_succesfull_dlg"));
            Click<StoreManager>(store => store.On_Close_Buy_Seccesfull_dlg());
        }
        // The defaults passed to GetInt make these pass only if Coin and MedicalKit were never
        // written.
        Assert.Equal(100, PlayerPrefs.GetInt("Coin", 100));
        Assert.Equal(2, PlayerPrefs.GetInt("MedicalKit", 2));
    }

    [Fact]
    public void StoreButtonsLoadMissionsWeaponsAndHome()
    {
        foreach (var (button, scene) in new (Action<StoreManager>, string)[] { (s => s.Mission(), "Missions"), (s => s.Weapon(), "Weapons"), (s => s.Home(), "Home") })
        {
            OpenStore();
            Click(button);
            Assert.Equal(scene, Engine.Scene);
        }
    }
}
