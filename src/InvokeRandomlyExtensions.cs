using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

namespace GS.Components
{
    public static class InvokeRandomlyExtensions
    {
        /// <summary>
        /// Runs the action again and again, waiting a fresh random time between minDelay and
        /// maxDelay before each run, for as long as the behaviour's object lives.
        /// </summary>
        public static void InvokeRandomly(this MonoBehaviour behaviour, Action action, float minDelay, float maxDelay)
        {
            behaviour.StartCoroutine(InvokeRandomlyRoutine(action, minDelay, maxDelay));
        }

        private static IEnumerator InvokeRandomlyRoutine(Action action, float minDelay, float maxDelay)
        {
            while (true)
            {
                yield return new WaitForSeconds(Random.Range(minDelay, maxDelay));
                action();
            }
        }
    }
}
