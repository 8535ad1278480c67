// Stand-in helper shared by the SDK stand-ins (Heyzap, Play Games, Purchasing): their native sides
// answer on later frames, so this runs each answer on its own later frame from a hidden object.
using System;
using System.Collections;
using UnityEngine;

namespace Stubs
{
    internal class LaterFrames : MonoBehaviour
    {
        internal static void Run(params Action[] steps)
        {
            GameObject go = new GameObject("SdkCallbacks");
            DontDestroyOnLoad(go);
            LaterFrames runner = go.AddComponent<LaterFrames>();
            runner.StartCoroutine(runner.Steps(steps));
        }

        IEnumerator Steps(Action[] steps)
        {
            foreach (Action step in steps)
            {
                yield return null;
                step();
            }
            Destroy(gameObject);
        }
    }
}
