/*
 * Lets static code run Unity coroutines. The first StartCoroutine call creates a persistent host
 * carrying a CoroutinerInstance, and later calls reuse that host until DestroyCoroutiner removes
 * it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


namespace v
{
    public class Coroutiner
    {
        static CoroutinerInstance mInstance;
        static GameObject routiner = null;

        public static Coroutine StartCoroutine(IEnumerator enumerator)
        {
            if (routiner == null)
            {
                routiner = new GameObject("Coroutiner");
                GameObject parent = GameObject.Find("MonoSingletonRoot");
                if (parent != null)
                {
                    routiner.transform.parent = parent.transform;
                }
                GameObject.DontDestroyOnLoad(routiner);

                mInstance = routiner.AddComponent(typeof(CoroutinerInstance)) as CoroutinerInstance;
            }

            return mInstance.StartCoroutineInstance(enumerator);
        }
        /// <summary>
        /// Needs a prior StartCoroutine call, because mInstance is set only there.
        /// </summary>
        public static void StopCoroutine(IEnumerator enumerator)
        {
            mInstance.StopCoroutineInstance(enumerator);
        }

        // 销毁当前的Corountiner;
        public static void DestroyCoroutiner()
        {
            if (routiner != null)
            {
                // Destroying the host stops its coroutines, and clearing routiner makes the next
                // StartCoroutine build a new host.
                GameObject.Destroy(routiner);
                routiner = null;
            }
        }
    }
}
