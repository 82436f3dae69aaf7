/*
 * Wraps one AudioSource with volume, speed and play/pause control. It registers Reset with the
 * sound manager's sync event, so Synchronize rewinds every such sound.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundBaseScript : MonoBehaviour
{
    private AudioSource _audio;

    public float Pitch
    {
        get { return _audio.pitch;}
    }
    private void Start()
    {
        _audio = GetComponent<AudioSource>();
        SoundManagerScript.Instance.SyncroEvent += Reset;
    }

    private void OnDestroy()
    {
        SoundManagerScript.Instance.SyncroEvent -= Reset;
    }

    public void SetVolume(float volume)
    {
        _audio.volume = volume;
    }

    public void SetSpeed(float speed)
    {
        _audio.pitch = speed;
    }

    public virtual void Play()
    {
        // A non-zero time means the clip was paused partway, so playback resumes. After Reset it
        // starts from the beginning.
        if (_audio.time != 0)
            _audio.UnPause();
        else
            _audio.Play();
    }

    public virtual void Pause()
    {
        _audio.Pause();
    }

    public void Reset()
    {
        _audio.time = 0;
    }
}
