// Stand-in for the Unity engine: AudioSource; nothing is heard. Clips are blank, so a clip counts as 1 s long:
// a looping source plays until Stop, another one for 1 s of unscaled time after its delay, less the start time.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        bool playing;
        int endFrame;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float time { get; set; }
        public bool isPlaying => playing && (loop || Engine.frame < endFrame);

        public void Play() => PlayDelayed(0f);

        public void PlayDelayed(float delay)
        {
            if (clip == null) return;
            playing = true;
            endFrame = Engine.frame + (int)Math.Round((delay + Math.Max(0f, 1f - time)) * 60);
        }

        public void Stop() { playing = false; time = 0; }
    }
}
