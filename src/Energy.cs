/*
 * Keeps a saved energy count between 0 and maxEnergy and refills it from real time spent away.
 * Start adds the ticks since the previous launch to a saved time stock, turns each whole
 * restoreInMinutes interval into one energy and keeps the remainder. One instance survives scene
 * loads, and other code spends or grants energy through ChangeEnergy.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Energy : MonoBehaviour
{
    public static Energy Instance;
    public int restoreInMinutes = 30;
    public int maxEnergy = 30;
    public Text label;

    public int startEnergy
    {
        get {return PlayerPrefs.GetInt("energy", maxEnergy);}
    }    
    
    private int _count;
    public int count
    {
        get { return _count; }
        private set
        {
            _count = Mathf.Clamp(value, 0, maxEnergy);
            PlayerPrefs.SetInt("energy", _count);
			PlayerPrefs.Save();
        }
    }

    private static long TimeStock
    {
        get { return long.Parse(PlayerPrefs.GetString("timeStock", "0")); }
        set { PlayerPrefs.SetString("timeStock", value.ToString()); }
    }

    private static long LastTimeLaunched
    {
        get { return long.Parse(PlayerPrefs.GetString("lastTimeLaunch", "0")); }
        set
        {
            PlayerPrefs.SetString("lastTimeLaunch", value.ToString());
            PlayerPrefs.Save();
        }
    }


    private static long NowTimeLaunched
    {
        get { return DateTime.Now.Ticks; }
    }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(this);
        }
    }

    void Start()
    {
		_count = startEnergy;
        // On first launch the saved launch time is 0, so the full current tick count is added.
        // With restoreInMinutes 30, a stock of 95 minutes gives 3 energy and leaves 5 minutes in
        // stock. Under 30 minutes nothing is added and the stock keeps growing.
        TimeStock += NowTimeLaunched - LastTimeLaunched;
        LastTimeLaunched = DateTime.Now.Ticks;
        TimeSpan ts = new TimeSpan(TimeStock);

        if (restoreInMinutes > 0)
        {
            int counts = (int) ts.TotalMinutes/restoreInMinutes;
            if (counts > 0)
            {
                ChangeEnergy(counts);
                TimeStock %= new TimeSpan(0, restoreInMinutes, 0).Ticks;
            }
        }
        label.text = count.ToString() + " / " + maxEnergy.ToString();
	}

    void Update()
    {
        if (Input.GetKey(KeyCode.W))
            ChangeEnergy(1);

        if (Input.GetKey(KeyCode.S))
            ChangeEnergy(-1);
    }
    

    public void ChangeEnergy(int amount)
    {
		count = count + amount;
	}
    
}
