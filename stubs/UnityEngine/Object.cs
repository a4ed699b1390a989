// Stand-in for the Unity engine, not Unity itself: named objects in a parent/child tree with their
// components, written from the game scripts' own calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Only a GameObject is queued, so destroying a component does nothing here, unlike
            // Unity, which removes that component.
            if (obj is GameObject g) Player.destroyQueue.Add(g);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            (obj as GameObject ?? ((Component)obj).gameObject).kept = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            return Player.Live().SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = original.Clone(null);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            Player.Wake(clone);
            return clone;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool inScene;
        internal bool kept;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene) Player.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b) Player.Wake(b);
            return c;
        }

        // Activating runs OnEnable (and a first Awake); deactivating stops the coroutines.
        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            if (value) Player.Wake(this);
            else Player.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
        }

        // Calls the method, private ones too, on every behaviour of this object.
        public void SendMessage(string methodName, object value = null)
        {
            var receivers = GetComponents<MonoBehaviour>().Where(b => Player.Method(b, methodName) != null).ToList();
            if (receivers.Count == 0) Player.Report("[error] SendMessage " + methodName + " has no receiver on " + name);
            foreach (MonoBehaviour b in receivers) Player.Send(b, methodName, value);
        }

        // Active objects only, oldest first.
        public static GameObject Find(string name) { return Player.Live().FirstOrDefault(g => g.name == name); }

        /// <summary>
        /// A tag that no active object has gives null here whether it is defined or not; Unity
        /// throws when the tag is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Player.Live().FirstOrDefault(g => g.tag == tag); }

        internal GameObject Clone(Transform parent)
        {
            var go = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            go.transform.position = transform.position;
            go.transform.SetParent(parent);
            foreach (Component c in components.Skip(1)) go.components.Add(c.CloneTo(go));
            foreach (Transform child in transform) child.gameObject.Clone(go.transform);
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal virtual Component CloneTo(GameObject go)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = go;
            return c;
        }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        // A direct child by name, inactive ones too.
        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: changing it calls no OnEnable or OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Component CloneTo(GameObject go)
        {
            var b = (MonoBehaviour)base.CloneTo(go);
            b.awoken = b.started = false;
            return b;
        }

        // Waits in scaled time; calls the method by name, private ones too.
        public void Invoke(string methodName, float time)
        {
            Player.invokes.Add(new Player.Call { owner = this, method = methodName, due = Player.time + time });
        }

        public void CancelInvoke() { Player.invokes.RemoveAll(c => ReferenceEquals(c.owner, this)); }

        public void CancelInvoke(string methodName)
        {
            Player.invokes.RemoveAll(c => ReferenceEquals(c.owner, this) && c.method == methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return Player.invokes.Any(c => ReferenceEquals(c.owner, this) && c.method == methodName);
        }

        // Runs to the first yield now; yield null waits a frame, WaitForSeconds waits in scaled time.
        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing here, unlike Unity, which returns a Coroutine that StopCoroutine can
            // take.
            Player.Step(new Player.Routine { owner = this, it = routine });
        }
    }
}
