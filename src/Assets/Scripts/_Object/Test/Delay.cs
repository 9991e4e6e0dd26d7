/*
 * Hides its GameObject on first Init, then re-activates it after delayTime seconds; isInit makes
 * any later Init call do nothing.
 */
using UnityEngine;

public class Delay : MonoBehaviour
{
    public float delayTime = 1f;

    private bool isInit = false;

    private void Start()
    {
        Init();
    }

    private void DelayFunc()
    {
        gameObject.SetActive(true);
    }

    public void Init()
    {
        if (!isInit)
        {
            isInit = true;

            gameObject.SetActive(false);
            // Invoke finds the method by its name string, so renaming DelayFunc breaks this call
            // without a compile error.
            Invoke("DelayFunc", delayTime);
        }
    }
}
