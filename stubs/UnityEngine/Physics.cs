// Stand-in for Unity: an orthographic camera looking straight down on the board, and raycasts against box colliders.
namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public class BoxCollider : Component
    {
    }

    // screen x runs along the columns (z), screen y up the aisles (x) towards aisle 0
    public class Camera : Component
    {
        public float orthographicSize = 5; // half the screen's height, in world units

        public static Camera main
        {
            // This stub looks the camera up by the object name "Main Camera", whereas Unity
            // returns the first enabled camera tagged MainCamera.
            get { return GameObject.Find("Main Camera").GetComponent<Camera>(); }
        }

        float pixelsPerUnit
        {
            get { return Screen.height / (2 * orthographicSize); }
        }

        public Ray ScreenPointToRay(Vector3 point)
        {
            Vector3 eye = transform.position;
            Ray ray = new Ray();
            ray.origin = new Vector3(eye.x - (point.y - Screen.height / 2f) / pixelsPerUnit, eye.y, eye.z + (point.x - Screen.width / 2f) / pixelsPerUnit);
            ray.direction = new Vector3(0, -1, 0);
            return ray;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(Screen.width / 2f + (position.z - eye.z) * pixelsPerUnit, Screen.height / 2f - (position.x - eye.x) * pixelsPerUnit, eye.y - position.y);
        }
    }

    public static class Physics
    {
        // the nearest active object with a BoxCollider that the ray meets: a unit box at its position, times its scale
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (GameObject go in SceneManagement.Scene.objects)
            {
                if (!go.activeInHierarchy || go.GetComponent<BoxCollider>() == null)
                    continue;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
                float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] c = { go.transform.position.x, go.transform.position.y, go.transform.position.z };
                float[] s = { go.transform.localScale.x, go.transform.localScale.y, go.transform.localScale.z };
                // Because enter starts at zero, a box that contains the origin counts as a hit at
                // distance zero here, whereas Unity's Raycast ignores colliders the ray starts
                // inside.
                float enter = 0, exit = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    float min = c[i] - System.Math.Abs(s[i]) / 2, max = c[i] + System.Math.Abs(s[i]) / 2;
                    if (d[i] == 0)
                    {
                        if (o[i] < min || o[i] > max)
                            exit = -1;
                        continue;
                    }
                    float t1 = (min - o[i]) / d[i], t2 = (max - o[i]) / d[i];
                    enter = System.Math.Max(enter, System.Math.Min(t1, t2));
                    exit = System.Math.Min(exit, System.Math.Max(t1, t2));
                }
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hit.transform = go.transform;
                }
            }
            return hit.transform != null;
        }
    }
}
