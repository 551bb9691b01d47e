// Stand-in for Unity: the loaded scene, and the frame loop that the Unity player runs over it.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// unlike Unity's Scene struct, a static class that holds all scene state
    /// </summary>
    public static class Scene
    {
        public class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double due;
        }

        public static List<GameObject> objects = new List<GameObject>();
        public static List<GameObject> destroyed = new List<GameObject>();
        public static List<Invocation> invokes = new List<Invocation>();
        public static double time;

        public static void clear()
        {
            objects = new List<GameObject>();
            destroyed = new List<GameObject>();
            invokes = new List<Invocation>();
            time = 0;
        }

        // Start once for each new MonoBehaviour on an active object, then Update on each, then the Invoke calls that are due
        public static void frame()
        {
            time += Time.deltaTime;
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            // Unity skips disabled behaviours; this loop tests only each object's
            // activeInHierarchy
            foreach (GameObject go in objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour)
                            behaviours.Add((MonoBehaviour)c);

            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.started)
                {
                    b.started = true;
                    b.call("Start");
                }
            }
            foreach (MonoBehaviour b in behaviours)
                b.call("Update");

            foreach (Invocation i in invokes.ToArray())
            {
                if (i.due <= time + 0.0001 && invokes.Remove(i))
                    i.target.call(i.method);
            }

            Input.pressed = false;
            foreach (GameObject go in destroyed.ToArray())
                remove(go);
            destroyed.Clear();
        }

        static void remove(GameObject go)
        {
            objects.Remove(go);
            if (go.transform.parent != null)
                go.transform.parent.children.Remove(go.transform);
            foreach (Transform child in go.transform.children.ToArray())
                remove(child.gameObject);
        }
    }
}
