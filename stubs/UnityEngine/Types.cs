// Stand-in for the Unity engine, which hosts these scripts and can't be had here: its value types,
// components, events and UI types, with real maths and no rendering or physics simulation.
using System;
using System.Collections.Generic;
using System.Globalization;
using SN = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        internal Vector3(SN.Vector3 v) : this(v.X, v.Y, v.Z) { }
        internal SN.Vector3 N => new SN.Vector3(x, y, z);

        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.N + b.N);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.N - b.N);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.N * b.N);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(SN.Vector3.Lerp(a.N, b.N, Mathf.Clamp01(t)));
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        const float Deg2Rad = MathF.PI / 180;
        internal SN.Quaternion q;

        internal Quaternion(SN.Quaternion q) { this.q = q; }

        public static Quaternion identity => new Quaternion(SN.Quaternion.Identity);

        public static Quaternion Euler(float x, float y, float z) => new Quaternion(SN.Quaternion.CreateFromYawPitchRoll(y * Deg2Rad, x * Deg2Rad, z * Deg2Rad));

        public static Quaternion Inverse(Quaternion a) => new Quaternion(SN.Quaternion.Inverse(a.q));
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
        public static Vector3 operator *(Quaternion a, Vector3 v) => new Vector3(SN.Vector3.Transform(v.N, a.q));

        public static Quaternion FromToRotation(Vector3 from, Vector3 to)
        {
            SN.Vector3 a = SN.Vector3.Normalize(from.N), b = SN.Vector3.Normalize(to.N);
            float d = SN.Vector3.Dot(a, b);
            if (d < -0.99999f)
                return new Quaternion(SN.Quaternion.CreateFromAxisAngle(SN.Vector3.Normalize(SN.Vector3.Cross(a, MathF.Abs(a.X) < 0.9f ? SN.Vector3.UnitX : SN.Vector3.UnitY)), MathF.PI));
            return new Quaternion(SN.Quaternion.Normalize(new SN.Quaternion(SN.Vector3.Cross(a, b), 1 + d)));
        }

        /// <summary>Angles in degrees, 0 to 360, that Euler turns back into this rotation.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                float x = q.X, y = q.Y, z = q.Z, w = q.W;
                return new Vector3(
                    Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
                    Degrees(MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
                    Degrees(MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
            }
        }

        static float Degrees(float radians) => (radians / Deg2Rad % 360 + 360) % 360;
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color green => new Color { g = 1, a = 1 };
    }

    public struct LayerMask
    {
        int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Clamp01(float f) => Math.Clamp(f, 0, 1);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

        /// <summary>
        /// Has no maxSpeed limit and no overshoot check, unlike Unity's, which snaps to the target
        /// when a step would pass it.
        /// </summary>
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            float omega = 2 / Math.Max(0.0001f, smoothTime), x = omega * Time.deltaTime;
            float decay = 1 / (1 + x + 0.48f * x * x + 0.235f * x * x * x);
            float change = current - target, temp = (currentVelocity + omega * change) * Time.deltaTime;
            currentVelocity = (currentVelocity - omega * temp) * decay;
            return target + (change + temp) * decay;
        }
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
        {
            ignored.Remove((a, b));
            ignored.Remove((b, a));
            if (ignore)
                ignored.Add((a, b));
        }

        public static bool GetIgnoreCollision(Collider a, Collider b) => ignored.Contains((a, b)) || ignored.Contains((b, a));
    }

    public static class Gizmos
    {
        public static Color color;
        public static readonly List<(Vector3 from, Vector3 to)> lines = new List<(Vector3, Vector3)>();
        /// <summary>
        /// Appends to lines, which Unity lacks, instead of drawing anything; nothing in this stub
        /// clears the list.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) => lines.Add((from, to));
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        /// <summary>
        /// Sets the rotation at once; Unity's MoveRotation moves the body during the next physics
        /// step.
        /// </summary>
        public void MoveRotation(Quaternion rot) => rotation = rot;
    }

    public class Collider : Component { }

    public struct Bounds
    {
        public Vector3 extents;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        /// <summary>
        /// These extents ignore rotation; Unity's bounds are the world-aligned box around the
        /// rotated collider.
        /// </summary>
        public Bounds bounds => new Bounds { extents = new Vector3(Vector3.Scale(size, transform.lossyScale).N / 2) };
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct JointMotor
    {
        public float force, targetVelocity;
    }

    public class HingeJoint : Component
    {
        public JointMotor motor;
        public bool useMotor;
    }

    public class Sprite
    {
        public string name;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color;
        public int sortingOrder;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }

    public class Header : Attribute
    {
        public Header(string header) { }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour { }
}
