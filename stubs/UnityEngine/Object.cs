// Stand-in for the Unity engine: objects, components and their hierarchy. Runner sends the messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // As in Unity, a destroyed Object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var copy = GameObject.Clone(original as GameObject ?? ((Component)(Object)original).gameObject, null, map);
            copy.name += "(Clone)";
            foreach (var component in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                Remap(component, map);
            Runner.Activate(copy);
            return (T)map[original];
        }

        // Points references that lie inside the clone at the clone's own parts; events start empty.
        static void Remap(Component component, Dictionary<Object, Object> map)
        {
            Func<object, object> mapped = v => v is Object o && map.TryGetValue(o, out var c) ? c : v;
            for (var type = component.GetType(); type != typeof(Object); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = field.GetValue(component);
                    if (value is Object[] array)
                    {
                        array = (Object[])array.Clone();
                        for (int i = 0; i < array.Length; i++) array[i] = (Object)mapped(array[i]);
                        value = array;
                    }
                    else if (value is UnityEventBase)
                        value = Activator.CreateInstance(value.GetType());
                    field.SetValue(component, mapped(value));
                }
        }

        public static void Destroy(Object target)
        {
            // Destroys at once, unlike Unity, which waits until after the current Update loop, so
            // the object reads as null straight after this call.
            if (target is GameObject gameObject) gameObject.DestroyTree();
            else if (target is Component component) component.DestroyComponent();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Marks the topmost ancestor, unlike Unity, where DontDestroyOnLoad works only for
            // root objects.
            var transform = (target as GameObject ?? ((Component)target).gameObject).transform;
            while (transform.parent != null) transform = transform.parent;
            transform.gameObject.kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab, kept;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Runner.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null ? !prefab : transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Compares whole names only, unlike Unity, which also accepts a path such as Panel/Child.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Runner.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was) Runner.Activate(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Runner.components.Add(component);
            if (component is MonoBehaviour script && activeInHierarchy) Runner.Wake(script);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            // Searches inactive children too, unlike Unity, whose default returns components only
            // from active objects.
            return Tree().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.ToList().SelectMany(t => t.gameObject.Tree()));
        }

        internal void DestroyTree()
        {
            transform.parent?.children.Remove(transform);
            foreach (var g in Tree().ToList())
            {
                foreach (var component in g.components.ToList()) component.DestroyComponent();
                g.destroyed = true;
                Runner.objects.Remove(g);
            }
        }

        internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.parent = parent;
            parent?.children.Add(copy.transform);
            foreach (var component in source.components.Skip(1))
            {
                var clone = component.Copy();
                clone.gameObject = copy;
                copy.components.Add(clone);
                Runner.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in source.transform.children) Clone(child.gameObject, copy.transform, map);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        internal Component Copy()
        {
            // Copies every field, private ones included, and leaves lists shared, unlike Unity's
            // Instantiate, which copies only serialized fields into new objects.
            var copy = (Component)MemberwiseClone();
            if (copy is MonoBehaviour script) script.awoken = script.started = false;
            return copy;
        }

        internal void DestroyComponent()
        {
            if (this is MonoBehaviour script && script.awoken) Runner.Call(script, "OnDestroy");
            destroyed = true;
            gameObject.components.Remove(this);
            Runner.components.Remove(this);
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
            Runner.StartCoroutine(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(InvokeLater(methodName, time));
        }

        IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Runner.Call(this, methodName);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; internal set; }
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
            if (!was) Runner.Activate(gameObject);
        }

        public void Rotate(float x, float y, float z)
        {
            var angles = localEulerAngles;
            localEulerAngles = new Vector3((angles.x + x) % 360, (angles.y + y) % 360, (angles.z + z) % 360);
        }
    }
}
