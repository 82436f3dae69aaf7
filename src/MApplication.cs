/*
 * Keeps a single MApplication alive across scene loads, carrying the pause flag and a Profile
 * whose rating and volumes are stored as PlayerPrefs.
 */
using UnityEngine;

public class MApplication : MonoBehaviour
{
    public static MApplication instance;
    public bool pause;
    public Profile profile = new Profile();

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            // DontDestroyOnLoad keeps the whole root object, not just this component.
            DontDestroyOnLoad(this);
        }
        else
        {
            // A later copy removes only this component; its GameObject stays.
            Destroy(this);
        }
    }
}

public class Profile
{
    // Read from and saved to PlayerPrefs at each set, so they survive a restart.
    public int rating
    {
        get { return PlayerPrefs.GetInt("rating", 0); }
        set { PlayerPrefs.SetInt("rating", value); PlayerPrefs.Save(); }
    }

    public float soundVolume
    {
        // Until first set, the rating reads 0 and each volume reads 1.
        get { return PlayerPrefs.GetFloat("soundVolume", 1); }
        set { PlayerPrefs.SetFloat("soundVolume", value); PlayerPrefs.Save(); }
    }

    public float musicVolume
    {
        get { return PlayerPrefs.GetFloat("musicVolume", 1); }
        set { PlayerPrefs.SetFloat("musicVolume", value); PlayerPrefs.Save(); }
    }
}
