// Not Unity's API: the host's part of the stand-in, the part Unity's player plays. It runs the
// frames, holds the keys, loads scenes through a hook the host sets, makes prefabs and resets all
// for tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace StandIn
{
    public static class Host
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int due;
        }

        internal class Invoke
        {
            public MonoBehaviour owner;
            public string method;
            public int due;
            public int rate;
        }

        /// <summary>
        /// The frames a second, the rate FPSFix asks for unless a test sets another.
        /// </summary>
        public static int FrameRate = 60;

        /// <summary>
        /// The physics steps a second, whatever the frame rate.
        /// </summary>
        public const int PhysicsRate = 60;

        /// <summary>
        /// Builds the objects of the scene of that name when the scripts load it.
        /// </summary>
        public static Action<string> SceneBuilder;

        internal static int Frame;
        internal static string SceneName = "";
        internal static string PendingScene;
        internal static readonly List<GameObject> Scene = new List<GameObject>();
        internal static readonly List<Routine> Routines = new List<Routine>();
        internal static readonly List<Invoke> Invokes = new List<Invoke>();
        internal static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();
        internal static readonly Dictionary<KeyCode, int> Pressed = new Dictionary<KeyCode, int>();
        static readonly HashSet<GameObject> doomed = new HashSet<GameObject>();

        /// <summary>
        /// One frame: the clock moves on, new behaviours start, the physics steps due by now run
        /// (each after every FixedUpdate), every behaviour updates, due invokes and coroutines
        /// run, then the frame's scene load and destroys.
        /// </summary>
        public static void Step()
        {
            Frame++;
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            for (int step = Frame * PhysicsRate / FrameRate - (Frame - 1) * PhysicsRate / FrameRate; step > 0; step--)
            {
                foreach (var behaviour in Behaviours().Where(b => b.started))
                {
                    behaviour.Call("FixedUpdate");
                }
                foreach (var body in Live().Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
                {
                    body.Simulate(1f / PhysicsRate);
                }
            }
            foreach (var behaviour in Behaviours().Where(b => b.started))
            {
                behaviour.Call("Update");
            }
            foreach (var invoke in Invokes.Where(i => i.due <= Frame).ToList())
            {
                if (Invokes.Contains(invoke))
                {
                    invoke.due += invoke.rate;
                    invoke.owner.Call(invoke.method);
                }
            }
            foreach (var routine in Routines.Where(r => r.due <= Frame).ToList())
            {
                Routines.Remove(routine);
                Resume(routine);
            }
            if (PendingScene != null)
            {
                doomed.UnionWith(Scene.Where(o => !o.kept));
                Sweep();
                SceneName = PendingScene;
                PendingScene = null;
                SceneBuilder?.Invoke(SceneName);
            }
            Sweep();
        }

        /// <summary>
        /// Runs frames for the given number of seconds.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int i = Frames(seconds); i > 0; i--)
            {
                Step();
            }
        }

        public static void Press(KeyCode key)
        {
            Held.Add(key);
            Pressed[key] = Frame + 1;
        }

        public static void Release(KeyCode key)
        {
            Held.Remove(key);
        }

        /// <summary>
        /// An object kept out of the scene, for Instantiate to copy into it.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            Scene.Remove(prefab);
            return prefab;
        }

        /// <summary>
        /// Empties the scene, kept objects too, and sets the clock, frame rate, keys and random
        /// numbers back.
        /// </summary>
        public static void Reset()
        {
            Scene.Clear();
            Routines.Clear();
            Invokes.Clear();
            Held.Clear();
            Pressed.Clear();
            doomed.Clear();
            Frame = 0;
            FrameRate = 60;
            SceneName = "";
            PendingScene = null;
            SceneBuilder = null;
            UnityEngine.Random.source = new System.Random(0);
        }

        internal static IEnumerable<GameObject> Live() => Scene.Where(o => o.active);

        internal static int Frames(float seconds) => (int)Math.Round(seconds * (double)FrameRate);

        internal static void Destroy(GameObject obj) => doomed.Add(obj);

        /// <summary>
        /// Runs a coroutine to its next yield and sets when it resumes.
        /// </summary>
        internal static void Resume(Routine routine)
        {
            if (routine.steps.MoveNext())
            {
                routine.due = Frame + (routine.steps.Current is WaitForSeconds wait ? Frames(wait.seconds) : 1);
                Routines.Add(routine);
            }
        }

        static List<MonoBehaviour> Behaviours() => Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Sweep()
        {
            Scene.RemoveAll(doomed.Contains);
            Routines.RemoveAll(r => doomed.Contains(r.owner.gameObject));
            Invokes.RemoveAll(i => doomed.Contains(i.owner.gameObject));
            doomed.Clear();
        }
    }
}
