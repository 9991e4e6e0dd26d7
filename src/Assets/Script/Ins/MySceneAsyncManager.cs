/*
 * Loads a scene in two stages on Game's coroutine runner. It first switches synchronously to the
 * "load" scene, then loads the target scene asynchronously. Progress goes to the callback every
 * frame, and 1 is reported once the load is done.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MySceneAsyncManager
{
    public delegate void LoadSceneDelegate(float progress);
    public static readonly MySceneAsyncManager Ins = new MySceneAsyncManager();

    private AsyncOperation async;
    private const string load = "load";

    public void LoadScene(string name, LoadSceneDelegate onSceneLoad)
    {
        Game.Ins.StartCoroutine(this.LoadSceneImp(name, onSceneLoad));
    }

    /// <summary>
    /// The nested coroutine runs to its first yield at once inside StartCoroutine, so async is
    /// already assigned when the loop first reads it.
    /// </summary>
    private IEnumerator LoadSceneImp(string name, LoadSceneDelegate onSceneLoad)
    {
        Game.Ins.StartCoroutine(this.LoadResource(name));
        while (true)
        {
            if (!this.async.isDone)
            {
                // While activation is held back, Unity's async progress stops at 0.9; turning
                // activation on here lets the load finish and isDone become true.
                if (this.async.progress >= 0.9f && !this.async.allowSceneActivation)
                {
                    this.async.allowSceneActivation = true;
                }
                if (onSceneLoad != null)
                {
                    onSceneLoad(this.async.progress);
                }
            }
            else
            {
                if (onSceneLoad != null)
                {
                    onSceneLoad(1f);
                }
                break;
            }
            yield return null;
        }
        yield break;
    }

    private IEnumerator LoadResource(string name)
    {
        // The synchronous switch to the "load" scene happens before the async load of the target
        // begins.
        SceneManager.LoadScene(load);
        this.async = SceneManager.LoadSceneAsync(name);
        // Activation is held back so that LoadSceneImp decides when the new scene takes over.
        this.async.allowSceneActivation = false;
        yield return this.async;
        yield break;
    }
}
