// Stand-in for the Unity engine: objects, game objects, components and behaviours.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in the engine.
        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => !(Alive(a) || Alive(b)) || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object o) => Engine.destroyQueue.Add(o);
        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;
        public static T FindObjectOfType<T>() => Engine.Components<T>().FirstOrDefault();

        // Copies the object with its children and components; a field that points into the copied tree points at the copy.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copies = new Dictionary<Object, Object>();
            GameObject root = Copy((original as Component)?.gameObject ?? original as GameObject, copies);
            foreach (Component c in copies.Values.OfType<Component>())
                for (System.Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && copies.TryGetValue(o, out Object copy)) f.SetValue(c, copy);
            // The copy is always made active, whereas Unity's Instantiate gives an inactive copy
            // of an inactive original.
            root.SetActive(true);
            root.transform.position = position;
            root.transform.rotation = rotation;
            return (T)copies[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> copies)
        {
            var go = new GameObject(source.name) { tag = source.tag };
            go.SetActive(source.activeSelf);
            copies[source] = go;
            foreach (Component c in source.components.Prepend(source.transform))
            {
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                copies[c] = copy;
                if (copy is Transform t) go.transform = t; else go.components.Add(copy);
            }
            foreach (GameObject child in source.Children()) Copy(child, copies);
            return go;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;
        internal List<GameObject> Children() => Engine.objects.Where(g => g.transform.parent == transform).ToList();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>
        /// The Transform is not in the components list, so GetComponent&lt;Transform&gt;() gives
        /// null here, unlike in Unity.
        /// </summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// A tag that is not defined finds nothing here, whereas Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // Runs to the first yield at once; the engine's frames resume it.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            c.Resume();
            Engine.coroutines.Add(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine) => Engine.coroutines.Remove(routine);
        public void Invoke(string methodName, float time) => StartCoroutine(InvokeLater(methodName, time));

        IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Send(this, methodName);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        int frame;
        double resumeAt;

        internal bool Due => Engine.frame > frame && Time.time >= resumeAt;

        internal void Resume()
        {
            done = !routine.MoveNext();
            frame = Engine.frame;
            resumeAt = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // A child's offset is mirrored in x by its parents' localScale.x.
        float Mirror => parent == null ? 1 : parent.Mirror * parent.localScale.x;

        public Vector3 position
        {
            // Only the parents' x scale, used as a mirror, enters the world position; Unity also
            // applies the parents' rotation and full scale.
            get => parent == null ? localPosition : parent.position + new Vector3(localPosition.x * Mirror, localPosition.y, localPosition.z);
            set
            {
                Vector3 offset = parent == null ? value : value - parent.position;
                localPosition = new Vector3(offset.x / Mirror, offset.y, offset.z);
            }
        }

        public Vector3 right
        {
            get
            {
                float angle = rotation.eulerAngles.z * System.MathF.PI / 180;
                return new Vector3(System.MathF.Cos(angle), System.MathF.Sin(angle), 0);
            }
        }

        /// <summary>
        /// This moves in world space, whereas Unity's Translate with no space argument moves along
        /// the object's own axes.
        /// </summary>
        public void Translate(Vector3 translation) => position += translation;
    }
}
