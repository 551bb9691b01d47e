// Stand-in for Unity: there is no sound device; a clip played at a volume above 0 is recorded for the host to print.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public static List<string> played = new List<string>();

        public float volume = 1;

        public void PlayOneShot(AudioClip clip)
        {
            // Unlike Unity, which plays a clip silently at volume 0, nothing is recorded here.
            if (volume > 0 && clip != null)
                played.Add(clip.name);
        }
    }
}
