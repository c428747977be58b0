using UnityEngine;
using UnityEngine.SceneManagement;

public class WeaponsManager : MonoBehaviour
{
    public GameObject Loading;

    public void SelectPrimary(int index)
    {
        SoundManager.instance.PlayBtnSound();
        if (IsOwned(index))
        {
            PlayerPrefs.SetInt("pweapon", index);
        }
    }

    public void SelectSecondary(int index)
    {
        SoundManager.instance.PlayBtnSound();
        if (IsOwned(index))
        {
            PlayerPrefs.SetInt("sweapon", index);
        }
    }

    bool IsOwned(int index)
    {
        // Weapons 0 and 2 come with the game; the Store sets weapon1, weapon3, weapon4 and weapon5
        // to 1 when those are bought.
        return index == 0 || index == 2 || PlayerPrefs.GetInt("weapon" + index) == 1;
    }

    public void Play()
    {
        SoundManager.instance.PlayBtnSound();
        AdsManager.Instance.showAdOnVehicleSelectionPlayButton(3);
        Loading.SetActive(true);
        SceneManager.LoadScene("GamePlay");
    }
}
