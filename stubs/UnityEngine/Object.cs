// Stand-in for the Unity engine, not Unity's code: Object, GameObject and Instantiate.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Copies original's hierarchy with new components (their field initializers run), copies
        /// their public and [SerializeField] fields, and points references into the hierarchy at
        /// the copies. The copy then gets Awake and OnEnable.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            int first = Engine.objects.Count;
            bool building = Engine.building;
            Engine.building = true;
            GameObject copy = Copy(original, null, copies);
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                for (Type t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                            field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), copies));
                    }
                }
            }
            Engine.building = building;
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (!building)
                Engine.EnableNew(first);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject go = new GameObject(original.name) { tag = original.tag };
            go.SetActive(original.activeSelf);
            go.transform.SetParent(parent);
            copies[original] = go;
            copies[original.transform] = go.transform;
            foreach (Component c in original.components)
            {
                if (c is Transform)
                    continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType());
                copy.gameObject = go;
                go.components.Add(copy);
                copies[c] = copy;
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, go.transform, copies);
            return go;
        }

        /// <summary>
        /// Only Object references and arrays get new values here; any other reference, a List
        /// included, is set into the copy as the same instance, so original and clone share it,
        /// while Unity gives the clone its own list.
        /// </summary>
        static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object o)
                return copies.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(array.GetValue(i), copies), i);
                return copy;
            }
            return value;
        }

        /// <summary>Takes the object and its children out at once, with OnDisable for what was active.</summary>
        public static void Destroy(Object obj)
        {
            // The cast makes a component passed here throw, where Unity's Destroy removes just
            // that component; and the removal happens at once, while Unity waits until after the
            // current frame's update.
            GameObject go = (GameObject)obj;
            if (go.activeInHierarchy)
                Engine.Activated(go, false);
            go.transform.SetParent(null);
            Forget(go);
        }

        static void Forget(GameObject go)
        {
            go.destroyed = true;
            Engine.objects.Remove(go);
            foreach (Transform child in go.transform.children)
                Forget(child.gameObject);
        }

        /// <summary>
        /// Only a GameObject is accepted here; Unity also takes a component and keeps its
        /// GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.Find(go => go.name == name && go.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!Engine.building && was != activeInHierarchy)
                Engine.Activated(this, !was);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (!Engine.building && c is MonoBehaviour b && activeInHierarchy)
                Engine.Enable(b);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                    return t;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();
        }

        /// <summary>Itself, then its children that are active themselves, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found == null && child.gameObject.activeSelf)
                    found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                Engine.Send(c, methodName, value);
        }
    }
}
