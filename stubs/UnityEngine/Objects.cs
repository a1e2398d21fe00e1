// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, coroutines, WaitForSeconds and Resources. The frame loop that drives them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's, this Object has no name, instance id or hide flags, so GameObject and the
    /// asset classes each keep a name of their own.
    /// </summary>
    public class Object
    {
        [NonSerialized] internal bool destroyed;

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        /// <summary>Clones the whole hierarchy with its components; see Copy for what is carried over.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject or a component can be cloned here: any other Object fails this
            // cast with an InvalidCastException, while Unity's Instantiate clones any Object.
            GameObject src = original is Component oc ? oc.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            GameObject root = Clone(src, null, map);
            foreach (var pair in map.Where(p => p.Key is Component).ToList()) Copy((Component)pair.Key, (Component)pair.Value, map);
            root.name = src.name + "(Clone)";
            root.transform.position = position;
            root.transform.rotation = rotation;
            return (T)map[original];
        }

        static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
            map[src] = go;
            map[src.transform] = go.transform;
            if (parent != null) { go.transform.parentLink = parent; parent.children.Add(go.transform); }
            foreach (Component c in src.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy.go = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children) Clone(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>
        /// Engine components keep all their state; scripts keep their public fields, and their
        /// private fields keep their initialisers. References into the cloned hierarchy point at
        /// the clone.
        /// </summary>
        static void Copy(Component from, Component to, Dictionary<Object, Object> map)
        {
            object Map(object v)
            {
                if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
                if (v is Material mat) return mat.Clone();
                if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                {
                    var b = (Array)a.Clone();
                    for (int i = 0; i < b.Length; i++) b.SetValue(Map(a.GetValue(i)), i);
                    return b;
                }
                return v;
            }
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool engine = t.Assembly == typeof(Object).Assembly;
                    // A script's private fields are skipped even when marked SerializeField, which
                    // Unity would copy; they keep the values their initialisers gave them when the
                    // clone was constructed.
                    if (f.IsNotSerialized || !(engine || f.IsPublic)) continue;
                    f.SetValue(to, Map(f.GetValue(from)));
                }
        }

        /// <summary>Acts at the end of the frame, or after t seconds of scaled time.</summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (obj != null) Host.destroyQueue.Add((obj, Host.now + t));
        }

        /// <summary>Sees components on active objects only.</summary>
        public static Object FindObjectOfType(Type type) =>
            Host.Scene().SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
    }

    public sealed class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        [NonSerialized] internal bool active = true;
        [NonSerialized] internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Deactivating stops the coroutines of this object and its children.</summary>
        public void SetActive(bool value)
        {
            active = value;
            if (!value) Host.coroutines.RemoveAll(c => c.owner.transform.IsIn(transform));
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T));
            c.go = this;
            components.Add(c);
            return c;
        }

        /// <summary>
        /// A tag that is not defined simply compares unequal here, where Unity reports an error for
        /// it.
        /// </summary>
        public bool CompareTag(string t) => tag == t;

        /// <summary>
        /// Reaches every behaviour on the object that has the method, private ones too, and runs it
        /// as a coroutine where it returns IEnumerator. Inactive objects get no message.
        /// </summary>
        public void SendMessage(string methodName) => Host.Send(this, methodName, null);

        public static GameObject FindGameObjectWithTag(string tag) => Host.Scene().FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Scene().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public T GetComponent<T>() => go.GetComponent<T>();
        /// <summary>
        /// This walk also returns components on inactive objects, which Unity's
        /// GetComponentInParent skips by default.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
        public void SendMessage(string methodName) => go.SendMessage(methodName);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: setting it calls no OnEnable or OnDisable, as Unity's enabled
        /// property does.
        /// </summary>
        public bool enabled = true;
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double until;
        internal bool real;
        internal long frame;
        internal string name;

        /// <summary>Runs to the next yield; false when the routine has ended.</summary>
        internal bool Step()
        {
            frame = Host.frame;
            if (!routine.MoveNext()) return false;
            real = routine.Current is WaitForSecondsRealtime;
            until = routine.Current is WaitForSeconds w ? Host.now + w.seconds : routine.Current is WaitForSecondsRealtime r ? Host.RealTime + r.seconds : 0;
            return true;
        }

        internal bool Ready => frame < Host.frame && (real ? Host.RealTime : Host.now) >= until - 1e-6 && !(routine.Current is WWW www && !www.isDone);
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;

        /// <summary>Runs at once to the first yield, then resumes after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);

        /// <summary>Finds private methods too.</summary>
        public Coroutine StartCoroutine(string methodName) => Begin((IEnumerator)Host.Call(this, methodName, null), methodName);

        /// <summary>
        /// Starts the routine even on an inactive object, where Unity refuses to start a coroutine
        /// on an inactive object and logs an error.
        /// </summary>
        Coroutine Begin(IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = this, routine = routine, name = name };
            if (c.Step()) Host.coroutines.Add(c);
            return c;
        }

        /// <summary>Stops the coroutines that this behaviour started by this method name.</summary>
        public void StopCoroutine(string methodName) => Host.coroutines.RemoveAll(c => c.owner == this && c.name == methodName);
        public void StopAllCoroutines() => Host.coroutines.RemoveAll(c => c.owner == this);

        /// <summary>Counts scaled time.</summary>
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.invokes.Add(new Host.Pending { owner = this, method = methodName, at = Host.now + time, rate = repeatRate });
        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(p => p.owner == this && p.method == methodName);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Counts unscaled time, so it ends while timeScale is 0.</summary>
    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 scale = Vector3.one;
        [NonSerialized] internal Transform parentLink;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        internal bool IsIn(Transform root) => this == root || (parent != null && parent.IsIn(root));
        internal Vector3 ToWorld(Vector3 p)
        {
            Vector3 q = localPos + localRot * Vector3.Scale(scale, p);
            return parentLink == null ? q : parentLink.ToWorld(q);
        }
        Vector3 FromWorld(Vector3 p)
        {
            Vector3 q = Quaternion.Inverse(localRot) * ((parentLink == null ? p : parentLink.FromWorld(p)) - localPos);
            return new Vector3(q.x / scale.x, q.y / scale.y, q.z / scale.z);
        }
        internal Vector3 lossyScale => parentLink == null ? scale : Vector3.Scale(parentLink.lossyScale, scale);

        /// <summary>Setting the parent keeps the world position, rotation and scale, as in Unity.</summary>
        public Transform parent
        {
            get => parentLink;
            set
            {
                Vector3 p = position; Quaternion r = rotation; Vector3 s = lossyScale;
                parentLink?.children.Remove(this);
                parentLink = value;
                value?.children.Add(this);
                Vector3 ps = value == null ? Vector3.one : value.lossyScale;
                scale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => parentLink == null ? localPos : parentLink.ToWorld(localPos);
            set => localPos = parentLink == null ? value : parentLink.FromWorld(value);
        }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Quaternion rotation
        {
            get => parentLink == null ? localRot : parentLink.rotation * localRot;
            set => localRot = parentLink == null ? value : Quaternion.Inverse(parentLink.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }
        public Vector3 localScale { get => scale; set => scale = value; }
        public Vector3 right => rotation * Vector3.right;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Moves in local space, as Unity's Translate does by default.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public static class Resources
    {
        /// <summary>The prefab that the host registered under this name, or null.</summary>
        public static Object Load(string path) => Host.prefabs.TryGetValue(path, out var p) ? p : null;
    }
}
