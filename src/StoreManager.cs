/*
 * Runs the store scene, where the Coin balance buys medical kits, grenades and weapon unlocks that
 * are kept as PlayerPrefs counters or flags. Each with_Coins handler checks the balance, deducts
 * the price, adds the goods and opens the success dialog. Closing that dialog reruns Start, so the
 * coin text and the gun lock images show the new values. Handlers without with_Coins only play the
 * click and open the success dialog. The four tab handlers hide the other panels before showing
 * their own.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StoreManager : MonoBehaviour
{

    /// <summary>
    /// Tab panels; each On...Dlg handler hides the other three, so one shows at a time.
    /// </summary>
    public GameObject Coins_dlg, Health_dlg, Guns_Dlg, Grenades_dlg;
    public Text CoinsText;
    public GameObject insuficientcoin_dlg, purchase_succesfull_dlg;
    public GameObject Loading;
    /// <summary>
    /// The slots follow weapon keys, not purchase order: [0] is weapon1, [1] is weapon4, [2] is
    /// weapon3 and [3] is weapon5. Each image's first child carries a Text label.
    /// </summary>
    public GameObject[] Gun_Lock_imags;


    // Start is called before the first frame update
    void Start()
    {
        CoinsText.text = PlayerPrefs.GetInt("Coin", 100).ToString();
        Set_Guns_Price();
    }

    /// <summary>
    /// Works in tiers by the saved LevelNo: weapon3 from 4, weapon4 and weapon1 from 9, and weapon5
    /// from 14. In a tier that is reached, an owned weapon's image is shown with the label
    /// Purchaised and an unowned one is hidden. Below a tier's level, its images keep whatever
    /// state the scene gave them.
    /// </summary>
    void Set_Guns_Price()
    {
        // LevelNo is the index last picked on the mission screen. With LevelNo 9 the first two
        // blocks run and the third does not.
        if (PlayerPrefs.GetInt("LevelNo",0) >= 4)
        {
            if (PlayerPrefs.GetInt("weapon3") == 1)
            {
                 Gun_Lock_imags[2].transform.GetChild(0).GetComponent<Text>().text = "Purchaised";
                Gun_Lock_imags[2].SetActive(true);
            }
            else
            {
                Gun_Lock_imags[2].SetActive(false);
            }

           

        }
        if (PlayerPrefs.GetInt("LevelNo",0) >= 9)
        {
            if (PlayerPrefs.GetInt("weapon4") == 1)
            {
                Gun_Lock_imags[1].transform.GetChild(0).GetComponent<Text>().text = "Purchaised";
                Gun_Lock_imags[1].SetActive(true);
            }
            else
            {
                Gun_Lock_imags[1].SetActive(false);
            }

            if (PlayerPrefs.GetInt("weapon1") == 1)
            {
                print("SDASD");
                Gun_Lock_imags[0].transform.GetChild(0).GetComponent<Text>().text = "Purchaised";
                Gun_Lock_imags[0].SetActive(true);
            }
            else
            {
                Gun_Lock_imags[0].SetActive(false);
            }
           

        }
        if (PlayerPrefs.GetInt("LevelNo",0) >= 14)
        {
           
            if (PlayerPrefs.GetInt("weapon5") == 1)
            {
                Gun_Lock_imags[3].transform.GetChild(0).GetComponent<Text>().text = "Purchaised";
                Gun_Lock_imags[3].SetActive(true);
            }
            else
            {
                Gun_Lock_imags[3].SetActive(false);
            }
        }
    }

    public void Mission()
    {
        SoundManager.instance.PlayBtnSound();
        Loading.SetActive(true);
        SceneManager.LoadScene("Missions");
    }

    public void Weapon()
    {
        SoundManager.instance.PlayBtnSound();
        Loading.SetActive(true);
        SceneManager.LoadScene("Weapons");
    }

    public void Home()
    {
        SoundManager.instance.PlayBtnSound();
        Loading.SetActive(true);
        SceneManager.LoadScene("Home");
    }
    public void OnCoinsDlg()
    {
        SoundManager.instance.PlayBtnSound();
        // Only this tab handler also closes the insufficient-coin dialog; the other three leave it
        // as it is.
        insuficientcoin_dlg.SetActive(false);
        Health_dlg.SetActive(false);
        Guns_Dlg.SetActive(false);
        Grenades_dlg.SetActive(false);
        Coins_dlg.SetActive(true);
    }
    public void OnHealthDlg()
    {
        SoundManager.instance.PlayBtnSound();
        Guns_Dlg.SetActive(false);
        Grenades_dlg.SetActive(false);
        Coins_dlg.SetActive(false);
        Health_dlg.SetActive(true);
    }
    public void OnGunsDlg()
    {
        SoundManager.instance.PlayBtnSound();
        Health_dlg.SetActive(false);
        Grenades_dlg.SetActive(false);
        Coins_dlg.SetActive(false);
        Guns_Dlg.SetActive(true);
    }
    public void OnGrenadesDlg()
    {
        SoundManager.instance.PlayBtnSound();
        Health_dlg.SetActive(false);
        Guns_Dlg.SetActive(false);
        Coins_dlg.SetActive(false);
        Grenades_dlg.SetActive(true);
    }


    /// <summary>
    /// The four coin bundles change no saved value; they play the click and show the success
    /// dialog.
    /// </summary>
    public void BuyCoin_1()
    {
        SoundManager.instance.PlayBtnSound();
        purchase_succesfull_dlg.SetActive(true);
    }
    public void BuyCoin_2()
    {
        SoundManager.instance.PlayBtnSound();
        purchase_succesfull_dlg.SetActive(true);
    }
    public void BuyCoin_3()
    {
        SoundManager.instance.PlayBtnSound();
        purchase_succesfull_dlg.SetActive(true);
    }
    public void BuyCoin_4()
    {
        SoundManager.instance.PlayBtnSound();
        purchase_succesfull_dlg.SetActive(true);
    }

    /// <summary>
    /// Like the coin bundles, these health buttons write nothing to PlayerPrefs.
    /// </summary>
    public void BuyHealth_1()
    {
        SoundManager.instance.PlayBtnSound();
        purchase_succesfull_dlg.SetActive(true);
    }
    public void BuyHealth_2()
    {
        SoundManager.instance.PlayBtnSound();
        purchase_succesfull_dlg.SetActive(true);
    }
    public void BuyHealth_3()
    {
        SoundManager.instance.PlayBtnSound();
        purchase_succesfull_dlg.SetActive(true);
    }
    public void BuyHealth_4()
    {
        SoundManager.instance.PlayBtnSound();
        purchase_succesfull_dlg.SetActive(true);
    }

    /// <summary>
    /// 1500 coins buys 2 kits. An unsaved MedicalKit count starts from 2, so a first purchase
    /// stores 4.
    /// </summary>
    public void BuyHealth_1_with_Coins()
    {
        SoundManager.instance.PlayBtnSound();
        if (PlayerPrefs.GetInt("Coin", 100) >= 1500)
        {
            // The balance is read a second time for the subtraction, so a saved 1600 becomes 100.
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin", 100) - 1500);
            PlayerPrefs.SetInt("MedicalKit", PlayerPrefs.GetInt("MedicalKit", 2) + 2);
            purchase_succesfull_dlg.SetActive(true);
        }
        else
        {
            insuficientcoin_dlg.SetActive(true);
        }

    }
    /// <summary>
    /// 2700 coins buys 5 kits. Across the four tiers a kit costs 750, 540, 500 and about 467 coins.
    /// </summary>
    public void BuyHealth_2_with_Coins()
    {
        SoundManager.instance.PlayBtnSound();
        if (PlayerPrefs.GetInt("Coin", 100) >= 2700)
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin", 100) - 2700);
            PlayerPrefs.SetInt("MedicalKit", PlayerPrefs.GetInt("MedicalKit", 2) + 5);
            purchase_succesfull_dlg.SetActive(true);
        }
        else
        {
            insuficientcoin_dlg.SetActive(true);
        }

    }
    public void BuyHealth_3_with_Coins()
    {
        SoundManager.instance.PlayBtnSound();
        if (PlayerPrefs.GetInt("Coin", 100) >= 4000)
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin", 100) - 4000);
            PlayerPrefs.SetInt("MedicalKit", PlayerPrefs.GetInt("MedicalKit", 2) + 8);
            purchase_succesfull_dlg.SetActive(true);
        }
        else
        {
            insuficientcoin_dlg.SetActive(true);
        }

    }
    /// <summary>
    /// 7000 coins buys 15 kits, the largest bundle.
    /// </summary>
    public void BuyHealth_4_with_Coins()
    {
        SoundManager.instance.PlayBtnSound();
        if (PlayerPrefs.GetInt("Coin", 100) >= 7000)
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin", 100) - 7000);
            PlayerPrefs.SetInt("MedicalKit", PlayerPrefs.GetInt("MedicalKit", 2) + 15);
            purchase_succesfull_dlg.SetActive(true);
        }
        else
        {
            insuficientcoin_dlg.SetActive(true);
        }

    }

    /// <summary>
    /// 2500 coins unlocks weapon1. The else branch also runs when weapon1 is already 1, so an owned
    /// gun shows the insufficient-coin dialog whatever the balance.
    /// </summary>
    public void BuyGuns_1_with_Coins()
    {
        SoundManager.instance.PlayBtnSound();
        // GetInt without a default returns 0 for an unsaved key, so a weapon that was never bought
        // passes this check.
        if (PlayerPrefs.GetInt("Coin", 100) >= 2500 && PlayerPrefs.GetInt("weapon1") == 0)
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin", 100) - 2500);
            // Set_Guns_Price tests for this 1 to show the image labelled Purchaised.
            PlayerPrefs.SetInt("weapon1", 1);
            purchase_succesfull_dlg.SetActive(true);
        }
        else
        {
            insuficientcoin_dlg.SetActive(true);
        }
    }
    /// <summary>
    /// Sets no weapon flag, so Set_Guns_Price shows nothing new after this button.
    /// </summary>
    public void BuyGuns_1()
    {
        SoundManager.instance.PlayBtnSound();
        purchase_succesfull_dlg.SetActive(true);
    }
    /// <summary>
    /// Buys weapon3 for 1500 coins; that key drives Gun_Lock_imags[2] in the LevelNo 4 tier.
    /// </summary>
    public void BuyGuns_2_with_Coins()
    {
        SoundManager.instance.PlayBtnSound();
        if (PlayerPrefs.GetInt("Coin", 100) >= 1500 && PlayerPrefs.GetInt("weapon3") == 0)
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin", 100) - 1500);
            PlayerPrefs.SetInt("weapon3", 1);
            purchase_succesfull_dlg.SetActive(true);
        }
        else
        {
            insuficientcoin_dlg.SetActive(true);
        }
    }
    public void BuyGuns_2()
    {
        SoundManager.instance.PlayBtnSound();
        purchase_succesfull_dlg.SetActive(true);
    }
    /// <summary>
    /// Buys weapon4 for 3500 coins, shown through Gun_Lock_imags[1] from LevelNo 9.
    /// </summary>
    public void BuyGuns_3_with_Coins()
    {
        SoundManager.instance.PlayBtnSound();
        if (PlayerPrefs.GetInt("Coin", 100) >= 3500 && PlayerPrefs.GetInt("weapon4") == 0)
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin", 100) - 3500);
            PlayerPrefs.SetInt("weapon4", 1);
            purchase_succesfull_dlg.SetActive(true);
        }
        else
        {
            insuficientcoin_dlg.SetActive(true);
        }
    }
    public void BuyGuns_3()
    {
        SoundManager.instance.PlayBtnSound();
        purchase_succesfull_dlg.SetActive(true);
    }
    /// <summary>
    /// Buys weapon5 for 7000 coins, shown through Gun_Lock_imags[3] from LevelNo 14.
    /// </summary>
    public void BuyGuns_4_with_Coins()
    {
         SoundManager.instance.PlayBtnSound();
        if (PlayerPrefs.GetInt("Coin", 100) >= 7000 && PlayerPrefs.GetInt("weapon5") == 0)
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin", 100) - 7000);
            PlayerPrefs.SetInt("weapon5", 1);
            purchase_succesfull_dlg.SetActive(true);
        }
        else
        {
            insuficientcoin_dlg.SetActive(true);
        }
    }
    public void BuyGuns_4()
    {
        SoundManager.instance.PlayBtnSound();
        purchase_succesfull_dlg.SetActive(true);
    }

    public void BuyGrenades_1()
    {
        SoundManager.instance.PlayBtnSound();
        purchase_succesfull_dlg.SetActive(true);
    }
    public void BuyGrenades_2()
    {
        SoundManager.instance.PlayBtnSound();
        purchase_succesfull_dlg.SetActive(true);
    }
    public void BuyGrenades_3()
    {
        SoundManager.instance.PlayBtnSound();
        purchase_succesfull_dlg.SetActive(true);
    }
    public void BuyGrenades_4()
    {
        SoundManager.instance.PlayBtnSound();
        purchase_succesfull_dlg.SetActive(true);
    }

    /// <summary>
    /// 2000 coins buys one grenade. An unsaved Gernade count starts at 2, so a first purchase
    /// stores 3.
    /// </summary>
    public void BuyGrenades_1_with_Coins()
    {
         SoundManager.instance.PlayBtnSound();
        if (PlayerPrefs.GetInt("Coin", 100) >= 2000)
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin", 100) - 2000);
            PlayerPrefs.SetInt("Gernade", PlayerPrefs.GetInt("Gernade", 2) + 1);
            purchase_succesfull_dlg.SetActive(true);
        }
        else
        {
            insuficientcoin_dlg.SetActive(true);
        }
    }
    /// <summary>
    /// 4000 coins for 2, the same 2000 each as the single grenade.
    /// </summary>
    public void BuyGrenades_2_with_Coins()
    {
         SoundManager.instance.PlayBtnSound();
        if (PlayerPrefs.GetInt("Coin", 100) >= 4000)
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin", 100) - 4000);
            PlayerPrefs.SetInt("Gernade", PlayerPrefs.GetInt("Gernade", 2) + 2);
            purchase_succesfull_dlg.SetActive(true);
        }
        else
        {
            insuficientcoin_dlg.SetActive(true);
        }
    }
    /// <summary>
    /// 5000 coins for 5, which is 1000 per grenade.
    /// </summary>
    public void BuyGrenades_3_with_Coins()
    {
         SoundManager.instance.PlayBtnSound();
        if (PlayerPrefs.GetInt("Coin", 100) >= 5000)
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin", 100) - 5000);
            PlayerPrefs.SetInt("Gernade", PlayerPrefs.GetInt("Gernade", 2) + 5);
            purchase_succesfull_dlg.SetActive(true);
        }
        else
        {
            insuficientcoin_dlg.SetActive(true);
        }
    }
    /// <summary>
    /// 10000 coins for 10, also 1000 each. A balance of exactly 10000 passes the &gt;= check and
    /// drops to 0.
    /// </summary>
    public void BuyGrenades_4_with_Coins()
    {
        SoundManager.instance.PlayBtnSound();
        if (PlayerPrefs.GetInt("Coin", 100) >= 10000)
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin", 100) - 10000);
            PlayerPrefs.SetInt("Gernade", PlayerPrefs.GetInt("Gernade", 2) + 10);
            purchase_succesfull_dlg.SetActive(true);
        }
        else
        {
            insuficientcoin_dlg.SetActive(true);
        }
    }

    public void On_Close_Buy_Seccesfull_dlg()
    {
        SoundManager.instance.PlayBtnSound();
        // Rerunning Start rereads Coin into CoinsText and reruns Set_Guns_Price, so a gun just
        // bought shows Purchaised once the dialog closes.
        Start();
        purchase_succesfull_dlg.SetActive(false);
    }
    
    public void On_Close_Get_More_Coins()
    {
        SoundManager.instance.PlayBtnSound();
        // Only hides the dialog; no balance or item changes on this path.
        insuficientcoin_dlg.SetActive(false);
    }
}
