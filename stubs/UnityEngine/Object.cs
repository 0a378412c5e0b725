// Stand-in for the Unity engine's objects, behaviours and coroutines: a plain replacement written
// from the game's calls, not the engine. The frame loop that drives them is in Engine.cs.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed or missing object is false, as in `if (instance)`.
        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.destroyed;
        }
    }

    public class GameObject : Object
    {
        public bool activeSelf { get; private set; } = true;
        internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.behaviours.Add(component);
            if (activeSelf)
                Engine.Enable(component);
            return component;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            foreach (MonoBehaviour component in components.ToArray())
            {
                if (value)
                    Engine.Enable(component);
                else
                    Engine.Disable(component);
            }
        }
    }

    public class MonoBehaviour : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awake, started;

        // Runs the routine to its first yield at once; the frame loop resumes it.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        // Calls the method of that name after some seconds.
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Call { owner = this, method = methodName, time = Time.time + time });
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
        internal float resumeTime;
        internal int frame;
        internal bool done, failed;

        internal void Step()
        {
            try
            {
                if (!routine.MoveNext())
                {
                    done = true;
                    return;
                }
                waitFor = routine.Current;
                frame = Engine.frameCount;
                if (waitFor is WaitForSeconds wait)
                    resumeTime = Time.time + wait.seconds;
            }
            catch (System.Exception e)
            {
                Engine.LogException(e);
                done = failed = true;
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }
}
