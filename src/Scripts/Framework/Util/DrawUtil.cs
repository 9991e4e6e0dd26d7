/*
 * Draws skill areas as Gizmos lines for debugging, so the lines show only where Gizmos drawing
 * runs, such as OnDrawGizmos. Each method sets its own color before drawing: red circles, yellow
 * fans and green rectangles. All shapes lie in the horizontal plane or follow the transform's
 * facing.
 */
using UnityEngine;

/// <summary>
/// 调试用 在场景中画出技能范围(Gizmos)
/// </summary>
public class DrawUtil
{
    private const int SEGMENTS = 36;

    /// <summary>
    /// 水平圆
    /// </summary>
    public static void DrawCircle(Vector3 center, float radius)
    {
        Gizmos.color = Color.red;
        Vector3 last = center + new Vector3(radius, 0f, 0f);
        for (int i = 1; i <= SEGMENTS; i++)
        {
            // With 36 segments each step is 10 degrees; i runs up to 36, so the last point lands
            // back on the starting point at 360 degrees.
            float angle = i * 360f / SEGMENTS * Mathf.Deg2Rad;
            Vector3 cur = center + new Vector3(Mathf.Cos(angle) * radius, 0f, Mathf.Sin(angle) * radius);
            Gizmos.DrawLine(last, cur);
            last = cur;
        }
    }

    /// <summary>
    /// 朝向前方的扇形 angle为整个扇形的角度
    /// </summary>
    public static void DrawFaceFan(Transform tf, float radius, float angle)
    {
        Gizmos.color = Color.yellow;
        Vector3 center = tf.position;
        float half = angle / 2f;
        // One segment per 10 degrees, at least one; a 90 degree fan gives 9 segments from -45 to
        // +45 around forward.
        int count = Mathf.CeilToInt(angle / 10f);
        if (count < 1)
        {
            count = 1;
        }
        // Starting at the center makes the first line one straight edge of the fan, and the final
        // line after the loop closes it back to the center.
        Vector3 last = center;
        for (int i = 0; i <= count; i++)
        {
            float cur = -half + angle * i / count;
            Vector3 point = center + Quaternion.AngleAxis(cur, Vector3.up) * tf.forward * radius;
            Gizmos.DrawLine(last, point);
            last = point;
        }
        Gizmos.DrawLine(last, center);
    }

    /// <summary>
    /// 从自身向前的矩形 height为向前的长度 width为宽度
    /// </summary>
    public static void DrawRectangle(Transform tf, float height, float width)
    {
        Gizmos.color = Color.green;
        Vector3 forward = tf.forward * height;
        // side is half the width along the transform's right, so p0 and p1 form the back edge
        // through the transform's position and p2, p3 the edge height units ahead.
        Vector3 side = tf.rotation * Vector3.right * (width / 2f);
        Vector3 p0 = tf.position - side;
        Vector3 p1 = tf.position + side;
        Vector3 p2 = p1 + forward;
        Vector3 p3 = p0 + forward;
        Gizmos.DrawLine(p0, p1);
        Gizmos.DrawLine(p1, p2);
        Gizmos.DrawLine(p2, p3);
        Gizmos.DrawLine(p3, p0);
    }
}
