/*
 * Drives the home menu. It shows the saved coin count, opens and closes the exit, settings,
 * credits and cp dialogs, and loads the Missions, Weapons or Store scene behind a loading panel.
 * The two sliders feed the SoundManager singleton's AudioSources every frame. They also save their
 * values under the same keys SoundManager reads at startup. Every button handler plays the click
 * through SoundManager.instance, so that object must already exist.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public Text CoinsText;
    public GameObject Loading;
    public GameObject Exit_Dlg, Setting_Dlg, Credit_Dlg,cp_Dlg;
    public Slider MasterSound,SFXSound;

    // Start is called before the first frame update
    void Start()
    {
        // 100 is the starting balance shown when no Coin key is saved, the same default the other
        // scenes use.
        CoinsText.text = PlayerPrefs.GetInt("Coin",100).ToString();
        // The sliders show the saved volumes, which Update then writes back; with nothing saved they
        // keep the scene's values.
        MasterSound.value = PlayerPrefs.GetFloat("bcksound",MasterSound.value);
        SFXSound.value = PlayerPrefs.GetFloat("btnsound",SFXSound.value);
        // The cp dialog is switched on here and at once switched off again by Start2 in the same
        // call, so it ends hidden.
        cp_Dlg.SetActive(true);
        Start2();
    }

    public void onCpDlgClick()
    {
        SoundManager.instance.PlayBtnSound();
    }
    public void onPPClick()
    {
        SoundManager.instance.PlayBtnSound();
    }
    public void onCpDlgCancel()
    {
        SoundManager.instance.PlayBtnSound();
        cp_Dlg.SetActive(false);
    }

    public void Mission()
    {
         // An interstitial ad is requested before the click sound and the scene load.
         AdsManager.Instance.showInterstatial();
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
    public void Store()
    {
        SoundManager.instance.PlayBtnSound();
        Loading.SetActive(true);
        SceneManager.LoadScene("Store");
    }
    

    public void OnExit()
    {
        SoundManager.instance.PlayBtnSound();
        Exit_Dlg.SetActive(true);
    }
    public void OnExitYes()
    {
        SoundManager.instance.PlayBtnSound();
        Application.Quit();
    }
    public void OnExitNo()
    {
        SoundManager.instance.PlayBtnSound();
        Exit_Dlg.SetActive(false);
    }

    public void OnSetting()
    {
        SoundManager.instance.PlayBtnSound();
        Setting_Dlg.SetActive(true);
    }
    public void OnSettingNo()
    {
        SoundManager.instance.PlayBtnSound();
        Setting_Dlg.SetActive(false);
    }

    public void OnCredits()
    {
        SoundManager.instance.PlayBtnSound();
        Credit_Dlg.SetActive(true);
    }
    public void OnCreditsNo()
    {
        SoundManager.instance.PlayBtnSound();
        Credit_Dlg.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        SoundManager.instance.backgroundsound.volume = MasterSound.value;
        // Saving every frame keeps the stored volumes equal to the sliders without a separate save
        // action.
        PlayerPrefs.SetFloat("bcksound",MasterSound.value);
        SoundManager.instance.btnsound.volume = SFXSound.value;
        PlayerPrefs.SetFloat("btnsound",SFXSound.value);
    }

    public void SetQuality(int qualityLevel)
    {
        Loading.SetActive(true);
        // The loading panel covers the quality change, and the coroutine hides it again after one
        // second.
        QualitySettings.SetQualityLevel(qualityLevel);
        StartCoroutine(waitforloading());
    }

   IEnumerator waitforloading()
    {
        yield return new WaitForSeconds(1);
        Loading.SetActive(false);
    }
    public void Start2()
    {
        cp_Dlg.SetActive(false);
    }
}
