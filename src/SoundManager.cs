/*
 * Holds the music and click AudioSources in a static instance that survives scene loads, and other
 * scripts call it through SoundManager.instance.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    
    public static SoundManager instance = null;

   public AudioSource backgroundsound;
    public AudioSource btnsound;
    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(this);

        if (instance == null)
        {

            instance = this;

        }
        else if (instance != this)
        {

            Destroy(gameObject);

        }
        // GetFloat returns 0 for an unsaved key, so both sources start silent until a volume is
        // stored.
        btnsound.volume = PlayerPrefs.GetFloat("btnsound");
        backgroundsound.volume = PlayerPrefs.GetFloat("bcksound");
    }
    public void Stop()
    {
        backgroundsound.Stop();
    }

    public void Play()
    {
        backgroundsound.Play();
    }
    public void PlayBtnSound()
    {

        btnsound.Play();
    }
}
