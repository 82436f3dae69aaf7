/*
 * Central controller for the main loops, their vinyl visuals, the effect sounds and the SD card
 * tracks. The loop sources, default clips, vinyls and SD card buttons are parallel arrays
 * addressed by the same index. Start gathers audio file paths from each SD card path found.
 * Choosing a track loads it from disk in a coroutine that drives a progress slider, then swaps it
 * into the loop's AudioSource. Synchronize raises SyncroEvent, which each started SoundBaseScript
 * handles by rewinding, and resets the vinyls.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class SoundManagerScript : MonoBehaviour
{
    public delegate void SyncroHandler();
    public event SyncroHandler SyncroEvent;
    public static SoundManagerScript Instance;
    public SdCardScript[] SdCardButtons;
    public Sprite[] LoopButtonSprites;
    public SoundBaseScript[] FXSounds;
    
    [SerializeField]
    private AudioClip[] _mainLoopClips;
    [SerializeField]
    private SoundBaseScript[] _mainLoops;
    [SerializeField]
    private VinylScript[] _vinyls; 

    public Slider LoadingSlider;
    private List<string> _sdCardAudioFiles = new List<string>();
    
    private void Awake()
    {
        Instance = this;
    }
    
    private void Start()
    {
        var sdCardExsistPaths = FilesScanerScript.FindSdCard();
        if (sdCardExsistPaths == null)
        {
            // Null, not an empty list, marks a missing card. OnSdCardClick checks for it to open
            // the panel in its no-card mode.
            _sdCardAudioFiles = null;
            return;
        }
        
        foreach (var sdCardExsistPath in sdCardExsistPaths)
        {
            var songsList =  FilesScanerScript.DirSearch(sdCardExsistPath);
            // Paths are sorted by file name, meaning the part after the last slash, so each card's
            // tracks are listed alphabetically regardless of folder.
            _sdCardAudioFiles.AddRange(songsList.OrderBy(n => n.Substring(n.LastIndexOf("/") + 1)));
            FilesScanerScript.ClearList();
        }
    }

    public void ResetMainLoopAudio(int index)
    {
        _mainLoops[index].GetComponent<AudioSource>().clip = _mainLoopClips[index];
    }

    public void SetSdCardButton(int index)
    {
        SdCardButtons[index].Set(true);
    }

    public void SetMainLoopAudio(string path, int index)
    {
        var data = new WWW("file://" + path);
        StartCoroutine(LoadingProgress(index, data));
    }

    private IEnumerator LoadingProgress(int index, WWW data)
    {
        LoadingSlider.gameObject.SetActive(true);
        // Polled once per frame. When the load finishes, the panel closes, this slot's button is
        // marked and the loaded clip replaces the loop's clip, which ResetMainLoopAudio can later
        // restore.
        while (true)
        {
            LoadingSlider.value = data.progress;
            if (data.isDone)
            {
                LoadingSlider.gameObject.SetActive(false);
                SdCardPanelScript.Instance.OnCloseButtonClick();
                SetSdCardButton(index);
                _mainLoops[index].GetComponent<AudioSource>().clip = data.audioClip;
                break;
            }
            yield return new WaitForEndOfFrame();
        }
    }
    
    public void OnSdCardClick(int index)
    {
        if (_sdCardAudioFiles == null)
        {
            SdCardPanelScript.Instance.Initialize(true, null, 0);
            return;
        }

        SdCardPanelScript.Instance.Initialize(false, _sdCardAudioFiles, index);
    }
    
    public void ShowEqualizer()
    {
        EqualizerPanelManagerScript.Instance.Initialize();
    }
    
    public void Synchronize()
    {
        SyncroEvent();
        foreach (var vinyl in _vinyls)
        {
            vinyl.Reset();
        }
    }

    public void PlayMainLoop(int index)
    {
        _mainLoops[index].Play();
        // The loop's pitch is passed on so the vinyl's rotation follows playback speed.
        _vinyls[index].Rotate(_mainLoops[index].Pitch);
    }
    
    public void PauseMainLoop(int index)
    {
        _mainLoops[index].Pause();
        _vinyls[index].Idle();
    }
    
    public void StopMainLoop(int index)
    {
        _mainLoops[index].Pause();
        _mainLoops[index].Reset();
        _vinyls[index].Idle();
        _vinyls[index].Reset();
    }
    
    public void ResetFXs()
    {
        foreach (var fxSound in FXSounds)
        {
            fxSound.Reset();
            fxSound.Pause();
        }
    }
}
