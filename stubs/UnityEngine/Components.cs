// A plain stand-in for the Unity engine: sound, animation, boxes, the camera's ray, the application,
// WaitForSeconds, UI text and scene loading. Nothing is heard or drawn; the host reads the state.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Component
    {
        public float speed = 1;

        // For the host: the state last played.
        public string state { get; private set; }

        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
    }

    public struct AnimatorStateInfo { }

    public class Rigidbody : Component { }

    // A box of this size centred on its object's position.
    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2
                && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2
                && Math.Abs(a.z - b.z) < (size.z + other.size.z) / 2;
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; }
        internal Collision(GameObject other) => gameObject = other;
    }

    public class Camera : Component
    {
        public static Camera main => Engine.Active<Camera>().FirstOrDefault();

        // From the camera's position moved by the pointer's x and y, along +z.
        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(new Vector3(transform.position.x + position.x, transform.position.y + position.y, transform.position.z), transform.forward);
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public BoxCollider collider;
    }

    public static class Physics
    {
        // The nearest active box on the ray; rays run along +z, as the camera makes them.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo.collider = Engine.Active<BoxCollider>()
                .Where(b => Math.Abs(b.transform.position.x - ray.origin.x) <= b.size.x / 2
                         && Math.Abs(b.transform.position.y - ray.origin.y) <= b.size.y / 2
                         && b.transform.position.z + b.size.z / 2 >= ray.origin.z)
                .OrderBy(b => b.transform.position.z - b.size.z / 2)
                .FirstOrDefault();
            return hitInfo.collider != null;
        }
    }

    public static class Application
    {
        // The host ends its run once this is false.
        public static bool isPlaying { get; internal set; } = true;
        public static void Quit() => isPlaying = false;
    }

    // Waits this many seconds of scaled time.
    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host has one scene: any name loads it again.
        public static void LoadScene(string sceneName) => Engine.Reload();
    }
}

namespace UnityEngine.Rendering
{
    // Only so that a script's using directive finds the namespace.
    internal static class Namespace { }
}
