// The text-mode player of the Unity stand-in: it loads a scene's scripts, runs them frame by
// frame in Unity's order on simulated time, and after each command prints the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine {

public class Player {
  public class Input {
    public string verb, value;
    public int control;
    public KeyCode key;
  }

  /// <summary>Seconds of simulated time a frame.</summary>
  public const float step = 0.1f;

  internal static Player current;
  internal string pendingScene;
  internal bool quitRequested, quitCancelled;

  readonly IDictionary<string, Type[]> scenes;
  readonly List<Coroutine> routines = new List<Coroutine>();
  readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
  readonly List<string> logs = new List<string>();
  List<string> lines = new List<string>();
  GameObject root;
  Input input;
  int frame, controls;

  public string scene { get; private set; }
  public bool running { get; private set; } = true;
  /// <summary>The labels and controls of the last frame drawn.</summary>
  public IReadOnlyList<string> screen => lines;
  public MonoBehaviour[] scripts => Scripts().ToArray();

  public Player(IDictionary<string, Type[]> scenes, string first) {
    this.scenes = scenes;
    current = this;
    Random.InitState(0);
    Time.time = 0f;
    pendingScene = first;
    Load();
    Frame(null);
  }

  /// <summary>Reads a command a line until the input or the program ends.</summary>
  public static void Play(IDictionary<string, Type[]> scenes, string first, TextReader commands, TextWriter output) {
    var player = new Player(scenes, first);
    output.Write(player.Print());
    string line;
    while (player.running && (line = commands.ReadLine()) != null)
      if (line.Trim() != string.Empty)
        output.Write(player.Run(line));
  }

  /// <summary>click N, type N text, set N value, key NAME, wait SECONDS, pause, quit.</summary>
  public string Run(string command) {
    string[] word = command.Trim().Split(' ', 3);
    Input given = null;
    try {
      switch (word[0]) {
        case "click":
        case "type":
        case "set":
          given = new Input { verb = word[0], control = int.Parse(word[1]), value = word.Length > 2 ? word[2] : string.Empty };
          break;
        case "key":
          given = new Input { verb = "key", key = Enum.Parse<KeyCode>(word[1]) };
          break;
        case "wait":
          for (int n = (int)Math.Round(double.Parse(word[1], CultureInfo.InvariantCulture) / step); n > 0 && running; n--)
            Frame(null);
          return Print();
        case "pause":
          foreach (MonoBehaviour b in Scripts())
            Call(b, "OnApplicationPause", true);
          break;
        case "quit":
          Application.Quit();
          break;
        default:
          throw new FormatException();
      }
    } catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
      Log("unknown command: " + command);
      return Print();
    }
    Frame(given);
    if (running)
      Frame(null);
    return Print();
  }

  public string Print() {
    var text = new StringBuilder("== " + scene + " ==\n");
    foreach (string line in lines.Concat(logs))
      text.Append(line).Append('\n');
    logs.Clear();
    return text.ToString();
  }

  void Frame(Input given) {
    foreach (MonoBehaviour b in Scripts())
      if (started.Add(b))
        Call(b, "Start");
    frame++;
    Time.deltaTime = step;
    Time.time = frame * step;
    foreach (MonoBehaviour b in Scripts())
      Call(b, "Update");
    foreach (Coroutine c in routines.ToList())
      if (routines.Contains(c) && c.frame < frame && c.resumeAt <= Time.time) {
        // Unity resumes a coroutine that waits on a WWW only once the download has finished. Here,
        // the next frame blocks until the request completes or fails.
        c.www?.Finish();
        Advance(c);
      }
    if (given != null)
      Gui(given);
    Gui(null);
    if (quitRequested) {
      quitRequested = quitCancelled = false;
      foreach (MonoBehaviour b in Scripts())
        Call(b, "OnApplicationQuit");
      running = quitCancelled;
      Log(running ? "quit cancelled" : "quit");
    }
    if (pendingScene != null && running)
      Load();
  }

  void Gui(Input given) {
    input = given;
    lines = new List<string>();
    controls = 0;
    bool key = given?.verb == "key" || given?.verb == "type";
    // Unity sends a Layout event before each event and each repaint, so OnGUI runs several times a
    // frame. Here, OnGUI gets no Layout pass: it gets one MouseUp or KeyDown pass for a command,
    // then one Repaint pass. A typed text also counts as a key event.
    Event.current = new Event { type = given == null ? EventType.Repaint : key ? EventType.KeyDown : EventType.MouseUp, keyCode = given?.key ?? KeyCode.None };
    foreach (MonoBehaviour b in Scripts())
      Call(b, "OnGUI");
    input = null;
  }

  void Load() {
    string name = pendingScene;
    pendingScene = null;
    if (!scenes.TryGetValue(name, out Type[] types)) {
      Log("no scene: " + name);
      return;
    }
    if (root != null)
      foreach (Component c in root.components.ToList())
        Object.Destroy(c);
    scene = name;
    root = new GameObject(name);
    started.Clear();
    var made = types.Select(t => (MonoBehaviour)root.Add((Component)Activator.CreateInstance(t))).ToList();
    made.ForEach(Fill);
    foreach (MonoBehaviour b in made)
      Call(b, "Awake");
  }

  // As a scene's asset references would: blank textures and skins named after their fields,
  // and empty text for strings.
  static void Fill(MonoBehaviour b) {
    // Unity leaves an unassigned texture or skin field null. Here, each such field gets a blank
    // object instead, so script code that draws them never meets null.
    foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
      if (f.GetValue(b) == null) {
        if (typeof(Texture).IsAssignableFrom(f.FieldType))
          f.SetValue(b, new Texture2D(1, 1) { name = f.Name });
        else if (f.FieldType == typeof(GUISkin))
          f.SetValue(b, new GUISkin { name = f.Name });
        else if (f.FieldType == typeof(string))
          f.SetValue(b, string.Empty);
      }
  }

  List<MonoBehaviour> Scripts() => root.components.OfType<MonoBehaviour>().ToList();

  void Call(MonoBehaviour b, string method, params object[] args) {
    if (b.destroyed)
      return;
    MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
    try {
      m?.Invoke(b, m.GetParameters().Length == 0 ? null : args);
    } catch (TargetInvocationException e) {
      Error(e.InnerException);
    }
  }

  void Error(Exception e) => Log("error: " + e.GetType().Name + ": " + e.Message);

  void Advance(Coroutine c) {
    c.frame = frame;
    c.www = null;
    c.resumeAt = 0f;
    bool more;
    try {
      more = c.routine.MoveNext();
    } catch (Exception e) {
      Error(e);
      more = false;
    }
    if (!more) {
      routines.Remove(c);
      return;
    }
    if (c.routine.Current is WaitForSeconds wait)
      c.resumeAt = Time.time + wait.seconds - step / 2;
    c.www = c.routine.Current as WWW;
  }

  internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine) {
    var c = new Coroutine { owner = owner, routine = routine };
    current.routines.Add(c);
    current.Advance(c);
    return c;
  }

  internal static void StopRoutines(Component owner) => current?.routines.RemoveAll(c => c.owner == owner);

  internal static void Log(string text) => current?.logs.Add(text);

  internal static void Draw(string text) => current?.lines.Add(text);

  internal static Input Control(string shown) {
    Player p = current;
    if (p == null)
      return null;
    int n = ++p.controls;
    p.lines.Add("[" + n + "] " + shown);
    return p.input != null && p.input.control == n ? p.input : null;
  }
}

}
