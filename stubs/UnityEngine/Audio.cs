// Stand-in for Unity's audio (not available here): blank clips of a given length and sources that "play" them in game time.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;

        public AudioClip() { }

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool m_Playing;
        float m_StartTime;

        public bool isPlaying => m_Playing && clip != null && (loop || Time.time - m_StartTime < clip.length);

        public void Play()
        {
            m_Playing = true;
            m_StartTime = Time.time;
        }

        public void Stop() => m_Playing = false;
    }
}
