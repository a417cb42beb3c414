/*
 * Runs an action once, after a delay in seconds, from a coroutine on the shared, lazily created
 * instance.
 */
using System;
using System.Collections;
using UnityEngine;

public class CoroutineManager : SinglentonMonoBehaviour<CoroutineManager>
{
    public void RunAction(Action action, float delay)
    {
        StartCoroutine(runAction(action, delay));
    }

    IEnumerator runAction(Action action, float delay)
    {
        yield return new WaitForSeconds(delay);
        action();
    }
}
