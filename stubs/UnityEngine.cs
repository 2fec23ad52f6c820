// A plain stand-in for the Unity engine, which is not rebuilt here: only what the game's scripts,
// example/ and the tests call. RunFrame does the engine's part of a frame: waiting coroutines go on, then LateUpdate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static void DontDestroyOnLoad(Object target)
        {
            // No scenes load here: every object stays.
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// This stub drops the name, while in Unity it becomes the object's name.
        /// </summary>
        public GameObject(string name)
        {
            // Nothing here reads an object's name.
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            component.gameObject = this;
            MonoBehaviour.components.Add(component);
            component.Call("Awake");
            return component;
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class MonoBehaviour : Object
    {
        private class Coroutine
        {
            public MonoBehaviour owner;
            public string methodName;
            public IEnumerator routine;
            public float wait;
        }

        internal static List<MonoBehaviour> components = new List<MonoBehaviour>();
        private static List<Coroutine> coroutines = new List<Coroutine>();

        public GameObject gameObject;

        /// <summary>
        /// Unity's StartCoroutine returns a Coroutine, but this stub returns nothing.
        /// </summary>
        public void StartCoroutine(string methodName, object value)
        {
            Coroutine coroutine = new Coroutine();
            coroutine.owner = this;
            coroutine.methodName = methodName;
            coroutine.routine = (IEnumerator)Call(methodName, value);
            coroutines.Add(coroutine);
            Step(coroutine);
        }

        public void StopCoroutine(string methodName)
        {
            coroutines.RemoveAll(c => c.owner == this && c.methodName == methodName);
        }

        // The host's part: runs one frame that lasts the given seconds.
        public static void RunFrame(float seconds)
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                coroutine.wait -= seconds;
                if (coroutine.wait <= 0f && coroutines.Contains(coroutine))
                {
                    Step(coroutine);
                }
            }
            foreach (MonoBehaviour component in components.ToArray())
            {
                component.Call("LateUpdate");
            }
        }

        private static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }
            WaitForSeconds waitForSeconds = coroutine.routine.Current as WaitForSeconds;
            coroutine.wait = waitForSeconds != null ? waitForSeconds.seconds : 0f;
        }

        internal object Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method != null ? method.Invoke(this, args) : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // This stub writes to standard output, where Unity writes to its own console and log.
            Console.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values stay in memory only, unlike Unity, which keeps PlayerPrefs on disk across runs.
        /// </summary>
        private static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static string GetString(string key, string defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }
}
