// Stand-in for Unity's AudioClip and AudioSource: nothing is heard; every play and pause prints one line
// with the clip's name, and a source counts as playing for its clip's length after Play.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        [NonSerialized]
        private float m_EndTime = -1;

        public bool isPlaying
        {
            get { return clip != null && Time.time < m_EndTime; }
        }

        public void Play()
        {
            Print("Play", clip);
            m_EndTime = clip == null ? -1 : Time.time + clip.length;
        }

        public void Pause()
        {
            Print("Pause", clip);
            m_EndTime = -1;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Print("PlayOneShot", clip);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Print("PlayClipAtPoint", clip);
        }

        private static void Print(string member, AudioClip clip)
        {
            Console.WriteLine("AudioSource." + member + " " + (clip == null ? "(none)" : clip.name));
        }
    }
}
