/*
 * Runs a method after a delay in real time, so the delay also passes while the game is paused
 * (timeScale 0). Plain classes use it too: the object is created on first use and kept across
 * scenes. A method of a behaviour that has been destroyed meanwhile is not run.
 */
using System.Collections;
using UnityEngine;

public class Invoker : Singleton<Invoker>
{
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public static void InvokeDelayed(Invokable method, float delay)
    {
        Instance.StartCoroutine(Instance.InvokeAfter(method, delay));
    }

    private IEnumerator InvokeAfter(Invokable method, float delay)
    {
        yield return new WaitForSecondsRealtime(delay);

        var target = method.Target as Object;
        if (!ReferenceEquals(target, null) && target == null)
        {
            yield break;
        }
        method();
    }
}
