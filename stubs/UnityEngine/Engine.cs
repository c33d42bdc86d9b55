// Stand-in for Unity's engine: the frame loop, input, time, log and quit. Engine is the host's side,
// not Unity's: the player builds a scene and steps it; the rest are the Unity members the game calls.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /** What the host (the player) does in Unity's place: keeps the scene and runs its frames. */
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

        /** Set by Application.Quit; the host ends after that frame. */
        public static bool QuitRequested { get; internal set; }

        public static IEnumerable<GameObject> Objects => objects;

        /** Destroys every object and clears input, for a new scene. */
        public static void Reset()
        {
            foreach (var obj in objects)
            {
                obj.destroyed = true;
                obj.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            _touching.Clear();
            QuitRequested = false;
            Input.held.Clear();
            Input.last.Clear();
        }

        /** Keeps the object out of the scene, as a prefab for Object.Instantiate. */
        public static GameObject Prefab(GameObject obj)
        {
            obj.inScene = false;
            objects.Remove(obj);
            behaviours.RemoveAll(b => b.gameObject == obj);
            return obj;
        }

        /** What is held, where the mouse is and how it moves in the next frame. */
        public static void SetInput(IEnumerable<KeyCode> held, Vector3 mousePosition, Vector2 mouseMotion)
        {
            Input.last = Input.held;
            Input.held = new HashSet<KeyCode>(held);
            Input.mousePosition = mousePosition;
            Input.motion = mouseMotion;
        }

        /** One frame: Awake and Start where due, then Update, then trigger enters, in creation order. */
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var current = behaviours.ToList();
            foreach (var behaviour in current)
            {
                behaviour.awake();
                if (behaviour.live && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.send("Start");
                }
            }
            foreach (var behaviour in current.Where(b => b.started && b.live))
                behaviour.send("Update");

            var boxes = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()).ToList();
            var touching = new HashSet<(Collider, Collider)>();
            foreach (var trigger in boxes.Where(b => b.isTrigger))
                foreach (var solid in boxes.Where(b => !b.isTrigger && b.overlaps(trigger)))
                {
                    touching.Add((trigger, solid));
                    if (!_touching.Contains((trigger, solid)))
                    {
                        enter(trigger, solid);
                        enter(solid, trigger);
                    }
                }
            _touching = touching;
        }

        private static void enter(Collider box, Collider other)
        {
            foreach (var behaviour in box.gameObject.components.OfType<MonoBehaviour>().Where(b => b.live).ToList())
                behaviour.send("OnTriggerEnter", other);
        }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> last = new HashSet<KeyCode>();
        internal static Vector2 motion;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        /** True in the frame the key is let go. */
        public static bool GetKeyUp(KeyCode key) => last.Contains(key) && !held.Contains(key);

        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);

        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

        /** "Mouse X" and "Mouse Y": the mouse motion of this frame. */
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? motion.x : axisName == "Mouse Y" ? motion.y : 0f;
    }

    public enum KeyCode
    {
        W,
        A,
        S,
        D,
        Space,
        Escape,
        Mouse0,
        Mouse1
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);

        /** Nothing is drawn here. */
        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }
    }

    public static class Application
    {
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        /** A number from 0 to 1. */
        public static float value => (float)_random.NextDouble();
    }
}

namespace UnityEngine.SceneManagement
{
    /** The stand-in holds one scene and loads no other; this keeps the namespace that the game imports. */
    public static class SceneManager
    {
    }
}
