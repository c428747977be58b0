/*
 * Polls PlayerPrefs strings written by AdsManagerEventListener on every frame.
 * "ActiveRewardedButton" shows the coins button. "RewardedVideoFinished" pays the reward, and
 * "RewardedNotShown" opens the not-available dialog. Both of these reset their own flag and hide
 * the button again, so each event is handled once.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardedVideoChecker : MonoBehaviour {

    public GameObject getMoreCoinsButton;
    public GameObject rewardedNotAvailableDlg;

    public Text coins;

	// Use this for initialization
	void Start () {

        getMoreCoinsButton.SetActive(false);

    }

    // Update is called once per frame
    void Update () {
        if (PlayerPrefs.GetString("ActiveRewardedButton", "no") =="yes")
        {
            getMoreCoinsButton.SetActive(true);
        }
        if (PlayerPrefs.GetString("RewardedVideoFinished", "no") == "yes")
        {
            GiveReward();
        }
        
        if (PlayerPrefs.GetString("RewardedNotShown", "no") == "yes")
        {
            RewardedNotAvailable();
        }
    }

    public void GiveReward()
    {
      onRewardedVideoFinishedActions();
        // Both flags are reset so the next frame does not pay again.
        PlayerPrefs.SetString("RewardedVideoFinished", "no");
        PlayerPrefs.SetString("RewardedShown", "no");
        ExecuteRewardedCode();
    }
    void RewardedNotAvailable()
    {
        rewardedNotAvailableDlg.SetActive(true);
        PlayerPrefs.SetString("RewardedNotShown", "no");
        onRewardedVideoFinishedActions();
    }
    void onRewardedVideoFinishedActions()
    {
        PlayerPrefs.SetString("ActiveRewardedButton", "no");
        getMoreCoinsButton.SetActive(false);

    }
   public void onOk()
    {
        rewardedNotAvailableDlg.SetActive(false);
    }
    public void ExecuteRewardedCode()
    {
        // Adds 500 coins; with nothing stored the base is 100, giving 600.
        PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin", 100) + 500);
        coins.text = PlayerPrefs.GetInt("Coin", 100).ToString();
    }
}
