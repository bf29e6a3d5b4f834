/*
 * Base MonoBehaviour that gives subclasses a coroutine which calls a callback after a delay in
 * seconds.
 */
using UnityEngine;
using System.Collections;
using System;

public class BaseBehaviour : MonoBehaviour {
    public BaseBehaviour() {}

    protected IEnumerator CreateDelayCoroutine(float secs, Action callback)
    {
        yield return new WaitForSeconds(secs);
        callback();
    }
}
