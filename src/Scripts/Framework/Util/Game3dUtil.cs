/*
 * Small 3D helpers: an arrival test within 0.01 units, a horizontal facing test, and a hit tint
 * applied to every material under a transform.
 */
using UnityEngine;

/// <summary>
/// 3d场景公用方法
/// </summary>
public class Game3dUtil
{
    //到达判定距离
    private const float ARRIVE_DISTANCE = 0.01f;

    /// <summary>
    /// 是否到达目标点
    /// </summary>
    public static bool IsArrive(Vector3 pos, Vector3 target)
    {
        return Vector3.Distance(pos, target) <= ARRIVE_DISTANCE;
    }

    /// <summary>
    /// 目标点在朝向上的余弦 1正前 0侧面 -1正后
    /// </summary>
    public static float GetDot(Transform tf, Vector3 target)
    {
        // Heights are dropped so only the horizontal angle counts; a target straight above or
        // below, or a vertical forward, leaves a zero vector and returns 1 as if in front.
        Vector3 dir = target - tf.position;
        dir.y = 0f;
        Vector3 forward = tf.forward;
        forward.y = 0f;
        if (dir == Vector3.zero || forward == Vector3.zero)
        {
            return 1f;
        }
        dir = dir.normalized;
        forward = forward.normalized;
        // Plain dot product of unit vectors; e.g. a target exactly to the side gives 0.
        return dir.x * forward.x + dir.y * forward.y + dir.z * forward.z;
    }

    /// <summary>
    /// 受击变色 p为0时恢复原色from 越大越接近to
    /// </summary>
    public static void ChangeShader(Color from, Color to, Transform tf, float p)
    {
        if (tf == null)
        {
            return;
        }
        if (p < 0f)
        {
            p = 0f;
        }
        else if (p > 1f)
        {
            p = 1f;
        }
        // p is clamped to 0..1 above; the three-argument Color sets alpha to 1, e.g. p 0.5 between
        // black and red gives (0.5, 0, 0).
        Color color = new Color(from.r + (to.r - from.r) * p, from.g + (to.g - from.g) * p, from.b + (to.b - from.b) * p);
        // Unity's renderer.materials gives per-renderer material instances, so the tint does not
        // alter shared materials.
        foreach (Renderer renderer in tf.GetComponentsInChildren<Renderer>())
        {
            foreach (Material material in renderer.materials)
            {
                if (material != null)
                {
                    material.color = color;
                }
            }
        }
    }
}
