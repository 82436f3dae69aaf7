/*
 * A singleton one-shot player whose calls all scale volume by MSound.volume. For example, volume
 * 0.5 with MSound.volume 0.8 plays at 0.4. The PlayAtPoint variants use Unity's temporary
 * positioned source instead of this object's AudioSource.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundPlayer : MonoBehaviour
{
    public static SoundPlayer Instance;
    AudioSource au;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        au = GetComponent<AudioSource>();
        au.playOnAwake = false;
    }

    void Update()
    {

    }

    public void Play(AudioClip clip)
    {
        au.PlayOneShot(clip, MSound.volume);
    }

    public void Play(AudioClip clip, float volume)
    {
        au.PlayOneShot(clip, volume * MSound.volume);
    }

    public void PlayAtPoint(AudioClip clip, Vector3 point)
    {
        AudioSource.PlayClipAtPoint(clip, point, MSound.volume);
    }

    public void PlayAtPoint(AudioClip clip, float volume, Vector3 point)
    {
        AudioSource.PlayClipAtPoint(clip, point, volume * MSound.volume);
    }
}
