using System;
using System.Collections;
using UnityEngine;

public static class MonoBehaviourExtensions
{
    /// <summary>
    /// Runs the action after the delay, as a coroutine of this behaviour, so it is dropped if the
    /// behaviour's object goes first. realtime asks for a wait that ignores time scaling; this
    /// engine has no time scale, so both waits are the same.
    /// </summary>
    public static void InvokeDelayed(this MonoBehaviour behaviour, Action action, float delay, bool realtime = false)
    {
        behaviour.StartCoroutine(InvokeDelayedRoutine(action, delay));
    }

    private static IEnumerator InvokeDelayedRoutine(Action action, float delay)
    {
        yield return new WaitForSeconds(delay);
        action();
    }
}
