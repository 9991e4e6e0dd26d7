/*
 * Helpers over DOTween that animate transforms and sprite alpha. Each method snaps the target to
 * the start value at once, then tweens a captured local with DOTween.To and writes every step back
 * to the target. The target therefore sits at from before the first tween frame. The move helpers
 * skip the write once the transform compares equal to null, as a destroyed Unity object does.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 界面动画(DOTween)
/// </summary>
public class DoTweenUtil : Singleton<DoTweenUtil>
{
    /// <summary>
    /// 从from移到to(本地坐标)
    /// </summary>
    public void DOLocalMove(Transform tf, Vector3 from, Vector3 to, float duration)
    {
        if (tf == null)
        {
            return;
        }
        tf.localPosition = from;
        float p = 0f;
        // Tweens p from 0 to 1 and lerps between from and to, so with from (0,0,0) and to (10,0,0)
        // a half-done tween puts x at 5. No ease is set, so DOTween's default ease applies.
        DOTween.To(() => p, value =>
        {
            p = value;
            if (tf != null)
            {
                tf.localPosition = Vector3.Lerp(from, to, value);
            }
        }, 1f, duration);
    }

    /// <summary>
    /// 对话框 提示框 从from滑到to(本地坐标 z不变)
    /// </summary>
    public void DoDlgMove(Transform tf, Vector2 from, Vector2 to, float duration, Ease ease, TweenCallback onComplete = null)
    {
        if (tf == null)
        {
            return;
        }
        // z is read once and reused, so only x and y slide.
        float z = tf.localPosition.z;
        Vector2 pos = from;
        tf.localPosition = new Vector3(from.x, from.y, z);
        Tweener tweener = DOTween.To(() => pos, value =>
        {
            pos = value;
            if (tf != null)
            {
                tf.localPosition = new Vector3(value.x, value.y, z);
            }
        }, to, duration).SetEase(ease);
        if (onComplete != null)
        {
            tweener.OnComplete(onComplete);
        }
    }

    /// <summary>
    /// 图片透明度从from变到to
    /// </summary>
    public void DoSpriteAlpha(CSprite sprite, float from, float to, float duration, Ease ease, TweenCallback onComplete)
    {
        if (sprite == null)
        {
            return;
        }
        float alpha = from;
        sprite.SetSpriteAlpha(from);
        Tweener tweener = DOTween.To(() => alpha, value =>
        {
            alpha = value;
            sprite.SetSpriteAlpha(value);
        }, to, duration).SetEase(ease);
        if (onComplete != null)
        {
            tweener.OnComplete(onComplete);
        }
    }
}
