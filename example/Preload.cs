// The start: plays the engine's part for src/Ads.cs. It loads the Preload scene, gets the manager and
// runs its Start coroutine as Unity would, letting the time of each WaitForSeconds pass.
using System.Collections;
using System.Reflection;
using UnityEngine;

public static class Preload
{
    public static void Main()
    {
        Application.LoadLevel("Preload");
        var start = (IEnumerator)typeof(Ads).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Ads.Instance, null);
        while (start.MoveNext())
            if (start.Current is WaitForSeconds wait)
                Time.timeSinceLevelLoad += wait.seconds;
    }
}
