// Stand-in for Unity: objects, GameObjects, components and transforms, as the game's scripts use them.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // a copy of the prefab with its children and components, placed in the scene
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The rotation argument is ignored in this stub, whereas Unity applies it. A
            // non-GameObject original also fails the cast here, while Unity can copy components
            // too.
            GameObject copy = ((GameObject)original).copy(null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            return copy;
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            GameObject copy = ((GameObject)original).copy(parent);
            copy.name += "(Clone)";
            return copy;
        }

        // the object and its children leave the scene at the end of the frame
        public static void Destroy(Object obj)
        {
            if (obj != null)
                Scene.destroyed.Add((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        public bool activeSelf = true;
        public List<Component> components = new List<Component>();

        public GameObject() : this("New Game Object", true) { }

        public GameObject(string _name, bool inScene)
        {
            name = _name;
            transform = new Transform();
            transform.gameObject = this;
            if (inScene)
                Scene.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // This stub only sets the flag; Unity also calls OnEnable or OnDisable on the object's
            // scripts.
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T)
                    return (T)c;
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)addComponent(new T());
        }

        public Component addComponent(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        // active scene objects only
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Scene.objects)
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        public GameObject copy(Transform parent)
        {
            GameObject go = new GameObject(name, true);
            go.activeSelf = activeSelf;
            go.transform.localScale = transform.localScale;
            if (parent != null)
                go.transform.SetParent(parent);
            go.transform.localPosition = transform.localPosition;
            foreach (Component c in components)
                go.addComponent(c.copy());
            foreach (Transform child in transform.children)
                child.gameObject.copy(go.transform);
            return go;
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

        // field values copied; the copy belongs to no object yet
        public virtual Component copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;
        public List<Transform> children = new List<Transform>();

        // world position
        public Vector3 position
        {
            // This stub adds the parent's position and ignores the parent's scale and rotation,
            // whereas Unity applies both.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Transform root
        {
            get { return parent == null ? this : parent.root; }
        }

        public void Translate(float x, float y, float z)
        {
            localPosition = localPosition + new Vector3(x, y, z);
        }

        // keeps the world position
        public void SetParent(Transform p)
        {
            Vector3 world = position;
            if (parent != null)
                parent.children.Remove(this);
            parent = p;
            if (parent != null)
                parent.children.Add(this);
            position = world;
        }

        // a direct child
        public Transform Find(string name)
        {
            // This stub matches only a direct child's exact name; Unity's Find also accepts a path
            // such as a/b through the descendants.
            foreach (Transform child in children)
                if (child.gameObject.name == name)
                    return child;
            return null;
        }
    }

    public class MonoBehaviour : Component
    {
        public bool started;

        public override Component copy()
        {
            MonoBehaviour c = (MonoBehaviour)base.copy();
            c.started = false;
            return c;
        }

        // calls the named method after that much frame time
        public void Invoke(string methodName, float time)
        {
            Scene.invokes.Add(new Scene.Invocation { target = this, method = methodName, due = Scene.time + time });
        }

        public void CancelInvoke()
        {
            Scene.invokes.RemoveAll(i => i.target == this);
        }

        public void call(string methodName)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
                m.Invoke(this, null);
        }
    }
}
