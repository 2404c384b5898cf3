// Stand-in for the host's part of Unity (not Unity's API): the frame loop, the mouse, contacts sent
// as the physics engine would, scene loads and inspector wiring, shared by the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal const float FixedStep = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        private static readonly List<(MonoBehaviour owner, IEnumerator routine, double until)> coroutines = new List<(MonoBehaviour, IEnumerator, double)>();
        private static double fixedTime;
        private static double time;

        /// <summary>
        /// Builds a scene's objects when it loads, by scene name.
        /// </summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>
        /// A clean state: no objects, no scenes, an empty save, time at 1, the mouse up.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            destroyed.Clear();
            started.Clear();
            coroutines.Clear();
            Scenes.Clear();
            SceneManager.built.Clear();
            SceneManager.active = new Scene();
            SceneManager.requested = null;
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1;
            fixedTime = time = 0;
            Input.held = Input.down = Input.up = false;
            Input.mousePosition = new Vector3();
        }

        /// <summary>
        /// Loads a scene now: the old objects go, the scene is active and its handler builds it.
        /// </summary>
        public static void Open(string sceneName)
        {
            objects.Clear();
            destroyed.Clear();
            coroutines.Clear();
            SceneManager.Activate(sceneName);
            if (Scenes.TryGetValue(sceneName, out Action build))
            {
                build();
            }
        }

        /// <summary>
        /// An object that is not in the scene, like a prefab.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        public static void Frame(int count = 1)
        {
            for (int n = 0; n < count; n++)
            {
                // Unlike Unity, where deltaTime follows the measured frame time, every frame here
                // lasts exactly 1/60 s times timeScale.
                Time.deltaTime = Time.timeScale / 60f;
                time += Time.deltaTime;
                foreach (MonoBehaviour script in Scripts())
                {
                    // Only Start is called the first time a script is seen; unlike Unity, no Awake
                    // or OnEnable is ever sent.
                    if (started.Add(script))
                    {
                        Call(script, "Start", null);
                    }
                }
                for (fixedTime += Time.deltaTime; fixedTime >= FixedStep - 1e-6; fixedTime -= FixedStep)
                {
                    foreach (MonoBehaviour script in Scripts())
                    {
                        if (started.Contains(script))
                        {
                            Call(script, "FixedUpdate", null);
                        }
                    }
                    // Bodies move only by their velocity: unlike Unity's 2D physics, there is no
                    // gravity, drag or contact detection, so contacts come only from Collide and
                    // Trigger.
                    foreach (GameObject o in objects)
                    {
                        Rigidbody2D body = o.GetComponent<Rigidbody2D>();
                        if (body != null && Live(o))
                        {
                            o.transform.position += body.velocity * FixedStep;
                        }
                    }
                }
                foreach (MonoBehaviour script in Scripts())
                {
                    if (started.Contains(script))
                    {
                        Call(script, "Update", null);
                    }
                }
                foreach (var coroutine in coroutines.ToArray())
                {
                    if (!Live(coroutine.owner.gameObject) || time >= coroutine.until)
                    {
                        coroutines.Remove(coroutine);
                        if (Live(coroutine.owner.gameObject) && coroutine.routine.MoveNext())
                        {
                            coroutines.Add((coroutine.owner, coroutine.routine, Until(coroutine.routine)));
                        }
                    }
                }
                objects.RemoveAll(destroyed.Contains);
                destroyed.Clear();
                Input.down = Input.up = false;
                if (SceneManager.requested != null)
                {
                    string sceneName = SceneManager.requested;
                    SceneManager.requested = null;
                    Open(sceneName);
                }
            }
        }

        public static void Press(Vector3 position)
        {
            Input.mousePosition = position;
            Input.held = Input.down = true;
        }

        public static void Move(Vector3 position)
        {
            Input.mousePosition = position;
        }

        public static void Release()
        {
            Input.held = false;
            Input.up = true;
        }

        /// <summary>
        /// Sends OnTriggerEnter2D, OnTriggerStay2D or OnTriggerExit2D with the other's Collider2D.
        /// </summary>
        public static void Trigger(string message, GameObject receiver, GameObject other)
        {
            Send(receiver, message, other.GetComponent<Collider2D>());
        }

        public static void Collide(GameObject receiver, GameObject other)
        {
            // Unlike Unity, which reports a contact to both colliders, only the receiver gets the
            // message.
            Send(receiver, "OnCollisionEnter2D", new Collision2D(other));
        }

        /// <summary>
        /// Gives the script's unassigned public engine-typed fields fresh objects named after the
        /// fields, as a scene file would. GameObject and Canvas fields start hidden unless named.
        /// </summary>
        public static void Wire(MonoBehaviour script, params string[] shown)
        {
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type type = field.FieldType;
                if (type.Assembly != typeof(Host).Assembly || type.IsValueType || field.GetValue(script) != null)
                {
                    continue;
                }
                if (type == typeof(AudioMixer))
                {
                    field.SetValue(script, new AudioMixer());
                    continue;
                }
                GameObject o = new GameObject(field.Name);
                o.SetActive(Array.IndexOf(shown, field.Name) >= 0 || (type != typeof(GameObject) && type != typeof(Canvas)));
                field.SetValue(script, type == typeof(GameObject) ? o : type == typeof(Transform) ? o.transform : o.AddComponent(type));
            }
        }

        internal static void Call(MonoBehaviour script, string methodName, object value)
        {
            MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add((owner, routine, Until(routine)));
            }
        }

        private static double Until(IEnumerator routine)
        {
            return time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        private static bool Live(GameObject o)
        {
            return o.activeSelf && !destroyed.Contains(o);
        }

        private static IEnumerable<MonoBehaviour> Scripts()
        {
            foreach (GameObject o in objects.ToArray())
            {
                foreach (Component component in o.components.ToArray())
                {
                    if (component is MonoBehaviour script && Live(o))
                    {
                        yield return script;
                    }
                }
            }
        }

        private static void Send(GameObject receiver, string message, object value)
        {
            if (Live(receiver) && objects.Contains(receiver))
            {
                receiver.SendMessage(message, value);
            }
        }
    }
}
