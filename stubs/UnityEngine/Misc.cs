// Stand-in for the rest of UnityEngine that the game calls: Time, Debug, Application, Input,
// PlayerPrefs (kept in a file between runs), Resources (the JSON files beside the program), WWW (a
// real GET), the yield instructions, Camera, AudioSource and AudioClip (no sound device: they keep
// their state only).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        internal static double current;

        public static float time
        {
            get { return (float)current; }
        }

        public static float deltaTime { get; internal set; } = Engine.FrameTime;
        public static float unscaledDeltaTime { get; internal set; } = Engine.FrameTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message == null ? "Null" : message.ToString());
        }

        public static void LogError(object message)
        {
            Engine.CountError();
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Engine.CountError();
            Console.WriteLine("Exception: " + exception);
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer, whatever the host, whereas Unity reports the platform it actually
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static int targetFrameRate { get; set; }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }

        // There is no browser here: the address is printed.
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }
    }

    public enum KeyCode
    {
        None,
        Space
    }

    // There is no keyboard in this host.
    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return false;
        }
    }

    // Values are kept in a file whose path comes from the UNITY_PLAYERPREFS environment variable,
    // by default PlayerPrefs.prefs in the working folder. Each value is stored with its type.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "PlayerPrefs.prefs"; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        internal static void Reload()
        {
            values = null;
        }

        static string Get(string key, char type)
        {
            string stored;
            return Values.TryGetValue(key, out stored) && stored[0] == type ? stored.Substring(2) : null;
        }

        static void Set(string key, char type, string value)
        {
            Values[key] = type + ":" + value;
            // The whole table is rewritten to the file on every set, whereas Unity keeps changes
            // in memory until PlayerPrefs.Save or quit.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string s = Get(key, 'i');
            return s == null ? defaultValue : int.Parse(s, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string s = Get(key, 'f');
            return s == null ? defaultValue : float.Parse(s, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, 's') ?? defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static void SetString(string key, string value)
        {
            Set(key, 's', value);
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    // Loads Resources/<path>.json from beside the program.
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = path } : null;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
    }

    // A real GET; a coroutine that yields it resumes when it is done.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        volatile bool finished;

        public WWW(string url)
        {
            Task.Run(async () =>
            {
                try
                {
                    // The response body is discarded, so only error and isDone are available,
                    // whereas Unity's WWW also gives the text and bytes.
                    await client.GetStringAsync(url);
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
                finished = true;
            });
        }

        public string error { get; private set; }

        public bool isDone
        {
            get { return finished; }
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float pitch = 1f;

        public bool isPlaying { get; private set; }

        // The last clip played once, kept as the only trace of it.
        public AudioClip lastOneShot { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop, even with no clip, whereas in Unity it turns false
            // when the clip ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            lastOneShot = oneShot;
        }
    }
}
