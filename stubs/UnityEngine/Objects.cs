// A plain stand-in for the Unity engine: its objects, the scene that holds them, and the messages
// (OnEnable, OnDisable) that it sends to their scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

#pragma warning disable 660, 661
    public class Object {
        public virtual string name { get; set; }

        internal bool destroyed;

        /// <summary>
        /// A destroyed object counts as null.
        /// </summary>
        public static bool operator == (Object a, Object b) {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull == bNull : ReferenceEquals (a, b);
        }

        public static bool operator != (Object a, Object b) {
            return !(a == b);
        }

        public static GameObject Instantiate (GameObject original) {
            Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
            GameObject copy = GameObject.Copy (original, null, map);
            copy.name = original.name + "(Clone)";

            foreach (KeyValuePair<Object, Object> pair in map) {
                if (pair.Key is Component && !(pair.Key is Transform)) {
                    // Every instance field is copied here, private and unserialized ones too,
                    // whereas Unity's Instantiate copies only serialized fields and leaves the
                    // rest at their defaults.
                    foreach (FieldInfo field in GameObject.Fields (pair.Key.GetType ())) {
                        field.SetValue (pair.Value, Remap (field.GetValue (pair.Key), map));
                    }
                }
            }

            if (copy.activeSelf) {
                // Only OnEnable is sent; Unity also calls Awake on the copy's scripts before it.
                copy.Send ("OnEnable");
            }
            return copy;
        }

        /// <summary>
        /// Points a reference into the original's hierarchy at the copy's counterpart, and gives
        /// lists and arrays copies of their own.
        /// </summary>
        static object Remap (object value, Dictionary<Object, Object> map) {
            if (value is Object obj && map.TryGetValue (obj, out Object mapped)) {
                return mapped;
            }
            if (value is Array array) {
                Array copy = (Array)array.Clone ();
                for (int i = 0; i < copy.Length; i++) {
                    copy.SetValue (Remap (copy.GetValue (i), map), i);
                }
                return copy;
            }
            if (value is IList list) {
                IList copy = (IList)Activator.CreateInstance (value.GetType ());
                foreach (object item in list) {
                    copy.Add (Remap (item, map));
                }
                return copy;
            }
            return value;
        }

        public static void DestroyImmediate (GameObject obj) {
            if (obj.activeInHierarchy) {
                // Only OnDisable is sent; Unity also sends OnDestroy.
                obj.Send ("OnDisable");
            }
            obj.transform.parent = null;
            obj.Destroy ();
        }

        public static T FindObjectOfType<T> () where T : Object {
            foreach (GameObject obj in GameObject.scene) {
                T component = obj.activeInHierarchy ? obj.GetComponent<T> () : null;
                if (component != null) {
                    return component;
                }
            }
            return null;
        }
    }

    public sealed class GameObject : Object {
        internal static readonly List<GameObject> scene = new List<GameObject> ();

        readonly List<Component> components = new List<Component> ();

        bool active = true;

        public readonly Transform transform;

        public GameObject (string name) {
            this.name = name;
            transform = new Transform ();
            Attach (transform);
            scene.Add (this);
        }

        public bool activeSelf {
            get { return active; }
        }

        internal bool activeInHierarchy {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive (bool value) {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) {
                Send (value ? "OnEnable" : "OnDisable");
            }
        }

        /// <summary>
        /// Gives each serialized list or array field that is still null an empty one, as the
        /// serializer does, then enables the component when its object is active.
        /// </summary>
        public T AddComponent<T> () where T : Component, new () {
            T component = new T ();
            Attach (component);

            foreach (FieldInfo field in Fields (typeof (T))) {
                bool serialized = field.IsPublic || field.IsDefined (typeof (SerializeField));
                if (serialized && typeof (IList).IsAssignableFrom (field.FieldType) && field.GetValue (component) == null) {
                    field.SetValue (component, field.FieldType.IsArray
                        ? Array.CreateInstance (field.FieldType.GetElementType (), 0)
                        : Activator.CreateInstance (field.FieldType));
                }
            }

            if (activeInHierarchy) {
                // No Awake is called here, unlike Unity, which calls Awake before OnEnable.
                Message (component, "OnEnable");
            }
            return component;
        }

        public T GetComponent<T> () {
            return components.OfType<T> ().FirstOrDefault ();
        }

        public T GetComponentInChildren<T> () {
            return GetComponentsInChildren<T> ().FirstOrDefault ();
        }

        /// <summary>
        /// This object first, then its children depth first; inactive objects are passed over.
        /// </summary>
        public T[] GetComponentsInChildren<T> () {
            List<T> found = new List<T> ();
            Collect (found);
            return found.ToArray ();
        }

        void Collect<T> (List<T> found) {
            if (!activeInHierarchy) {
                return;
            }
            found.AddRange (components.OfType<T> ());
            foreach (Transform child in transform.children) {
                child.gameObject.Collect (found);
            }
        }

        void Attach (Component component) {
            component.gameObject = this;
            components.Add (component);
        }

        /// <summary>
        /// Sends a message to the scripts of this object and of its active children.
        /// </summary>
        internal void Send (string message) {
            Transform[] children = transform.children.ToArray ();
            foreach (Component component in components.ToArray ()) {
                // The enabled flag is not checked, whereas Unity sends OnEnable and OnDisable only
                // to enabled behaviours.
                Message (component, message);
            }
            foreach (Transform child in children) {
                if (child.gameObject.activeSelf) {
                    child.gameObject.Send (message);
                }
            }
        }

        static void Message (Component component, string message) {
            MethodInfo method = component.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) {
                method.Invoke (component, null);
            }
        }

        /// <summary>
        /// The fields that a script or an engine component declares, below Component.
        /// </summary>
        internal static IEnumerable<FieldInfo> Fields (Type type) {
            for (; type != typeof (Component); type = type.BaseType) {
                foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    yield return field;
                }
            }
        }

        /// <summary>
        /// Copies the hierarchy without sending any message; each copied object and component is
        /// recorded against its original.
        /// </summary>
        internal static GameObject Copy (GameObject original, Transform parent, Dictionary<Object, Object> map) {
            GameObject copy = new GameObject (original.name);
            copy.active = original.active;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            map [original] = copy;
            map [original.transform] = copy.transform;

            foreach (Component component in original.components) {
                if (!(component is Transform)) {
                    Component twin = (Component)Activator.CreateInstance (component.GetType ());
                    copy.Attach (twin);
                    map [component] = twin;
                }
            }
            foreach (Transform child in original.transform.children) {
                Copy (child.gameObject, copy.transform, map);
            }
            return copy;
        }

        internal void Destroy () {
            destroyed = true;
            scene.Remove (this);
            foreach (Component component in components) {
                component.destroyed = true;
            }
            foreach (Transform child in transform.children) {
                child.gameObject.Destroy ();
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }

        public override string name {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Transform transform {
            get { return gameObject.transform; }
        }

        public T GetComponent<T> () {
            return gameObject.GetComponent<T> ();
        }

        public T[] GetComponentsInChildren<T> () {
            return gameObject.GetComponentsInChildren<T> ();
        }
    }

    /// <summary>
    /// Translation only: no script sets a rotation or a scale.
    /// </summary>
    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform> ();

        Transform parentTransform;

        public Vector3 localPosition;

        /// <summary>
        /// Setting it keeps the world position.
        /// </summary>
        public Transform parent {
            get { return parentTransform; }
            set {
                Vector3 world = position;
                if (parentTransform != null) {
                    parentTransform.children.Remove (this);
                }
                parentTransform = value;
                if (value != null) {
                    value.children.Add (this);
                }
                position = world;
            }
        }

        public Vector3 position {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 TransformPoint (float x, float y, float z) {
            return position + new Vector3 (x, y, z);
        }
    }

    public class Behaviour : Component {
        /// <summary>
        /// A plain field: setting it sends nothing, whereas in Unity turning a behaviour off or on
        /// sends OnDisable or OnEnable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
    }

    public class SpriteRenderer : Component {
        public bool enabled = true;

        public Color color = Color.white;

        public Vector2 size;

        public Bounds bounds {
            // Bounds come from size around the position; Unity's come from the drawn sprite.
            get { return new Bounds (transform.position, new Vector3 (size.x, size.y, 0f)); }
        }
    }

    public abstract class Collider2D : Behaviour {
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size;

        public override Bounds bounds {
            get { return new Bounds (transform.position, new Vector3 (size.x, size.y, 0f)); }
        }
    }
}
