/*
 * Builds the gameplay scene from PlayerPrefs. Awake activates the level at "LevelNo", puts the
 * saved primary and secondary weapons into the player's first two weapon slots, sets the timer
 * minutes for that level, and shows the saved grenade and medical kit counts. UI buttons call the
 * public methods to switch weapons, throw grenades, heal, pause and change scenes, while the level
 * scripts call OnLevelFailed and OnLevelPassed. The consumable counts live in PlayerPrefs, so they
 * carry over between plays.
 */
using UnityEngine;
using CnControls;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CoverShooter;

public class GameController : MonoBehaviour
{

    [SerializeField]
    public GameObject[] Levels;

    public ThirdPersonCamera Main_Camera;
    public GameObject Player;


    public GameObject[] weapon;
    public GameObject[] Hostler_weapons;
    public Text Gernadetext;
    public Text medicalKitText;
    public GameObject completedlg,faileddlg,pauseddlg,loading;

    public TimeCounter _TimeCounter;
/// <summary>
/// 0 means the last weapon selected by ChangeWeapon was InputWeapon(1), or that no switch has
/// happened yet; 1 means InputWeapon(2).
/// </summary>
private int currentweapon;

	void Awake(){
		

		InitializeLevel ();
		SetPrimaryWeapon();
		SetSecondaryWeapon();
		SetTime();
		 this.Player.SetActive(true);
        // Both counts default to 2 until something is stored.
        Gernadetext.text = PlayerPrefs.GetInt("Gernade", 2).ToString();
        medicalKitText.text = PlayerPrefs.GetInt("MedicalKit", 2).ToString();
    }
    void Start()
    {
        SoundManager.instance.backgroundsound.Stop();
        this.Player.GetComponent<CharacterMotor>().CoverSettings.Update.IdleNonCover = 0.5f;
		ad_des ();
    }
	void InitializeLevel(){
		
		 // "LevelNo" defaults to 0, so the first entry of Levels is used if no level was ever
		 // chosen.
		 Levels[PlayerPrefs.GetInt("LevelNo")].SetActive(true);
		print( PlayerPrefs.GetInt("LevelNo"));
	}
	public void SetTime(){
		// Levels 0, 4 and 14 get 2 minutes and the other listed levels get 3. Any value outside 0
		// to 20 leaves Minutes as set on the TimeCounter.
		switch (PlayerPrefs.GetInt ("LevelNo")) {
		case 0:
			_TimeCounter.Minutes = 2;
			break;
		case 1:
			_TimeCounter.Minutes = 3;
			break;
		case 2:
			_TimeCounter.Minutes = 3;
			break;
		case 3:
			_TimeCounter.Minutes = 3;
			break;
		case 4:
			_TimeCounter.Minutes = 2;
			break; 
		case 5:
			_TimeCounter.Minutes = 3;
			break; 
		case 6:
			_TimeCounter.Minutes = 3;
			break; 
		case 7:
			_TimeCounter.Minutes = 3;
			break; 
		case 8:
			_TimeCounter.Minutes = 3;
			break; 
		case 9:
			_TimeCounter.Minutes = 3;
			break; 
		case 10:
			_TimeCounter.Minutes = 3;
			break; 
		case 11:
			_TimeCounter.Minutes = 3;
			break; 
		case 12:
			_TimeCounter.Minutes = 3;
			break; 
		case 13:
			_TimeCounter.Minutes = 3;
			break; 
		case 14:
			_TimeCounter.Minutes = 2;
			break; 
		case 15:
			_TimeCounter.Minutes = 3;
			break; 
		case 16:
			_TimeCounter.Minutes = 3;
			break; 
		case 17:
			_TimeCounter.Minutes = 3;
			break; 
		case 18:
			_TimeCounter.Minutes = 3;
			break; 
		case 19:
			_TimeCounter.Minutes = 3;
			break; 
		case 20:
			_TimeCounter.Minutes = 3;
			break; 
				
		}
	}
	void SetPrimaryWeapon(){
		
		// Uses the same keys and defaults ("pweapon" 0, "sweapon" 2) as Disabled_Self, so the
		// slots and the guns shown there follow the same choice.
		Player.GetComponent<CharacterMotor> ().Weapons [0].Item = weapon [PlayerPrefs.GetInt ("pweapon", 0)];
	}
	void SetSecondaryWeapon(){
		
		Player.GetComponent<CharacterMotor> ().Weapons [1].Item =weapon[PlayerPrefs.GetInt("sweapon",2)];
	}
	public void ChangeWeapon()
    {
        // Alternates between InputWeapon(2) and InputWeapon(1). currentweapon starts at 0, so the
        // first press selects 2.
        if (currentweapon == 0)
        {
            this.Player.GetComponent<CharacterMotor>().InputWeapon(2);
            currentweapon = 1;
        }
        else
        {
            this.Player.GetComponent<CharacterMotor>().InputWeapon(1);
            currentweapon = 0;
        }
    }

