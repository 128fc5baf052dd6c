// Stand-in for the Unity engine: value types, maths and the inspector's attributes.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            return new Color
            {
                r = a.r + (b.r - a.r) * t, g = a.g + (b.g - a.g) * t,
                b = a.b + (b.b - a.b) * t, a = a.a + (b.a - a.a) * t
            };
        }
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;
        public static float Cos(float f) => MathF.Cos(f);
        public static float Sin(float f) => MathF.Sin(f);
        /// <summary>
        /// Math.Clamp throws when min exceeds max, unlike Unity's Clamp, which never throws.
        /// </summary>
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    }

    public class SerializeField : Attribute
    {
    }

    public class RangeAttribute(float min, float max) : Attribute
    {
    }

    public class TooltipAttribute(string tooltip) : Attribute
    {
    }
}
