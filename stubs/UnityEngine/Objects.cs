// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): only the members the game's scripts call, plus what a host needs to build scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model: each GameObject gets a Transform as component 0, and parent
    /// and child links are kept on both sides. Instantiate clones a whole tree, then uses a map
    /// from originals to copies to point each copied script's Object fields at the copies.
    /// </summary>
    public class Object
    {
        public string name = "";
        internal bool destroyed;

        // False for a missing or destroyed object, as the engine's is.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        // Copies the object, or a component's object, with its children and components; references
        // inside the copied tree point at the copies.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            var copy = (original as GameObject ?? ((Component)original).gameObject).Clone(copies, null);
            foreach (var script in copies.Values.OfType<MonoBehaviour>())
                for (var type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(script) is Object o && copies.TryGetValue(o, out var mapped))
                            field.SetValue(script, mapped);
            copy.name += "(Clone)";
            // Unity gives a clone the original's active state; this stub always makes the copy
            // active.
            copy.activeSelf = true;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Awaken(copy);
            return copies[original];
        }

        /// <summary>
        /// Unity's Destroy also takes a component and removes only that component; here anything
        /// that is not a GameObject fails the cast to GameObject and throws.
        /// </summary>
        public static void Destroy(Object obj) => Destroy(obj, 0);

        // Takes effect at the end of the frame in which t scaled seconds have passed.
        public static void Destroy(Object obj, float t) => Engine.destroys.Add(((GameObject)obj, Time.now + t));
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();
        internal bool prefab;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeSelf; set => SetActive(value); }
        public Transform transform => (Transform)components[0];
        public GUITexture guiTexture => GetComponent<GUITexture>();

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Awaken(this);
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (var g in Tree()) g.activeSelf = state;
            Engine.Awaken(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.Awaken(this);
            return component;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        // This object and all below it.
        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

        internal GameObject Clone(Dictionary<Object, Object> copies, Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copies[this] = copy;
            copies[transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.rotation = transform.rotation;
            foreach (var c in components.Skip(1)) copies[c] = c.Copy(copy);
            foreach (var child in transform.children) child.gameObject.Clone(copies, copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool active { get => gameObject.active; set => gameObject.active = value; }
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public GUIText guiText => GetComponent<GUIText>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();
        public Animation animation => GetComponent<Animation>();

        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        // This object's components included; inactive objects skipped.
        public Component[] GetComponentsInChildren(Type type) =>
            gameObject.Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();

        internal virtual Component Copy(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awoken = copy.started = false;
            owner.components.Add(copy);
            return copy;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        // A child's position is its parent's plus its localPosition; a root's is exactly what was written.
        public Vector3 position
        {
            // Unity applies the parent's rotation and scale to a child's position; this stub only
            // adds the parent's position, and a child never inherits its parent's rotation.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void LookAt(Transform target)
        {
            var d = (target.position - position).N;
            if (d.Length() > 0)
                rotation = Quaternion.Euler(-MathF.Asin(d.Y / d.Length()) * Quaternion.Deg, MathF.Atan2(d.X, d.Z) * Quaternion.Deg, 0);
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }
}
