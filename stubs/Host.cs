// The stand-in's own host API, in place of the engine's player loop and physics: one scene, frames
// run for a given time, and colliders made to start and stop touching. No physics simulation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 0.1f;
        public static List<GameObject> objects = new List<GameObject>();
        static List<Collider[]> touching = new List<Collider[]>();
        static List<Routine> routines = new List<Routine>();
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string name;
            public float resume;
        }

        // Empties the scene and sets the clock back to 0.
        public static void Reset()
        {
            objects.Clear();
            touching.Clear();
            routines.Clear();
            frame = 0;
            Time.time = 0f;
        }

        public static void Run(float seconds)
        {
            for (int n = Math.Max(1, (int)Math.Round(seconds / FrameTime)); n > 0; n--)
            {
                foreach (MonoBehaviour b in Scripts())
                {
                    Send(b, "Start");
                }
                // A disabled collider or an inactive object touches nothing.
                foreach (Collider[] pair in touching.FindAll(p => p[0].enabled && p[1].enabled && p[0].gameObject.activeInHierarchy && p[1].gameObject.activeInHierarchy))
                {
                    Send(pair[0].gameObject, "OnTriggerStay", pair[1]);
                    Send(pair[1].gameObject, "OnTriggerStay", pair[0]);
                }
                foreach (MonoBehaviour b in Scripts())
                {
                    Send(b, "Update");
                }
                foreach (Routine r in routines.ToArray())
                {
                    if (!r.owner.gameObject.activeInHierarchy)
                    {
                        routines.Remove(r);
                    }
                    else if (routines.Contains(r) && Time.time >= r.resume - 0.001f)
                    {
                        Step(r);
                    }
                }
                foreach (MonoBehaviour b in Scripts())
                {
                    Send(b, "LateUpdate");
                }
                // Time moves a fixed 0.1 s per frame here, not by real elapsed time as in Unity.
                Time.time = ++frame * FrameTime;
            }
        }

        // OnTriggerEnter goes to the scripts of both objects, as the engine sends it.
        public static void Touch(Collider a, Collider b)
        {
            // Any two colliders can be paired here, while Unity raises trigger messages only when
            // one collider is a trigger and a Rigidbody is involved.
            touching.Add(new Collider[] { a, b });
            Send(a.gameObject, "OnTriggerEnter", b);
            Send(b.gameObject, "OnTriggerEnter", a);
        }

        public static void Leave(Collider a, Collider b)
        {
            touching.RemoveAll(p => (p[0] == a && p[1] == b) || (p[0] == b && p[1] == a));
            Send(a.gameObject, "OnTriggerExit", b);
            Send(b.gameObject, "OnTriggerExit", a);
        }

        internal static void Destroy(Object obj)
        {
            Component c = obj as Component;
            if (c != null)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject go = (GameObject)obj;
            // The object leaves the scene at once, whereas Unity's Destroy takes effect after the
            // current Update loop.
            go.destroyed = true;
            go.transform.parent = null;
            RemoveTree(go.transform);
        }

        static void RemoveTree(Transform t)
        {
            objects.Remove(t.gameObject);
            touching.RemoveAll(p => p[0].gameObject == t.gameObject || p[1].gameObject == t.gameObject);
            for (int i = 0; i < t.childCount; i++)
            {
                RemoveTree(t.GetChild(i));
            }
        }

        internal static void Wake(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            Routine r = new Routine { owner = owner, body = body, name = name };
            routines.Add(r);
            Step(r);
        }

        // A routine stops by its body, or by its method's name when it was started by name.
        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            routines.RemoveAll(r => r.owner == owner && (r.body == body || (name != null && r.name == name)));
        }

        static void Step(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.resume = Time.time + (wait != null ? wait.seconds : 0f);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            return type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour)
                    {
                        list.Add((MonoBehaviour)c);
                    }
                }
            }
            return list;
        }

        static void Send(GameObject go, string message, Collider other)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour)
                {
                    Send((MonoBehaviour)c, message, other);
                }
            }
        }

        // Inactive objects and disabled scripts get no message; Awake and Start come first.
        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            // Unity still delivers trigger messages to disabled scripts, but this stub skips
            // disabled scripts for every message.
            if (!b.gameObject.activeInHierarchy || !b.enabled || !b.gameObject.components.Contains(b))
            {
                return;
            }
            Wake(b);
            if (!b.started)
            {
                b.started = true;
                Call(b, "Start");
            }
            if (message != "Start")
            {
                Call(b, message, args);
            }
        }

        // An exception in a script is logged and the game goes on, as in the engine.
        static void Call(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = Method(b.GetType(), message);
            try
            {
                if (m != null)
                {
                    m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + " in " + b.GetType().Name + "." + message + ": " + e.InnerException.Message);
            }
        }
    }
}
