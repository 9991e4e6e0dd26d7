/*
 * On Awake, sets this object's Animator playback speed from the inspector value, or logs a message
 * if there is no Animator.
 */
using UnityEngine;

public class AnimatorTest : MonoBehaviour
{
    public float speed = 0.375f;//0.25-0.5内比较合适
    private void Awake()
    {
        Animator tAnimator = GetComponent<Animator>();
        if (tAnimator != null)
        {
            tAnimator.speed = this.speed;
        }
        else
        {
            Debug.Log("缺少 Animator 动画组件！");
        }
    }
}
