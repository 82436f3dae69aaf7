/*
 * Keeps the sound and music sliders and their on/off icons in step with the MSound and MMusic
 * volumes, and stores every change in the app profile. Init loads the profile values first, then
 * mirrors them into the sliders and icons.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundSettings : MonoBehaviour {

    public Slider musicVolume;
    public Slider soundVolume;
    public GameObject soundOn;
    public GameObject soundOff;
    public GameObject musicOn;
    public GameObject musicOff;

    // Use this for initialization
    void Start()
    {
        Init();
    }

    void Init()
    {
        MSound.volume = MApplication.instance.profile.soundVolume;
        MMusic.volume = MApplication.instance.profile.musicVolume;
        soundVolume.value = MSound.volume;
        musicVolume.value = MMusic.volume;
        soundOn.SetActive(MSound.volume > 0);
        soundOff.SetActive(MSound.volume == 0);
        musicOn.SetActive(MMusic.volume > 0);
        musicOff.SetActive(MMusic.volume == 0);
    }

    public void Sound()
    {
        // The toggle jumps between 0 and full volume: 0.4 becomes 0 and 0 becomes 1, so the
        // previous slider level is not restored.
        var volume = (MSound.volume == 0) ? 1 : 0;
        MApplication.instance.profile.soundVolume = volume;
        MSound.volume = volume;
        soundVolume.value = MSound.volume;
        soundOn.SetActive(MSound.volume > 0);
        soundOff.SetActive(MSound.volume == 0);
    }
    public void Music()
    {
        var volume = (MMusic.volume == 0) ? 1 : 0;
        MApplication.instance.profile.musicVolume = volume;
        MMusic.volume = volume;
        musicVolume.value = MMusic.volume;
        musicOn.SetActive(MMusic.volume > 0);
        musicOff.SetActive(MMusic.volume == 0);
    }

    public void MusicSlider_OnUpdate()
    {
        // The slider handlers copy the slider value straight into the profile and the volume. Any
        // value above 0 counts as on.
        var volume = musicVolume.value;
        MApplication.instance.profile.musicVolume = volume;
        MMusic.volume = volume;
        musicOn.SetActive(MMusic.volume > 0);
        musicOff.SetActive(MMusic.volume == 0);
    }
    public void SoundSlider_OnUpdate()
    {
        float volume = soundVolume.value;
        MApplication.instance.profile.soundVolume = volume;
        MSound.volume = volume;
        soundOn.SetActive(MSound.volume > 0);
        soundOff.SetActive(MSound.volume == 0);
    }
}
