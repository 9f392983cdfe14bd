// Stand-in for the Unity engine, which no registry serves: only the members that the game's
// scripts call, and the engine's own loop (Awake, Start, coroutines, OnGUI) that a host runs
// frame by frame. What the engine draws, logs or loads it writes to the console.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) { Engine.destroyed.Add(obj); }

        // This stand-in unloads nothing on LoadScene, so every object is kept.
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        public GameObject(string name) { this.name = name; Engine.objects.Add(this); }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) { activeSelf = value; }

        public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name); }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            if (component is MonoBehaviour script) Engine.added.Add(script);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        // Calls the method of that name on this component, as a click or the engine does.
        public void SendMessage(string methodName) { Engine.Call(this, methodName); }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) { Engine.Step(this, routine); }
    }

    public record WaitForSeconds(float seconds);

    public record struct Rect(float x, float y, float width, float height);

    public static class Screen
    {
        public static int height = 600;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        // The engine keeps the saved strings on disk: PlayerPrefs.txt in the current folder,
        // one key=value a line.
        public static string GetString(string key)
        {
            if (!File.Exists("PlayerPrefs.txt")) return "";
            string line = File.ReadLines("PlayerPrefs.txt").FirstOrDefault(l => l.StartsWith(key + "="));
            return line == null ? "" : line.Substring(key.Length + 1);
        }
    }

    public class Texture2D : Object
    {
        int width, height;

        // Reads the size of a PNG picture; anything else is 0x0.
        internal Texture2D(byte[] png)
        {
            if (png == null || png.Length < 24) return;
            width = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16));
            height = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20));
        }

        public override string ToString() { return "Texture2D " + width + "x" + height; }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect, Texture2D image) { Engine.drawn.Add("Area " + screenRect + " " + image); }
        public static void Label(Texture2D image) { Engine.drawn.Add("Label " + image); }
        public static void EndArea() { Engine.drawn.Add("EndArea"); }
        public static void Box(string text) { Engine.drawn.Add("Box " + text); }
    }

    /// <summary>
    /// The engine's loop. Each frame lasts a sixtieth of a second of game time: new scripts get
    /// Awake then Start, waiting coroutines go on, every script draws its OnGUI, and the drawn
    /// screen is written out when it changes. An exception in a script is logged and the frame
    /// goes on.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new();
        internal static readonly List<MonoBehaviour> added = new();
        internal static readonly List<Object> destroyed = new();
        internal static readonly List<string> drawn = new();
        static readonly List<MonoBehaviour> scripts = new();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, Func<bool> ready)> waiting = new();
        static string screen = "";
        static float time;

        public static bool Idle => added.Count == 0 && waiting.Count == 0;

        public static void Frame()
        {
            List<MonoBehaviour> starting = added.ToList();
            added.Clear();
            scripts.AddRange(starting);
            starting.ForEach(s => Call(s, "Awake"));
            starting.ForEach(s => Call(s, "Start"));
            var ready = waiting.Where(w => w.ready()).ToList();
            waiting.RemoveAll(ready.Contains);
            ready.ForEach(w => Step(w.owner, w.routine));
            scripts.ToList().ForEach(s => Call(s, "OnGUI"));
            string drawing = string.Join(" | ", drawn);
            drawn.Clear();
            if (drawing != screen) Console.WriteLine("GUI: " + (screen = drawing));
            scripts.RemoveAll(s => destroyed.Contains(s) || destroyed.Contains(s.gameObject));
            objects.RemoveAll(destroyed.Contains);
            waiting.RemoveAll(w => !scripts.Contains(w.owner));
            destroyed.Clear();
            time += 1f / 60;
            Thread.Sleep(1);
        }

        // Runs a coroutine up to its next yield: 0 waits a frame, a WWW its reply, WaitForSeconds
        // that much game time.
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext()) return;
            }
            catch (Exception e)
            {
                Log(e);
                return;
            }
            float until = time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            Func<bool> ready = routine.Current is WWW www ? () => www.isDone : () => time > until;
            waiting.Add((owner, routine, ready));
        }

        internal static void Call(Component target, string method)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(target, new object[m.GetParameters().Length]);
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException);
            }
        }

        static void Log(Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message); }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Console.WriteLine("LoadScene: " + sceneName); }
    }
}
