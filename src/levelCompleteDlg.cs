/*
 * Settles a finished level. It shows the Head, Body, Leg and Foot counters and adds their sum to
 * the saved Coin balance. It then zeroes the counters and unlocks the next mission if the level
 * just played was the newest one open.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelCompleteDlg : MonoBehaviour
{
    public Text Head_Text,Body_Text,Leg_Text,Foot_Text,Earned_Text,Total_Text;
    // Start is called before the first frame update
    void Start()
    {
        Head_Text.text = PlayerPrefs.GetInt("Head",0).ToString();
        Body_Text.text = PlayerPrefs.GetInt("Body",0).ToString();
        Leg_Text.text = PlayerPrefs.GetInt("Leg",0).ToString();
        Foot_Text.text = PlayerPrefs.GetInt("Foot",0).ToString();
        Earned_Text.text = (PlayerPrefs.GetInt("Head",0) + PlayerPrefs.GetInt("Body",0) + PlayerPrefs.GetInt("Leg",0) + PlayerPrefs.GetInt("Foot",0)).ToString();
        Total_Text.text = (PlayerPrefs.GetInt("Head",0) + PlayerPrefs.GetInt("Body",0) + PlayerPrefs.GetInt("Leg",0) + PlayerPrefs.GetInt("Foot",0) + PlayerPrefs.GetInt("Coin",100)).ToString();
        // Example: Head 50, Body 30, Leg 0, Foot 20 and Coin 100 give an Earned of 100 and a saved
        // Coin of 200.
        PlayerPrefs.SetInt("Coin",PlayerPrefs.GetInt("Head",0) + PlayerPrefs.GetInt("Body",0) + PlayerPrefs.GetInt("Leg",0) + PlayerPrefs.GetInt("Foot",0) + PlayerPrefs.GetInt("Coin",100));
        PlayerPrefs.SetInt("Head", 0);
        PlayerPrefs.SetInt("Body", 0);
        PlayerPrefs.SetInt("Leg", 0);
        PlayerPrefs.SetInt("Foot", 0);

        // With UnlockMission 3, only LevelNo 2 raises it to 4. Replaying an older level, or
        // LevelNo 19 and above, leaves it unchanged.
        if (PlayerPrefs.GetInt("LevelNo") < 19 && PlayerPrefs.GetInt("LevelNo") + 1 == PlayerPrefs.GetInt("UnlockMission",1))
        {
            PlayerPrefs.SetInt("UnlockMission",PlayerPrefs.GetInt("UnlockMission",1) + 1);
        }
        
    }
}
