// Stand-in for UnityEngine.Screen, Input, KeyCode, Random, Camera, Ray and Rect: a headless player's screen, mouse, keys, dice and
// orthographic cameras.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // The screen size the host player reports (default 1280 x 720).
    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    // The keys the game asks for.
    public enum KeyCode
    {
        F1 = 282,
    }

    // The mouse stays where the host player puts it (default 0,0). A key or a mouse button goes down when the host
    // presses it (PressKey, PressMouseButton between frames): GetKeyDown / GetMouseButtonDown is true for it during the
    // next frame only. A host click runs that one frame with the button down, then NGUI's click (as on its release).
    public static class Input
    {
        static readonly Dictionary<KeyCode, int> s_DownFrame = new Dictionary<KeyCode, int>();
        static readonly Dictionary<int, int> s_ButtonDownFrame = new Dictionary<int, int>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButtonDown(int button)
        {
            int frame;
            return s_ButtonDownFrame.TryGetValue(button, out frame) && frame == Time.frameCount;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            int frame;
            return s_DownFrame.TryGetValue(key, out frame) && frame == Time.frameCount;
        }

        // The host's part: the key goes down in the next frame.
        public static void PressKey(KeyCode key)
        {
            s_DownFrame[key] = Time.frameCount + 1;
        }

        // The host's part: the mouse button (0 left) goes down in the next frame.
        public static void PressMouseButton(int button)
        {
            s_ButtonDownFrame[button] = Time.frameCount + 1;
        }
    }

    public static class Random
    {
        static System.Random s_Random = new System.Random();

        // Same sequence for the same seed.
        public static void InitState(int seed) { s_Random = new System.Random(seed); }

        // An int from min (inclusive) to max (exclusive); min when max <= min.
        public static int Range(int min, int max)
        {
            return max <= min ? min : s_Random.Next(min, max);
        }

        // A float from min to max, both inclusive.
        public static float Range(float min, float max)
        {
            return min + (float)s_Random.NextDouble() * (max - min);
        }
    }

    public struct Ray
    {
        Vector3 m_Origin;
        Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin { get { return m_Origin; } }
        public Vector3 direction { get { return m_Direction; } }

        public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(Vector2 position, Vector2 size)
        {
            x = position.x;
            y = position.y;
            width = size.x;
            height = size.y;
        }
    }

    // An orthographic camera over the Screen: orthographicSize is half the view height in world units.
    public class Camera : Behaviour
    {
        float m_OrthographicSize = 5f;
        Rect m_Rect = new Rect(Vector2.zero, Vector2.one);

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        public Rect rect
        {
            get { return m_Rect; }
            set { m_Rect = value; }
        }

        public RenderTexture targetTexture { get; set; }

        float HalfWidth { get { return m_OrthographicSize * Screen.width / Math.Max(1, Screen.height); } }

        // Pixels (0,0 bottom left) to world; z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 local = new Vector3(
                (position.x / Math.Max(1, Screen.width) * 2f - 1f) * HalfWidth,
                (position.y / Math.Max(1, Screen.height) * 2f - 1f) * m_OrthographicSize,
                position.z);
            Transform t = transform;
            return t.position + t.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
            return new Vector3(
                (local.x / HalfWidth + 1f) * 0.5f * Screen.width,
                (local.y / m_OrthographicSize + 1f) * 0.5f * Screen.height,
                local.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.forward);
        }
    }
}
