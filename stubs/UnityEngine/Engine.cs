// Stand-in for the Unity engine, which hosts these scripts and can't be had here: its object model,
// and a small loop of its own (Engine.Step) that plays Unity's calls. No rendering, no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>(), fresh = new List<MonoBehaviour>();
        static readonly List<(IEnumerator routine, float until)> routines = new List<(IEnumerator, float)>();

        internal static void Add(MonoBehaviour b) => fresh.Add(b);

        /// <summary>
        /// Unity calls Awake inside AddComponent and runs FixedUpdate as often per frame as
        /// fixedDeltaTime fits; this stub runs Awake and Start at the next Step, runs FixedUpdate
        /// once per Step, and ignores enabled.
        /// </summary>
        public static void Step(float seconds)
        {
            MonoBehaviour[] born = fresh.ToArray();
            fresh.Clear();
            foreach (string message in new[] { "Awake", "Start" })
                foreach (MonoBehaviour b in born)
                    Call(b, message, null);
            behaviours.AddRange(born);
            Time.deltaTime = seconds;
            Time.time += seconds;
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour b in behaviours.ToArray())
                    Call(b, message, null);
            var waiting = routines.ToArray();
            routines.Clear();
            foreach (var r in waiting)
            {
                if (r.until <= Time.time)
                    Run(r.routine);
                else
                    routines.Add(r);
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
                Call(b, "LateUpdate", null);
        }

        internal static void Run(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        internal static void Call(MonoBehaviour b, string name, object arg)
        {
            MethodInfo m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
    }

    public class GameObject
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        readonly List<Component> components = new List<Component>();

        public string name;
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            AddComponent<Transform>();
            scene.Add(this);
        }

        /// <summary>
        /// Finds inactive objects too, unlike Unity's GameObject.Find, which returns only active
        /// ones.
        /// </summary>
        public static GameObject Find(string name) => scene.Find(g => g.name == name);

        /// <summary>
        /// Only sets the flag; in Unity, deactivating also deactivates the children and stops the
        /// object's updates.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component
        {
            T c = Activator.CreateInstance<T>();
            c.gameObject = this;
            if (c is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            if (c is MonoBehaviour b)
                Engine.Add(b);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// A message that no behaviour answers is dropped silently here; Unity logs an error by
        /// default.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
                Engine.Call(b, methodName, value);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
    }

    public class Transform : Component
    {
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        Vector3 InverseTransformPoint(Vector3 p) => new Vector3((Quaternion.Inverse(rotation) * (p - position)).N / lossyScale.N);

        /// <summary>Keeps the world position, rotation and scale, as Unity's SetParent does.</summary>
        public void SetParent(Transform p)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            parent = p;
            position = pos;
            rotation = rot;
            localScale = p == null ? scale : new Vector3(scale.N / p.lossyScale.N);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
