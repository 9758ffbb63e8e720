// Stand-in for the Unity engine's AudioSource: no sound is made. A source plays its clip over the player's clock:
// it is playing from Play() until Stop() or Pause(), or until a non-looping clip's length has passed. Like Unity's
// audio, it runs on unscaled time (Time.timeScale does not slow it). Worked out when asked; no Update needed.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        AudioClip currentClip;
        bool looping;
        bool playing, paused;
        float startedAt; // clock at Play, moved on by the time spent paused
        float pausedAt;

        static float Now => Time.unscaledTime;
        float Elapsed => (paused ? pausedAt : Now) - startedAt;
        bool Finished => !looping && currentClip != null && Elapsed >= currentClip.length;

        /// <summary>A non-looping clip that has played to its end stops for good.</summary>
        void Settle()
        {
            if (playing && Finished) playing = paused = false;
        }

        /// <summary>Setting another clip stops the one playing, as in Unity.</summary>
        public AudioClip clip
        {
            get => currentClip;
            set
            {
                if (ReferenceEquals(currentClip, value)) return;
                Stop();
                currentClip = value;
            }
        }

        /// <summary>Turning looping off lets the current pass play to its end.</summary>
        public bool loop
        {
            get => looping;
            set
            {
                Settle();
                if (looping && !value && playing && currentClip != null && currentClip.length > 0)
                    startedAt += Elapsed - Elapsed % currentClip.length;
                looping = value;
            }
        }

        public bool mute { get; set; }

        public bool isPlaying
        {
            get
            {
                Settle();
                return playing && !paused;
            }
        }

        /// <summary>Plays the clip from its start; without a clip nothing plays.</summary>
        public void Play()
        {
            playing = currentClip != null;
            paused = false;
            startedAt = Now;
        }

        public void Stop()
        {
            playing = paused = false;
        }

        public void Pause()
        {
            Settle();
            if (!playing || paused) return;
            paused = true;
            pausedAt = Now;
        }

        public void UnPause()
        {
            if (!paused) return;
            startedAt += Now - pausedAt;
            paused = false;
        }
    }
}
