/*
 * Runs each routine through InnerCorutine, which waits on it as a nested coroutine, so the
 * Coroutine that is returned completes when the routine does.
 */
using UnityEngine;
using System.Collections;
public class CoroutinerInstance : MonoBehaviour
{
    public void StopCoroutineInstance(IEnumerator enumerator)
    {
        StopCoroutine(enumerator);
    }
    public Coroutine StartCoroutineInstance(IEnumerator enumerator)
    {
        return StartCoroutine(InnerCorutine(enumerator));
    }

    public IEnumerator InnerCorutine(IEnumerator routine)
    {
        yield return StartCoroutine(routine);
    }

    void OnDisable()
    {
    }

    void OnDestroy()
    {
    }
}
