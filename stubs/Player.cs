// Stand-in for the part of the Unity player that runs scripts: MonoBehaviour with its
// coroutines, the frame loop that calls Awake, Start and Update, taps, quitting, and PlayerPrefs
// kept in a file of the working directory. Not Unity's code; written from GameController's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            if (coroutine.Step())
            {
                Player.coroutines.Add(coroutine);
            }
            return coroutine;
        }
    }

    public class Coroutine
    {
        private IEnumerator routine;

        internal float resumeAt;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        // Runs the routine up to its next yield; false once it has ended.
        internal bool Step()
        {
            if (!routine.MoveNext())
            {
                return false;
            }
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeAt = Time.time + (wait == null ? Time.deltaTime : wait.seconds);
            return true;
        }
    }

    // What the host does: set up the screen, run frames, tap, quit, and unload the scene.
    public static class Player
    {
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        internal static List<Coroutine> coroutines = new List<Coroutine>();

        private static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();

        private static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        public static bool coroutinesRunning
        {
            get { return coroutines.Count > 0; }
        }

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (awoken.Add(behaviour))
                {
                    Call(behaviour, "Awake");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (started.Add(behaviour))
                {
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                Call(behaviour, "Update");
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (Time.time >= coroutine.resumeAt && !coroutine.Step())
                {
                    coroutines.Remove(coroutine);
                }
            }
            Input.released = false;
        }

        // A finger lifted at a screen point, seen by the next frame alone.
        public static void Tap(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0f);
            Input.released = true;
        }

        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                Call(behaviour, "OnApplicationQuit");
            }
            PlayerPrefs.Save();
        }

        // Unloads the scene, so that a new one can be loaded in the same process.
        public static void Unload()
        {
            GameObject.scene.Clear();
            behaviours.Clear();
            coroutines.Clear();
            awoken.Clear();
            started.Clear();
            Input.released = false;
        }

        private static void Call(MonoBehaviour behaviour, string method)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (info != null)
            {
                try
                {
                    info.Invoke(behaviour, null);
                }
                catch (TargetInvocationException e)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
    }

    // Kept in memory, read from PlayerPrefs.txt in the working directory on first use and written
    // there by Save, which the player calls when the game quits.
    public static class PlayerPrefs
    {
        private const string fileName = "PlayerPrefs.txt";

        private static Dictionary<string, object> values;

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(fileName))
                    {
                        foreach (string line in File.ReadAllLines(fileName))
                        {
                            string[] parts = line.Split('\t');
                            values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2]) : parts[2];
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object value;
            return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                lines.Add(pair.Key + "\t" + (pair.Value is int ? "int" : "string") + "\t" + pair.Value);
            }
            File.WriteAllLines(fileName, lines);
        }
    }
}
