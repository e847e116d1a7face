// Stand-in for the Unity engine's scene parts (Camera, colliders, Rigidbody, Renderer, AudioClip): placeholders that
// answer the calls the scripts make; nothing renders and no physics runs.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The camera of the object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        /// <summary>A ray straight down from the camera's height through world x = screen x, z = screen y.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, transform.position.y, position.y), Vector3.down);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;

        /// <summary>Hits the object's box: its world position and scale.</summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            Vector3 c = transform.position, s = transform.lossyScale, o = ray.origin, d = ray.direction;
            float near = 0, far = distance;
            float[] oc = { o.x, o.y, o.z }, dc = { d.x, d.y, d.z }, cc = { c.x, c.y, c.z }, half = { Mathf.Abs(s.x) / 2, Mathf.Abs(s.y) / 2, Mathf.Abs(s.z) / 2 };
            for (int i = 0; i < 3; i++)
            {
                float lo = cc[i] - half[i], hi = cc[i] + half[i];
                if (dc[i] == 0)
                {
                    if (oc[i] < lo || oc[i] > hi) return false;
                    continue;
                }
                float t1 = (lo - oc[i]) / dc[i], t2 = (hi - oc[i]) / dc[i];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
                if (near > far) return false;
            }
            hitInfo.distance = near;
            hitInfo.point = o + d * near;
            hitInfo.collider = this;
            return true;
        }
    }

    public class BoxCollider : Collider { }

    public class MeshCollider : Collider { }

    /// <summary>Forces add to a velocity that nothing integrates: no physics runs here.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    /// <summary>A named placeholder for a sound.</summary>
    public sealed class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }
}
