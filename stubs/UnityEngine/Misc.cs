// Stand-in for the Unity engine's Debug, Mathf, Random and AudioSource: a plain replacement.
// There is no sound device: an AudioSource prints a line naming itself when it plays.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Mathf
    {
        // t is clamped to 0..1.
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The max is excluded.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public class AudioSource : Object
    {
        public void Play()
        {
            Debug.Log("sound: " + name);
        }

        // Nothing keeps playing here, so there is nothing to stop.
        public void Stop()
        {
        }
    }
}
