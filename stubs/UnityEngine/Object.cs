// Stands in for the Unity engine: objects, the hierarchy, components and behaviours, as far as the scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.PlayerLoop;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        // As in Unity, a destroyed object or component equals null.
        public static bool operator ==(Object a, Object b)
        {
            Object other = a ?? b;
            if (a is null || b is null) return other is null || other.destroyed || other is Component c && c.gameObject.destroyed;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Unlike Unity, the copy keeps the original's name with no (Clone) added and gets no
        /// Awake. Every field the component's own classes declare is copied, serialized or not.
        /// References into the copied hierarchy are redirected and lists are rebuilt, while arrays
        /// and plain class objects stay shared with the original, where Unity would duplicate
        /// serialized ones.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, copies);
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                for (Type type = pair.Key.GetType(); type != typeof(Component) && type != typeof(MonoBehaviour) && type != typeof(GameObject); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), copies));
                    }
                }
            }
            copy.transform.parent = parent;
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Instantiate(original, null);
            copy.transform.position = position;
            return copy;
        }

        // The copy's hierarchy, with each original object and component mapped to its copy.
        static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components)
            {
                if (component != original.transform)
                {
                    Component added = (Component)Activator.CreateInstance(component.GetType());
                    added.gameObject = copy;
                    copy.components.Add(added);
                    copies[component] = added;
                }
            }
            foreach (GameObject child in original.children)
            {
                Copy(child, copies).transform.parent = copy.transform;
            }
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object original && copies.ContainsKey(original))
            {
                return copies[original];
            }
            if (value is IList list && !(value is Array))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, copies));
                }
                return copy;
            }
            return value;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            FrameLoop.destroys.Add(new KeyValuePair<Object, float>(obj, FrameLoop.time + t));
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FrameLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal List<GameObject> children = new List<GameObject>();
        internal GameObject parent;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            AddComponent<Transform>();
            FrameLoop.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (parent is null || parent.activeInHierarchy); } }

        /// <summary>
        /// Only sets the flag; Unity would also call OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Unity calls Awake here; this stub does not.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            // Unity's serializer never leaves a public list null.
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.GetValue(component) == null && typeof(IList).IsAssignableFrom(field.FieldType) && !field.FieldType.IsArray)
                {
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
                }
            }
            components.Add(component);
            return component;
        }

        /// <summary>
        /// A method name that no component has does nothing here, while Unity logs an error by
        /// default.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour) FrameLoop.Send(component, methodName);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return InChildren<T>(gameObject);
        }

        static T InChildren<T>(GameObject gameObject)
        {
            T found = gameObject.GetComponent<T>();
            foreach (GameObject child in gameObject.children)
            {
                if (found == null && child.activeSelf) found = InChildren<T>(child);
            }
            return found;
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A world position kept apart from the parent: unlike in Unity, moving a parent does not
        /// move its children.
        /// </summary>
        public Vector3 position;

        public Transform parent
        {
            set
            {
                if (gameObject.parent != null) gameObject.parent.children.Remove(gameObject);
                gameObject.parent = value == null ? null : value.gameObject;
                if (value != null) value.gameObject.children.Add(gameObject);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            FrameLoop.Resume(new FrameLoop.Coroutine { owner = this, routine = routine });
        }

        public void StopAllCoroutines()
        {
            FrameLoop.coroutines.RemoveAll(coroutine => coroutine.owner == this);
        }
    }
}
