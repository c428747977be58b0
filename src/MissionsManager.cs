/*
 * Runs the mission select screen, where the first child of each Levels entry is a lock overlay.
 * Start hides the overlay for every mission below the saved UnlockMission count. Picking a mission
 * whose overlay is hidden stores its index as LevelNo and moves on to the Weapons scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MissionsManager : MonoBehaviour
{
    public GameObject[] Levels;
    public Text CoinsText;
    public GameObject Loading;
    // Start is called before the first frame update
    void Start()
    {
        CoinsText.text = PlayerPrefs.GetInt("Coin", 100).ToString();
        CheckForUnlock();
    }
    void CheckForUnlock()
    {
        // UnlockMission defaults to 1, so mission 0 is open on a fresh save. A saved count of 3
        // hides the overlays on Levels[0] to Levels[2].
        for (int i = 0; i < PlayerPrefs.GetInt("UnlockMission",1); i++)
        {
            Levels[i].transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    public void SelectLevel(int index)
    {
        SoundManager.instance.PlayBtnSound();
        if (!Levels[index].transform.GetChild(0).gameObject.activeSelf)
        {
            AdsManager.Instance.showInterstatial();
            Loading.SetActive(true);
            PlayerPrefs.SetInt("LevelNo", index);
            SceneManager.LoadScene("Weapons");
        }
    }

    public void OnStore()
    {
        SoundManager.instance.PlayBtnSound();
        Loading.SetActive(true);
        SceneManager.LoadScene("Store");
    }
    public void OnWeapon()
    {
        SoundManager.instance.PlayBtnSound();
        Loading.SetActive(true);
        SceneManager.LoadScene("Weapons");
    }
    public void OnHome()
    {
        SoundManager.instance.PlayBtnSound();
        Loading.SetActive(true);
        SceneManager.LoadScene("Home");
    }
}
