// Stand-in for Unity's ParticleSystem: nothing is drawn; it keeps whether it plays and its time on the player's clock.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        float startedAt = -1f, simulated;

        public bool isPlaying => startedAt >= 0f;
        public float time => isPlaying ? simulated + Time.time - startedAt : simulated;

        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            if (!isPlaying) startedAt = Time.time;
        }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren)
        {
            startedAt = -1f;
            simulated = 0f;
        }
        public void Simulate(float t, bool withChildren, bool restart)
        {
            simulated = restart ? t : time + t;
            startedAt = -1f;
        }
    }
}

namespace UnityEngine
{
    /// <summary>The renderer of a particle system: its place in the drawing order (nothing is drawn).</summary>
    public class ParticleSystemRenderer : Component
    {
        public int sortingOrder { get; set; }
    }
}
