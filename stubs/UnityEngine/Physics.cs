// Stand-in for UnityEngine.Collider, Collider2D, BoxCollider2D and Physics2D: 2D boxes that a point test can hit; no simulation.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }
    }

    public class Collider2D : Behaviour
    {
        internal virtual bool OverlapPoint(Vector2 point) { return false; }
    }

    // An axis-aligned box (size and offset in local units, scaled by the transform).
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset = Vector2.zero;

        internal override bool OverlapPoint(Vector2 point)
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            Vector3 c = t.position + t.rotation * Vector3.Scale(s, new Vector3(offset.x, offset.y, 0f));
            float hx = System.Math.Abs(size.x * s.x) * 0.5f, hy = System.Math.Abs(size.y * s.y) * 0.5f;
            return point.x >= c.x - hx && point.x <= c.x + hx && point.y >= c.y - hy && point.y <= c.y + hy;
        }
    }

    public static class Physics2D
    {
        // The enabled colliders on active objects in the given layers that contain the point.
        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask)
        {
            List<Collider2D> hits = new List<Collider2D>();
            GameObject[] roots = PlayerLoop.RootObjects();
            for (int i = 0; i < roots.Length; i++)
            {
                Collider2D[] cs = roots[i].GetComponentsInChildren<Collider2D>(false);
                for (int j = 0; j < cs.Length; j++)
                {
                    Collider2D c = cs[j];
                    if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.OverlapPoint(point))
                    {
                        hits.Add(c);
                    }
                }
            }
            return hits.ToArray();
        }
    }
}
