// Stand-in for the Unity engine's audio, with no sound device: a playing source's time advances by
// deltaTime times pitch, and one-shot sounds are printed.
using System;
using System.IO;
using System.Threading.Tasks;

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
    /// <summary>Reads a file:// address in the background.</summary>
    public class WWW
    {
        readonly string path;
        readonly Task<byte[]> read;

        public WWW(string url)
        {
            path = url.Substring("file://".Length);
            read = Task.Run(() => File.ReadAllBytes(path));
        }

        public bool isDone
        {
            get { return read.IsCompleted; }
        }

        public float progress
        {
            get { return isDone ? 1 : 0; }
        }

        public AudioClip audioClip
        {
            get { return new AudioClip(Path.GetFileNameWithoutExtension(path)); }
        }
    }
}
