// A plain stand-in for the Unity engine, not Unity itself: only the members the scripts in src/
// call, doing their work in a console process, and a pretend Android device for the JNI calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class GameObject
    {
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) => activeSelf = value;
    }

    public class Component
    {
        public GameObject gameObject { get; } = new GameObject();
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class MonoBehaviour : Component
    {
        static readonly List<IEnumerator> running = new List<IEnumerator>();

        // As Unity does: the coroutine runs at once up to its first yield, then one step a frame.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) running.Add(routine);
        }

        // Calls the script's own method of that name, private or not, as Unity calls Awake and Start.
        public void SendMessage(string methodName) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null);

        // The host's frame: sets Time.deltaTime and steps every running coroutine once; tells
        // whether any is still running.
        public static bool RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (IEnumerator routine in running.ToArray())
                if (!routine.MoveNext()) running.Remove(routine);
            return running.Count > 0;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Ints kept in memory, read from a file in the working directory on first use and written back
    // by Save, so they carry from one start of the game to the next.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> ints;

        static Dictionary<string, int> Ints => ints ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => Ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => Ints[key] = value;

        public static void Save() => File.WriteAllLines(FileName, Ints.Select(pair => pair.Key + "=" + pair.Value));
    }

    public class AudioClip
    {
        public string name;
    }

    public class AudioSource
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("PlayOneShot " + clip.name);
    }

    // The pretend Android device: a Java object stands for a value of the device, and the calls
    // that look for an installed app answer from the setting ANDROID_PACKAGES (names separated
    // by commas; none when it is unset).
    public class AndroidJavaObject : IDisposable
    {
        readonly object value;

        internal AndroidJavaObject(object value) => this.value = value;

        public T Call<T>(string methodName, params object[] args)
        {
            object result = methodName switch
            {
                "getPackageManager" => new AndroidJavaObject("android.content.pm.PackageManager"),
                "getInstalledPackages" => new AndroidJavaObject((Environment.GetEnvironmentVariable("ANDROID_PACKAGES") ?? "")
                    .Split(',', StringSplitOptions.RemoveEmptyEntries)),
                "size" => ((string[])value).Length,
                "get" => new AndroidJavaObject(((string[])value)[(int)args[0]]),
                _ => throw new MissingMethodException(methodName),
            };
            return (T)result;
        }

        public void Dispose() { }

        // The one field asked for, a package's packageName.
        public T Get<T>(string fieldName) => (T)value;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        // The one static field asked for, UnityPlayer.currentActivity.
        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject("android.app.Activity");
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveListener(UnityAction call) => listeners.Remove(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Button
    {
        public UnityEvent onClick = new UnityEvent();
    }
}
