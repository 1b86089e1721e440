// A plain stand-in of the Unity engine (UnityEngine): only the members that the scripts in src/ call.
// It does not simulate physics or render; Host.cs plays the player loop in place of the engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj)
        {
            Host.Destroy(obj);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject original is handled here, while Unity also accepts a component and
            // copies its object.
            GameObject go = original as GameObject;
            GameObject copy = go.Clone(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            GameObject found = Host.objects.Find(go => go.activeInHierarchy && go.GetComponent<T>() != null);
            return found == null ? null : found.GetComponent<T>();
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws for a tag not defined in the project,
        /// and its FindGameObjectWithTag throws too, where this stub returns null.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool destroyed;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            Host.objects.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here, while Unity also runs Awake, OnEnable or OnDisable on
            // the object's scripts; in this stub Awake waits for the host's next message.
            active = value;
        }

        public bool CompareTag(string other)
        {
            return tag == other;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)c;
                }
            }
            return null;
        }

        /// <summary>
        /// Inactive children are searched too, while Unity's version without includeInactive skips
        /// them.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
            {
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy)
            {
                Host.Wake(c);
            }
            return c;
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.active = active;
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localEulerAngles = transform.localEulerAngles;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components)
            {
                // A memberwise copy keeps references to the original's objects, while Unity's
                // Instantiate points references inside the copied hierarchy at the copies.
                Component cc = c.Copy();
                cc.gameObject = copy;
                copy.components.Add(cc);
                if (cc is MonoBehaviour)
                {
                    ((MonoBehaviour)cc).awoken = ((MonoBehaviour)cc).started = false;
                    if (copy.activeInHierarchy)
                    {
                        Host.Wake(cc);
                    }
                }
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.Clone(copy.transform);
            }
            return copy;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.objects.FindAll(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.objects.Find(go => go.activeInHierarchy && go.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }

        internal Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Host.StartCoroutine(this, routine, null);
        }

        public void StartCoroutine(string methodName)
        {
            Host.StartCoroutine(this, (IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null), methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Host.StopCoroutine(this, routine, null);
        }

        public void StopCoroutine(string methodName)
        {
            Host.StopCoroutine(this, null, methodName);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        /// <summary>
        /// rotation is a separate field here, not kept in step with localEulerAngles as it is in
        /// Unity.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        Vector3 euler;
        Transform parentTransform;
        List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            // World position is the parent's position plus the local one, and parent rotation and
            // scale are ignored, unlike in Unity.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                position = world;
            }
        }

        // Each component is kept within 0..360, as the engine reports it.
        public Vector3 localEulerAngles
        {
            get { return euler; }
            set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        static float Wrap(float angle)
        {
            return angle - 360f * (float)Math.Floor(angle / 360f);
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

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0f, 0f, 0f, 1f); }
        }

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2}, {2:F2}, {3:F2})", x, y, z, w);
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Mathf
    {
        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }
    }

    public static class Time
    {
        public static float time;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Application
    {
        public static string productName = "Game";
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public enum RigidbodyInterpolation
    {
        None,
        Interpolate,
        Extrapolate
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public RigidbodyInterpolation interpolation;
    }

    public class HingeJoint : Component
    {
        public Rigidbody connectedBody;
    }

    public class Collider : Behaviour
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class Collision
    {
    }

    public class MeshRenderer : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }
}
