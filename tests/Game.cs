using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the start's scene table in the stand-in player, as a user would: controls are found by
/// what they show.
/// </summary>
class Game {
  public readonly Player player;
  public string output;

  public Game() {
    PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "vocab-tests-prefs.txt");
    File.Delete(PlayerPrefs.path);
    pubvar.myk = 0;
    player = new Player(Start.Scenes, "MainScene");
    output = player.Print();
  }

  public static string T(int index) => pubvar.StrTable[index];

  public string scene => player.scene;

  public string Do(string command) => output = player.Run(command);

  /// <summary>The number of the first control that shows exactly this, else that starts so.</summary>
  public int Control(string shown) {
    int prefix = 0;
    foreach (string line in player.screen) {
      Match m = Regex.Match(line, @"^\[(\d+)\] (.*)$", RegexOptions.Singleline);
      if (m.Success && m.Groups[2].Value == shown)
        return int.Parse(m.Groups[1].Value);
      if (m.Success && prefix == 0 && m.Groups[2].Value.StartsWith(shown))
        prefix = int.Parse(m.Groups[1].Value);
    }
    Assert.True(prefix > 0, shown + " is not on the screen:\n" + output);
    return prefix;
  }

  public string Click(string button) => Do("click " + Control("button: " + button));

  public string Type(string field, string text) => Do("type " + Control(field) + " " + text);

  /// <summary>Demo login, then the first lesson's spelling study.</summary>
  public void Lesson() {
    Click(T(8));
    Click(T(122));
  }

  /// <summary>From the spelling study, only the chosen tests, started.</summary>
  public void Tests(params int[] chosen) {
    Click(T(121));
    for (int t = 1; t <= 6; t++)
      if (Array.IndexOf(chosen, t) < 0)
        Do("click " + Control("toggle [x] " + pubvar.testTitles[t]));
    Click(T(32));
  }

  /// <summary>Answers the item shown, right or wrong, as test t takes answers.</summary>
  public void Answer(int t, bool right) {
    if (t == 1) {
      Type("field:", right ? pubvar.mydic.engword[pubvar.myoptions[0]] : "x");
      Do("key Return");
    } else {
      Do("key Alpha" + (right ? pubvar.myoptions[5] : pubvar.myoptions[5] % 4 + 1));
    }
  }

  /// <summary>Plays tests 1..last in turn to the final score, item i of test t answered right when right(t, i).</summary>
  public void Play(int last, Func<int, int, bool> right) {
    for (int t = 1; t <= last; t++) {
      for (int i = 1; !pubvar.xEnd; i++)
        Answer(t, right(t, i));
      Click(t < last ? T(4) : T(5));
    }
  }
}
