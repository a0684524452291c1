// Stand-in for the game engine: the host's part. It keeps the active scene, builds scenes from the
// builders registered for their build index, and runs frames: Start, Update, Invoke and coroutines,
// trigger messages, Destroy and scene loads. Taps and clicks come from the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class Later
        {
            public readonly MonoBehaviour target;
            public readonly string method;
            public readonly IEnumerator routine;
            public float due;
            public int frame;

            public Later(MonoBehaviour target, string method, IEnumerator routine, float due)
            {
                this.target = target;
                this.method = method;
                this.routine = routine;
                this.due = due;
            }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<Later> invokes = new List<Later>();
        static readonly List<Later> routines = new List<Later>();
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static bool loading;
        static int frameCount;
        internal static float time;
        internal static bool mouseDown, pointerOverUI;
        internal static int sceneIndex = -1;
        internal static int? pendingScene;
        internal static AsyncOperation pendingAsync;

        /// <summary>Says how the scene of a build index is built.</summary>
        public static void RegisterScene(int buildIndex, Action build)
        {
            builders[buildIndex] = build;
        }

        /// <summary>A tap on the play area during one frame.</summary>
        public static void Tap()
        {
            mouseDown = true;
            Frame();
        }

        /// <summary>
        /// A press on a button during one frame, with the pointer over the UI; after the frame's
        /// Updates its onClick runs when it is active and interactable, and the answer says whether
        /// it did.
        /// </summary>
        public static bool Click(UI.Button button)
        {
            mouseDown = pointerOverUI = true;
            return Frame(button);
        }

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Frame()
        {
            Frame(null);
        }

        /// <summary>
        /// Unlike Unity, whose physics step sends trigger messages before Update, this frame runs
        /// Starts, Updates, the click, invokes and coroutines first and only then checks triggers.
        /// </summary>
        static bool Frame(UI.Button clicked)
        {
            frameCount++;
            StartAll();
            foreach (var behaviour in Behaviours().Where(b => b.started && b.enabled).ToList())
            {
                if (behaviour && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, "Update");
                }
            }
            bool clickable = clicked != null && clicked.gameObject.activeInHierarchy && clicked.interactable;
            if (clickable)
            {
                clicked.onClick.Invoke();
            }
            time += Time.deltaTime;
            foreach (var due in invokes.Where(i => i.due <= time).ToList())
            {
                invokes.Remove(due);
                if (due.target)
                {
                    Send(due.target, due.method);
                }
            }
            foreach (var routine in routines.Where(r => r.due <= time && r.frame <= frameCount).ToList())
            {
                routines.Remove(routine);
                Resume(routine);
            }
            Triggers();
            mouseDown = pointerOverUI = false;
            foreach (var obj in doomed.ToList())
            {
                Remove(obj);
            }
            doomed.Clear();
            if (pendingScene is int index && (pendingAsync == null || pendingAsync.allowSceneActivation))
            {
                Load(index);
            }
            return clickable;
        }

        static void Load(int buildIndex)
        {
            foreach (var obj in objects.Where(o => o.transform.parent == null).ToList())
            {
                Remove(obj);
            }
            invokes.Clear();
            routines.Clear();
            touching.Clear();
            pendingScene = null;
            pendingAsync = null;
            sceneIndex = buildIndex;
            loading = true;
            builders[buildIndex]();
            loading = false;
            Awaken();
            StartAll();
        }

        /// <summary>
        /// No OnDisable or OnDestroy message is sent here, unlike Unity, which calls OnDestroy on
        /// the behaviours of a destroyed object.
        /// </summary>
        static void Remove(GameObject obj)
        {
            foreach (var child in obj.transform.children.ToList())
            {
                Remove(child.gameObject);
            }
            obj.transform.parent?.children.Remove(obj.transform);
            obj.destroyed = obj.transform.destroyed = true;
            obj.components.ForEach(c => c.destroyed = true);
            objects.Remove(obj);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>());
        }

        /// <summary>Awake, once, for the behaviours of every active object; none while a scene is built.</summary>
        internal static void Awaken()
        {
            if (loading)
            {
                return;
            }
            foreach (var behaviour in Behaviours().Where(b => !b.awoken && b.gameObject.activeInHierarchy).ToList())
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
        }

        static void StartAll()
        {
            foreach (var behaviour in Behaviours().Where(b => b.awoken && !b.started && b.enabled).ToList())
            {
                if (behaviour && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
        }

        internal static void Resume(Later routine)
        {
            if (!routine.target || !routine.routine.MoveNext())
            {
                return;
            }
            routine.frame = frameCount + 1;
            routine.due = routine.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
            routines.Add(routine);
        }

        /// <summary>Sends OnTriggerEnter2D to both objects of each pair of colliders that began to overlap.</summary>
        static void Triggers()
        {
            // Any two enabled CircleCollider2D on active objects that overlap count here, with no
            // Rigidbody2D needed, and only OnTriggerEnter2D is sent. Unity needs a Rigidbody2D on
            // one side and also sends stay and exit messages.
            var colliders = objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<CircleCollider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var began = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    if (Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            began.Add((a, b));
                        }
                    }
                }
            }
            touching = now;
            foreach (var (a, b) in began)
            {
                Touch(a, b);
                Touch(b, a);
            }
        }

        static void Touch(Collider2D collider, Collider2D other)
        {
            foreach (var behaviour in collider.GetComponents<MonoBehaviour>())
            {
                Send(behaviour, "OnTriggerEnter2D", other);
            }
        }

        /// <summary>Calls a message by name, public or private, when the behaviour has it.</summary>
        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args.Length == 0 ? null : args, null);
        }
    }
}