    public void ThrowGernade()
    {

        // With a stored count of 0 nothing happens. Otherwise the count drops by one before the
        // throw; for example, 2 becomes 1.
        if (PlayerPrefs.GetInt("Gernade", 2) > 0)
        {
            PlayerPrefs.SetInt("Gernade", PlayerPrefs.GetInt("Gernade", 2) - 1);
            this.Player.GetComponent<CharacterMotor>().InputTakeGrenade();
            this.Player.GetComponent<ThirdPersonController>().InputThrowGrenade();
            Gernadetext.text = PlayerPrefs.GetInt("Gernade").ToString();
        }
    }
    public void OnMedical()
    {
		print ("Medical");
        // A kit is used only when health is below 230, and it sets health to 300. At 200 health
        // with 2 kits the result is 300 health and 1 kit; at 250 health no kit is spent.
        if (PlayerPrefs.GetInt("MedicalKit", 2) > 0 && Player.GetComponent<CharacterHealth>().Health < 230)
        {
			print ("sdasd");
            PlayerPrefs.SetInt("MedicalKit", PlayerPrefs.GetInt("MedicalKit", 2) - 1);
            this.Player.GetComponent<CharacterHealth>().Health = 300;
            medicalKitText.text = PlayerPrefs.GetInt("MedicalKit").ToString();
        }
    }
    public void OnPaused()
    {
		ad_des ();
        SoundManager.instance.PlayBtnSound();
        // Slows time to 1% instead of stopping it; OnResume restores the value to 1.
        Time.timeScale = 0.01f;
        Main_Camera.IsCrosshairEnabled = false;
        pauseddlg.SetActive(true);
        ad_des();

    }
    public void OnResume()
    {
        SoundManager.instance.PlayBtnSound();
        Time.timeScale = 1;
        Main_Camera.IsCrosshairEnabled = true;
        pauseddlg.SetActive(false);
    }
    public void OnLevelFailed()
    {
        // The timer stops before the dialog opens, and the same applies in OnLevelPassed.
        _TimeCounter.StopTimer();
        Main_Camera.IsCrosshairEnabled = false;
        faileddlg.SetActive(true);
    }
    public void OnLevelPassed()
    {
        _TimeCounter.StopTimer();
        Main_Camera.IsCrosshairEnabled = false;
        completedlg.SetActive(true);
    }
    public void Home()
    {
		AdsManager.Instance.showInterstatial();
        SoundManager.instance.backgroundsound.Play();
        SoundManager.instance.PlayBtnSound();
        loading.SetActive(true);
        // Time.timeScale is global and is not reset by a scene load, so it is set back to 1 here
        // in case the game was paused.
        Time.timeScale = 1;
        
        SceneManager.LoadScene("Home");
    }
    public void Restart()
    {
		SoundManager.instance.PlayBtnSound();
		AdsManager.Instance.showInterstatial();
		Time.timeScale = 1;
        loading.SetActive(true);
        SceneManager.LoadScene("GamePlay");
    }
    /// <summary>
    /// Same as Restart but without the interstitial.
    /// </summary>
    public void Restart1()
    {
        SoundManager.instance.PlayBtnSound();
        Time.timeScale = 1;
        loading.SetActive(true);
        SceneManager.LoadScene("GamePlay");
    }
    public void Next()
    {
        Time.timeScale = 1;
        SoundManager.instance.PlayBtnSound();
        loading.SetActive(true);
		// Advances only while the next number is below 20, so Next never goes past level 19. From
		// 18 it moves to 19, and from 19 it reloads level 19.
		if(PlayerPrefs.GetInt("LevelNo")+1<20){
		PlayerPrefs.SetInt ("LevelNo", PlayerPrefs.GetInt ("LevelNo") + 1);
		}
        SceneManager.LoadScene("GamePlay");
    }
    public void onBannerCp(string url)
    {
        Application.OpenURL(url);
    }
    public void ad_des()
    {

    }
}
