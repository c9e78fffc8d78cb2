/*
 * Uses the Game harness to pin edge cases: how the lesson number is read and limited, and how
 * multiple-choice options are built. It also covers skipped tests and the stop confirmation, the
 * time limit, stepping through wrong answers in a review, and the failed status post.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>The rules and error paths that those rest on, related cases together.</summary>
public class RuleTests {
  [Fact]
  public void Lesson_text_is_clamped_and_the_last_lessons_run_short_or_empty() {
    var g = new Game();
    g.Click(T(8));
    // Text that is not a number falls back to a lesson whose first word is 1.
    g.Type("field:", "abc");
    g.Click(T(122));
    Assert.Equal(1, pubvar.mypick.pwid[1]);
    g.Click(T(0));
    // With size 11, the out-of-range 99 yields a lesson that starts at word 100 and holds one
    // word.
    g.Do("set 2 11");
    g.Type("field:", "99");
    g.Click(T(122));
    Assert.Equal(1, pubvar.numWdLearn);
    Assert.Equal(100, pubvar.mypick.pwid[1]);
    g.Click(T(0));
    var main = g.player.scripts.OfType<LearnMain>().Single();
    // Reflection sets the private lesson number to 11, and T(122) then stays in LearnMain with a
    // T(124) button.
    typeof(LearnMain).GetField("numOfCourse", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, 11);
    g.Click(T(122));
    Assert.Equal("LearnMain", g.scene);
    Assert.Contains("button: " + T(124), g.output);
  }

  [Fact]
  public void Choices_are_four_distinct_words_with_the_target_once() {
    pubvar.numWdLearn = 10;
    pubvar.xitem = 0;
    // From xitem 0, call i builds the options for item i, so pwid[i] is set just before it. The
    // eleventh call returns false.
    var shared = new pubvar();
    for (int i = 1; i <= 10; i++) {
      pubvar.mypick.pwid[i] = i;
      Assert.True(shared.GenItems());
      int[] choices = pubvar.myoptions.Skip(1).Take(4).ToArray();
      Assert.Equal(4, choices.Distinct().Count());
      Assert.Single(choices, i);
      // myoptions[1..4] hold the choices, and myoptions[5] holds the 1-based place of the target
      // among them.
      Assert.Equal(i, choices[pubvar.myoptions[5] - 1]);
    }
    Assert.False(shared.GenItems());
  }

  [Fact]
  public void Tests_switched_off_are_skipped_and_stopping_asks_first() {
    var g = new Game();
    g.Lesson();
    g.Tests(2, 5);
    while (!pubvar.xEnd)
      g.Answer(2, false);
    Assert.Equal(10, pubvar.oxs[1, 2]);
    g.Click(T(4));
    Assert.Equal("t5Scene", g.scene);
    g.Answer(5, true);
    g.Click(T(3));
    Assert.Contains(T(155), g.output);
    g.Click(T(2));
    Assert.Equal("t5Scene", g.scene);
    g.Do("wait 2");
    g.Click(T(3));
    g.Click(T(1));
    Assert.Equal("FinalScore", g.scene);
    Assert.Contains(T(58) + 2 + T(59) + "<color=blue>  0</color>", g.output);
    Assert.Contains(T(58) + 5 + T(61) + new HHFtimer().timeStr(3), g.output);
    Assert.Contains(T(58) + 6 + T(62), g.output);
  }

  [Fact]
  public void Time_running_out_ends_the_test_unscored() {
    var g = new Game();
    g.Lesson();
    g.Tests(3);
    g.Answer(3, true);
    g.Do("wait 181");
    Assert.True(pubvar.xEnd);
    // The ended test stores 180 as its time, and a later answer does not raise the right count.
    Assert.Equal(180, pubvar.oxs[2, 3]);
    Assert.Contains("button: " + T(5), g.output);
    g.Answer(3, true);
    Assert.Equal(1, pubvar.oxs[0, 3]);
    g.Click(T(5));
    Assert.Contains(T(58) + 3 + T(61), g.output);
    Assert.Contains(T(63) + "<color=blue>0</color>", g.output);
  }

  [Fact]
  public void Review_starts_on_item_1_when_all_are_right_and_steps_over_right_answers_while_filtered() {
    var g = new Game();
    g.Lesson();
    g.Tests(1, 2);
    g.Play(2, (t, i) => t == 1 || i != 2 && i != 5);
    g.Click(T(66));
    g.Click(pubvar.testTitles[1]);
    Assert.Equal(1, pubvar.xitem);
    Assert.Contains("toggle [ ] " + T(46), g.output);
    Assert.Contains("\n" + pubvar.mydic.chnword[pubvar.mypick.pwid[1]] + "\n", g.output);
    g.Click(T(0));
    g.Click(pubvar.testTitles[2]);
    g.Click(T(54));
    Assert.Equal(5, pubvar.xitem);
    // With the filter on, T(52) steps back from 5 to 2 and then to 1.
    g.Click(T(52));
    Assert.Equal(2, pubvar.xitem);
    g.Click(T(52));
    Assert.Equal(1, pubvar.xitem);
    g.Do("click " + g.Control("toggle [x] " + T(46)));
    g.Click(T(54));
    Assert.Equal(2, pubvar.xitem);
    Assert.Contains("\n" + pubvar.mydic.engword[pubvar.mypick.pwid[2]] + "\n", g.output);
  }

  [Fact]
  public void Status_post_without_a_server_shows_the_network_error() {
    var g = new Game();
    pubvar.myMsg = string.Empty;
    g.Click(T(8));
    g.Do("wait 0.2");
    Assert.Equal(T(71), pubvar.myMsg);
    Assert.Equal("LearnMain", g.scene);
  }
}
