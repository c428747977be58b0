using System;
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.UI;

// The stand-ins' state is static and shared, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game as the example does: the scenes from Scenes.cs, frames, and clicks.</summary>
public static class Play
{
    /// <summary>A device with only the given data saved, a filling ad network, started up to Home.</summary>
    public static void Boot(params (string key, object value)[] saved)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in saved)
        {
            if (value is float f) PlayerPrefs.SetFloat(key, f); else PlayerPrefs.SetInt(key, (int)value);
        }
        SoundManager.instance = null;
        MoPub.Fills = true;
        CnInputManager.SetAxis("Horizontal", 0);
        Scenes.Start();
        Frames();
    }

    /// <summary>Boots with every mission unlocked and plays LevelNo from Missions and Weapons.</summary>
    public static void PlayLevel(int levelNo, params (string key, object value)[] saved)
    {
        Boot(saved.Append(("UnlockMission", 20)).ToArray());
        Click<MainMenu>(menu => menu.Mission());
        Click<MissionsManager>(missions => missions.SelectLevel(levelNo));
        Click<WeaponsManager>(weapons => weapons.Play());
    }

    /// <summary>A scene loads at the end of a frame and starts in the next.</summary>
    public static void Frames()
    {
        Engine.Frame();
        Engine.Frame();
    }

    public static void Click<T>(Action<T> click) where T : UnityEngine.Object
    {
        click(UnityEngine.Object.FindObjectOfType<T>());
        Frames();
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static bool Shown(string name) => GameObject.Find(name) != null;
    public static string Text(string name) => Get<Text>(name).text;
    public static int Interstitials => Engine.Log.Count(line => line.StartsWith("interstitial"));
}
