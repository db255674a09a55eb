// Stand-in for Unity's cameras and ray casts (Camera, Physics, RaycastHit, Collider, BoxCollider): a camera is a
// pinhole at its transform looking along its forward axis; a ray is tested against the boxes of the active
// BoxColliders. No physics simulation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>Vertical field of view in degrees.</summary>
        public float fieldOfView = 60f;

        // The ray from the camera through a screen pixel (0,0 is the bottom left of the screen).
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            float x = (pos.x / Screen.width * 2f - 1f) * tan * aspect;
            float y = (pos.y / Screen.height * 2f - 1f) * tan;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }
    }

    public class Collider : Component
    {
        [field: SerializeField] public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray) => RaycastAll(ray, float.PositiveInfinity);

        // Every enabled BoxCollider on an active object that the ray enters within maxDistance (a ray that starts
        // inside a box does not hit it, as in Unity).
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            var hits = new List<RaycastHit>();
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (!box.enabled) continue;
                Transform t = box.transform;
                Vector3 o = t.InverseTransformPoint(ray.origin);
                Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
                Vector3 min = box.center - box.size * 0.5f, max = box.center + box.size * 0.5f;
                float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (Math.Abs(ds[i]) < 1e-9f)
                    {
                        miss = os[i] < mins[i] || os[i] > maxs[i];
                        continue;
                    }
                    float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                    miss = enter > exit;
                }
                // The local ray keeps the world ray's parameter, so enter is the distance along the world ray.
                if (miss || enter < 0f || enter > maxDistance) continue;
                hits.Add(new RaycastHit { point = ray.GetPoint(enter), distance = enter, collider = box });
            }
            return hits.ToArray();
        }
    }
}
