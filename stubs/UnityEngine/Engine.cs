// Stand-in for the Unity engine's player loop, with its Application and Time: a plain
// replacement that lets the game's scripts run. Engine is not Unity's API but the host's side of
// it: the host builds each level's objects in buildLevel and calls Frame once a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal struct Call
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
        }

        // Builds level n's objects; the host sets it.
        public static Action<int> buildLevel;
        // False once the game has quit.
        public static bool running { get; private set; }
        internal static int frameCount;

        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static int levelToLoad = -1;
        internal static bool quitting;
        static bool loading;

        // The current objects go (OnDisable) and level n comes, as the host builds it; its active
        // behaviours then get Awake and OnEnable.
        public static void LoadLevel(int level)
        {
            Unload();
            running = true;
            loading = true;
            buildLevel(level);
            loading = false;
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
                if (behaviour.gameObject.activeSelf)
                    Enable(behaviour);
        }

        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            MonoBehaviour[] current = behaviours.ToArray();
            foreach (MonoBehaviour behaviour in current)
            {
                if (Active(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in current)
                if (Active(behaviour) && behaviour.started)
                    Send(behaviour, "Update");
            foreach (Call call in invokes.Where(c => c.time <= Time.time).ToArray())
            {
                invokes.Remove(call);
                if (call.owner)
                    Send(call.owner, call.method);
            }
            RunCoroutines(false);
            GUI.texts.Clear();
            GUI.clickUsed = false;
            foreach (MonoBehaviour behaviour in current)
            {
                if (Active(behaviour) && behaviour.started)
                {
                    GUI.enabled = true;
                    GUI.groups.Clear();
                    Send(behaviour, "OnGUI");
                }
            }
            RunCoroutines(true);
            Input.wasHeld = Input.mouseButton;
            Input.escapeWasHeld = Input.escapeKey;
            if (levelToLoad >= 0)
            {
                int level = levelToLoad;
                levelToLoad = -1;
                LoadLevel(level);
            }
            if (quitting)
            {
                quitting = false;
                Unload();
                PlayerPrefs.Save();
                running = false;
            }
        }

        // The current objects go: the active behaviours get OnDisable.
        static void Unload()
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.gameObject.activeSelf)
                    Disable(behaviour);
                behaviour.destroyed = behaviour.gameObject.destroyed = true;
            }
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
        }

        static bool Active(MonoBehaviour behaviour)
        {
            return behaviour && behaviour.gameObject.activeSelf;
        }

        // A coroutine resumes when what it yielded is over: a frame (0 or null), some seconds, the
        // end of the frame, or another coroutine. One that waits on a failed coroutine ends too.
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.done)
                    continue;
                object wait = coroutine.waitFor;
                bool ready;
                if (wait is WaitForEndOfFrame)
                    ready = endOfFrame;
                else if (endOfFrame)
                    ready = false;
                else if (wait is WaitForSeconds)
                    ready = Time.time >= coroutine.resumeTime;
                else if (wait is Coroutine other)
                {
                    if (other.failed)
                        coroutine.done = coroutine.failed = true;
                    ready = other.done && !other.failed;
                }
                else
                    ready = coroutine.frame < frameCount;
                if (ready)
                    coroutine.Step();
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Enable(MonoBehaviour behaviour)
        {
            if (loading)
                return;
            if (!behaviour.awake)
            {
                behaviour.awake = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.gameObject.activeSelf)
                Send(behaviour, "OnEnable");
        }

        internal static void Disable(MonoBehaviour behaviour)
        {
            if (!behaviour.awake)
                return;
            foreach (Coroutine coroutine in coroutines)
                if (coroutine.owner == behaviour)
                    coroutine.done = true;
            Send(behaviour, "OnDisable");
        }

        // Messages are methods found by name, private ones too. An exception is printed and ends
        // that call only.
        static void Send(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (method == null)
                return;
            try
            {
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        internal static void LogException(Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }
    }

    public static class Application
    {
        // Level n comes at the end of the frame.
        public static void LoadLevel(int level)
        {
            Engine.levelToLoad = level;
        }

        // At the end of the frame every active behaviour gets OnDisable, PlayerPrefs are saved and
        // the loop ends.
        public static void Quit()
        {
            Engine.quitting = true;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }
}
