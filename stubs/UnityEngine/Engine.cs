// Stand-in for the Unity engine: only the members that the game scripts call, each doing its
// real work in plain .NET, so that the scripts build and run without Unity. Player.cs beside
// it is the text-mode player that takes the engine's part (scenes, frames, input, screen).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {

public class Object {
  public string name;

  /// <summary>
  /// Removes the component at once and stops its coroutines, whereas Unity delays destruction until
  /// after the current Update loop. Here, destroying anything that is not a component does nothing,
  /// whereas Unity would destroy a GameObject together with its components.
  /// </summary>
  public static void Destroy(Object obj) {
    if (obj is Component c) {
      c.destroyed = true;
      c.gameObject?.components.Remove(c);
      Player.StopRoutines(c);
    }
  }
}

public class Component : Object {
  public GameObject gameObject;
  internal bool destroyed;
  public T GetComponent<T>() where T : Component => gameObject?.GetComponent<T>();
  public T[] GetComponents<T>() where T : Component => gameObject.components.OfType<T>().ToArray();
}

public class Behaviour : Component { }

public class MonoBehaviour : Behaviour {
  public Coroutine StartCoroutine(IEnumerator routine) => Player.StartRoutine(this, routine);
  public void StopAllCoroutines() => Player.StopRoutines(this);
}

public class Coroutine {
  internal MonoBehaviour owner;
  internal IEnumerator routine;
  internal int frame;
  internal float resumeAt;
  internal WWW www;
}

public class GameObject : Object {
  internal readonly List<Component> components = new List<Component>();
  public GameObject(string name) { this.name = name; }
  public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
  public Component AddComponent(string className) =>
    Add((Component)Activator.CreateInstance(typeof(GameObject).Assembly.GetType("UnityEngine." + className, true)));
  public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
  internal Component Add(Component c) {
    c.gameObject = this;
    c.name = name;
    components.Add(c);
    return c;
  }
}

public class YieldInstruction { }

public class WaitForSeconds : YieldInstruction {
  internal readonly float seconds;
  public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public static class Time {
  public static float deltaTime { get; internal set; }
  internal static float time;
}

public static class Screen {
  /// <summary>
  /// Fixed at the layout base of 1024 by 768, whereas Unity reports the real screen. So
  /// pubvar.AdjScale always finds s = 768/768 = 1 and deltaW = (1024/1 - 1024)/2 = 0.
  /// </summary>
  public static int width => 1024;
  public static int height => 768;
}

public struct Vector2 {
  public float x, y;
  public Vector2(float x, float y) { this.x = x; this.y = y; }
}

public struct Rect {
  public float x, y, width, height;
  public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public struct Color {
  public float r, g, b, a;
  public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
  public static Color black => new Color(0f, 0f, 0f);
  public static Color gray => new Color(0.5f, 0.5f, 0.5f);
  public static Color red => new Color(1f, 0f, 0f);
}

public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

public class Texture : Object { }

public class Texture2D : Texture {
  /// <summary>
  /// Ignores its size and holds no pixels, unlike Unity's, which allocates a texture of that size.
  /// </summary>
  public Texture2D(int width, int height) { }
}

public class TextAsset : Object {
  public string text;
}

public class AudioClip : Object {
  public float length;
}

public class AudioSource : Behaviour {
  public AudioClip clip;
  /// <summary>
  /// Logs the clip's name instead of playing any sound.
  /// </summary>
  public void Play() {
    if (clip != null)
      Player.Log("sound: " + clip.name);
  }
}

public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXDashboardPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, WindowsWebPlayer }

public static class Application {
  public static RuntimePlatform platform =>
    OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
  public static void LoadLevel(string name) => Player.current.pendingScene = name;
  public static void Quit() => Player.current.quitRequested = true;
  public static void CancelQuit() => Player.current.quitCancelled = true;
  /// <summary>
  /// Logs the address rather than opening it in a browser as Unity does.
  /// </summary>
  public static void OpenURL(string url) => Player.Log("open: " + url);
}

/// <summary>Kept in one file, a line a key: the key, a tab, the value.</summary>
public static class PlayerPrefs {
  public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

  static Dictionary<string, string> Read() {
    var prefs = new Dictionary<string, string>();
    if (File.Exists(path))
      foreach (string line in File.ReadAllLines(path)) {
        int tab = line.IndexOf('\t');
        if (tab > 0)
          prefs[line.Substring(0, tab)] = line.Substring(tab + 1);
      }
    return prefs;
  }

  static void Write(Action<Dictionary<string, string>> change) {
    var prefs = Read();
    change(prefs);
    File.WriteAllLines(path, prefs.Select(p => p.Key + "\t" + p.Value));
  }

  public static int GetInt(string key) => Read().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;
  public static string GetString(string key) => Read().TryGetValue(key, out string v) ? v : string.Empty;
  public static void SetInt(string key, int value) => Write(p => p[key] = value.ToString());
  public static void SetString(string key, string value) => Write(p => p[key] = value);
  public static void DeleteKey(string key) => Write(p => p.Remove(key));
}

/// <summary>Loads from the Resources folder beside the program: .wav as AudioClip, else TextAsset.</summary>
public static class Resources {
  public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

  public static Object Load(string path) {
    string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? string.Empty);
    string file = Path.GetFileName(path);
    string found = file != string.Empty && Directory.Exists(dir) ? Directory.GetFiles(dir, file + ".*").FirstOrDefault() : null;
    if (found == null)
      return null;
    if (found.EndsWith(".wav"))
      return new AudioClip { name = file, length = WavLength(File.ReadAllBytes(found)) };
    return new TextAsset { name = file, text = File.ReadAllText(found) };
  }

  // Seconds of sound: the data chunk's size over the byte rate in the fmt chunk.
  static float WavLength(byte[] b) {
    int byteRate = 0;
    for (int p = 12; p + 8 <= b.Length; p += 8 + BitConverter.ToInt32(b, p + 4)) {
      string id = Encoding.ASCII.GetString(b, p, 4);
      if (id == "fmt ")
        byteRate = BitConverter.ToInt32(b, p + 16);
      if (id == "data")
        return byteRate > 0 ? (float)BitConverter.ToInt32(b, p + 4) / byteRate : 0f;
    }
    return 0f;
  }
}

/// <summary>Seeded anew by each player, so that runs repeat.</summary>
public static class Random {
  /// <summary>
  /// Starts from seed 0, whereas Unity seeds its generator differently on each run.
  /// </summary>
  static System.Random rng = new System.Random(0);
  public static void InitState(int seed) => rng = new System.Random(seed);
  public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;
}

public class WWWForm {
  internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
  public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
  public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
}

/// <summary>An HTTP request that a coroutine can wait on; a POST when a form is given.</summary>
public class WWW {
  static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
  readonly Task<HttpResponseMessage> request;
  string body, failure;
  bool read;

  public WWW(string url) { request = client.GetAsync(url); }
  public WWW(string url, WWWForm form) { request = client.PostAsync(url, new FormUrlEncodedContent(form.fields)); }

  public bool isDone => request.IsCompleted;
  public string text { get { Finish(); return body; } }
  public string error { get { Finish(); return failure; } }

  internal void Finish() {
    if (read)
      return;
    read = true;
    try {
      HttpResponseMessage response = request.GetAwaiter().GetResult();
      body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
      if (!response.IsSuccessStatusCode)
        failure = (int)response.StatusCode + " " + response.ReasonPhrase;
    } catch (Exception e) {
      body = string.Empty;
      failure = e.GetBaseException().Message;
    }
  }
}

}
