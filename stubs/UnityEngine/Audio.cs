// Stand-in for the Unity engine's audio, with no sound device: a playing source's time advances by
// deltaTime times pitch, and one-shot sounds are printed.
using System;
using System.IO;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, time;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            time = 0;
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying = true;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Console.WriteLine("play " + clip.name + " volume " + volume * volumeScale);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
        {
            Console.WriteLine("play " + clip.name + " volume " + volume);
        }
    }
}

namespace UnityEngine.Networking
{
    /// <summary>Reads a file:// address; a local file is read at once.</summary>
    public class WWW
    {
        readonly string path;
        public readonly byte[] bytes;

        public WWW(string url)
        {
            path = url.Substring("file://".Length);
            bytes = File.ReadAllBytes(path);
        }

        public bool isDone
        {
            get { return true; }
        }

        public float progress
        {
            get { return 1; }
        }

        public AudioClip audioClip
        {
            get { return new AudioClip(Path.GetFileNameWithoutExtension(path)); }
        }
    }
}
