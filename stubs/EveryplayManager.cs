// Stand-in for the Everyplay gameplay-recording service: kept across scenes, and recording is only
// printed.
using UnityEngine;

public class EveryplayManager : MonoBehaviour
{
    public static EveryplayManager Instance;

    void Awake()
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

    public void StartRecording()
    {
        Debug.Log("recording started");
    }

    public void StopRecording()
    {
        Debug.Log("recording stopped");
    }
}
