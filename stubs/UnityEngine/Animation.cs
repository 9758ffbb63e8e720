// Stand-in for the Unity engine's Animator: remembers the state it was told to play. No animation runs.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string playing { get; private set; }
        public float speed { get; set; } = 1f;
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => playing = stateName;
    }
}
