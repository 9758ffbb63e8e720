// Stand-in for DOTween (Demigiant), written from the project's calls: the Core namespaces and the hidden updater.
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>The hidden "[DOTween]" object's script: each frame it advances every live tween.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Step(Time.deltaTime);
        }
    }
}

namespace DG.Tweening.Core.Enums
{
    /// <summary>Life of a tween: created (waits for its first update and delay), playing, killed.</summary>
    public enum TweenState
    {
        Waiting,
        Playing,
        Killed
    }
}

namespace DG.Tweening.Plugins.Options
{
    /// <summary>Options of a value tween: snapping rounds every computed value to a whole number.</summary>
    public struct VectorOptions
    {
        public bool snapping;
    }
}
