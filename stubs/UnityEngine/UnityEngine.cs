// Stand-in for the Unity engine: the members this project calls, and Player, its player's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed, kept;

        public static void DontDestroyOnLoad(Object target) { target.kept = true; }

        /// <summary>
        /// Destroy only sets a flag here: the object gets no more messages but stays listed until
        /// the next scene load, unlike Unity, which removes it at frame end.
        /// </summary>
        public static void Destroy(Object target) { target.destroyed = true; }
    }

    public class GameObject : Object {
        internal List<Component> components = new();
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.objects.Add(this);
        }

        public void SetActive(bool value) { activeSelf = value; }

        /// <summary>
        /// In this stub Awake waits for the next Player.Frame, unlike Unity, which calls it during
        /// AddComponent on an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
    }

    public class MonoBehaviour : Component {
        internal int state;
        List<(IEnumerator routine, double until, int frame)> routines = new();

        public void StartCoroutine(IEnumerator routine) {
            if (routine.MoveNext())
                routines.Add((routine, Player.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0), Player.frame));
        }

        public void Invoke(string method, float time) { StartCoroutine(Later(method, time)); }

        IEnumerator Later(string method, float time) {
            yield return new WaitForSeconds(time);
            Player.Call(this, method);
        }

        // Resumes what is due; waits end a hair early, against float drift.
        internal void Tick() {
            if (!gameObject.destroyed)
                foreach (var r in routines.ToList())
                    if (r.frame < Player.frame && Player.now + 1e-4 >= r.until && routines.Remove(r))
                        StartCoroutine(r.routine);
        }
    }

    // The player: the scene builders that the start registers, and the frame loop.
    public static class Player {
        public static List<GameObject> objects = new();
        public static Dictionary<string, Action> scenes = new();
        internal static string next;
        internal static double now;
        internal static int frame;

        public static void Frame(float seconds) {
            if (next != null) {
                objects.RemoveAll(o => o.destroyed || !o.kept);
                scenes[next]();
                next = null;
            }
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            List<MonoBehaviour> all = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in all.Where(b => b.state == 0)) {
                b.state = 1;
                Call(b, "Awake");
            }
            foreach (MonoBehaviour b in all.Where(b => b.state == 1)) {
                b.state = 2;
                if (Call(b, "Start") is IEnumerator routine)
                    b.StartCoroutine(routine);
            }
            // Update reaches behaviours on inactive objects too, unlike Unity, which skips them.
            all.ForEach(b => Call(b, "Update"));
            all.ForEach(b => b.Tick());
        }

        // Calls a message by name, as the engine does; a destroyed object gets no more calls.
        public static object Call(MonoBehaviour target, string method, params object[] args) {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return target.gameObject.destroyed || m == null ? null : m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class Transform : Component {
        public Vector3 position, eulerAngles;
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public class TextAsset : Object { public string text; }

    public class AudioClip : Object { }

    public class AudioSource : Component {
        public AudioClip clip;
        public bool loop, mute;
        public float volume;

        /// <summary>
        /// Play does nothing in this stub; in Unity it starts the clip.
        /// </summary>
        public void Play() { }
    }

    public class Collider : Component { }

    public class WWW { }

    public class WaitForSeconds {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public static class Time {
        public static float timeScale = 1, deltaTime;
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class PlayerPrefs {
        /// <summary>
        /// Values live only in memory here, so unlike Unity's PlayerPrefs they are gone when the
        /// process ends.
        /// </summary>
        static Dictionary<string, float> values = new();

        public static float GetFloat(string key, float defaultValue) { return values.GetValueOrDefault(key, defaultValue); }

        public static void SetFloat(string key, float value) { values[key] = value; }

        public static void DeleteAll() { values.Clear(); }
    }
}

namespace UnityEngine.UI {
    public class Text { public string text; }

    public class Image { public float fillAmount; }

    public class Toggle { public bool isOn; }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        public static void LoadScene(string sceneName) { Player.next = sceneName; }
    }
}
