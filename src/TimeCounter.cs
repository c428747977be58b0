using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the level's time down as m:ss and fails the level when it runs out.
/// </summary>
public class TimeCounter : MonoBehaviour
{
    public int Minutes;
    public Text TimeText;
    float timeLeft;
    bool stopped;

    // Minutes is set by GameController in Awake, so it is read here.
    void Start()
    {
        timeLeft = Minutes * 60;
        ShowTime();
    }

    void Update()
    {
        if (stopped)
        {
            return;
        }
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0)
        {
            timeLeft = 0;
            stopped = true;
            GameObject.Find("GameController").GetComponent<GameController>().OnLevelFailed();
        }
        ShowTime();
    }

    void ShowTime()
    {
        int seconds = (int)System.Math.Ceiling(timeLeft);
        TimeText.text = (seconds / 60) + ":" + (seconds % 60).ToString("00");
    }

    public void StopTimer()
    {
        stopped = true;
    }
}
