/*
 * Maps each scene name to the script types that the text-mode player builds for it, then starts
 * the player on MainScene. The player reads its commands from standard input and writes each
 * resulting screen to standard output.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start: the scene table, scene name to its scripts, handed to the stand-in player, which
/// reads commands from standard input.
/// </summary>
public static class Start {
  /// <summary>
  /// The six test scenes and LearnListen each get an HHFtimer beside their own script. anaT3
  /// through anaT6 all reuse anaT3Code.
  /// </summary>
  public static readonly Dictionary<string, Type[]> Scenes = new Dictionary<string, Type[]> {
    { "MainScene", new[] { typeof(mainscenecode1) } },
    { "CopyrightScene", new[] { typeof(CopyrightScene) } },
    { "LearnMain", new[] { typeof(LearnMain) } },
    { "LearnSpell", new[] { typeof(LearnSpell) } },
    { "LearnListen", new[] { typeof(LearnListen), typeof(HHFtimer) } },
    { "selecttestScene", new[] { typeof(selecttest) } },
    { "t1Scene", new[] { typeof(t1SceneCode), typeof(HHFtimer) } },
    { "t2Scene", new[] { typeof(t2SceneCode), typeof(HHFtimer) } },
    { "t3Scene", new[] { typeof(t3SceneCode), typeof(HHFtimer) } },
    { "t4Scene", new[] { typeof(t4SceneCode), typeof(HHFtimer) } },
    { "t5Scene", new[] { typeof(t5SceneCode), typeof(HHFtimer) } },
    { "t6Scene", new[] { typeof(t6SceneCode), typeof(HHFtimer) } },
    { "FinalScore", new[] { typeof(FinalScoreCode) } },
    { "anasel", new[] { typeof(AnaSelCode) } },
    { "anaT1", new[] { typeof(anaT1Code) } },
    { "anaT2", new[] { typeof(anaT2Code) } },
    { "anaT3", new[] { typeof(anaT3Code) } },
    { "anaT4", new[] { typeof(anaT3Code) } },
    { "anaT5", new[] { typeof(anaT3Code) } },
    { "anaT6", new[] { typeof(anaT3Code) } },
  };

  public static void Main() {
    // UTF-8 output lets the game's Chinese strings print as written.
    Console.OutputEncoding = System.Text.Encoding.UTF8;
    Player.Play(Scenes, "MainScene", Console.In, Console.Out);
  }
}
