/*
 * Each test builds a new Game, which deletes the saved prefs file and starts the player at
 * MainScene. It then drives the scenes by clicking, typing, pressing keys, pausing and advancing
 * simulated time. Checks go against both the printed screen and the static pubvar fields the
 * scenes share. Since pubvar outlives a test and tests run one at a time, a test that reads a
 * field the Game constructor leaves alone sets that field first.
 */
using System;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>One test for each thing a user does, each through the start's scenes.</summary>
public class JobTests {
  [Fact]
  public void MainScene_logs_in_as_demo_and_opens_manual_website_and_about() {
    var g = new Game();
    // The year after the tilde is four characters from position 8 of VerStr, so this check depends
    // on VerStr's layout.
    Assert.Contains("Copyright © 2013~" + pubvar.VerStr.Substring(8, 4), g.output);
    g.Click(T(171));
    Assert.Contains("open: " + pubvar.HelpBaseAddr, g.output);
    g.Click(T(10));
    Assert.Contains("open: " + pubvar.serverBaseAddr, g.output);
    g.Type("field:", "me@example.org");
    g.Type("password:", "secret");
    // The password field prints one asterisk per typed character, six here.
    Assert.Contains("[2] password: ******", g.output);
    g.Click(T(8));
    Assert.Equal("LearnMain", g.scene);
    // The typed address is saved under PlayerEmail, but the session email becomes Demo.
    Assert.Equal("me@example.org", PlayerPrefs.GetString("PlayerEmail"));
    Assert.Equal(1, pubvar.LoginSuccessFlag);
    Assert.Equal("Demo", pubvar.stringOfEmail);
    Assert.DoesNotContain("error:", g.output);
  }

  [Fact]
  public void CopyrightScene_goes_back_where_the_login_says_and_quits_logged_out() {
    // This flag is set before the Game because the constructor does not reset it, and the return
    // target below depends on it.
    pubvar.LoginSuccessFlag = 0;
    var g = new Game();
    g.Click(T(9));
    Assert.Equal("CopyrightScene", g.scene);
    Assert.Contains(pubvar.myTitle2, g.output);
    g.Click(T(0));
    Assert.Equal("MainScene", g.scene);
    g.Click(T(8));
    g.Click(T(33));
    g.Click(T(0));
    Assert.Equal("LearnMain", g.scene);
    g.Click(T(33));
    g.Click(T(33));
    Assert.Contains("quit", g.output);
    Assert.False(g.player.running);
    Assert.Equal(0, pubvar.LoginSuccessFlag);
  }

  [Fact]
  public void LearnMain_starts_the_chosen_lesson_of_the_chosen_size() {
    var g = new Game();
    g.Click(T(8));
    Assert.Contains("[2] scrollbar 10 (10..21)", g.output);
    g.Do("set 2 20");
    Assert.Contains(T(174) + 20 + T(175) + 5 + T(176), g.output);
    g.Type("field:", "3");
    g.Click(T(122));
    Assert.Equal("LearnSpell", g.scene);
    Assert.Equal(20, pubvar.numWdLearn);
    // Lesson 3 of size 20 covers word ids (3-1)*20+1 = 41 through 3*20 = 60, held in pwid from
    // index 1.
    Assert.Equal(41, pubvar.mypick.pwid[1]);
    Assert.Equal(60, pubvar.mypick.pwid[20]);
    Assert.Contains(pubvar.mydic.chnword[41], g.output);
  }

  [Fact]
  public void LearnSpell_moves_on_after_the_word_is_typed_right_three_times() {
    var g = new Game();
    g.Lesson();
    Assert.Contains("sound: " + pubvar.mydic.fn[1], g.output);
    g.Type("field:", pubvar.mydic.engword[1] + "x");
    g.Click(T(142));
    Assert.Contains(T(137), g.output);
    // The wrong try does not count, and the item advances only after the third right typing.
    for (int i = 0; i < 3; i++) {
      Assert.Equal(1, pubvar.xitem);
      g.Type("field:", pubvar.mydic.engword[1]);
      g.Click(T(142));
    }
    Assert.Equal(2, pubvar.xitem);
    Assert.Contains(pubvar.mydic.chnword[2], g.output);
    g.Do("key F10");
    Assert.Contains("sound: " + pubvar.mydic.fn[2], g.output);
  }

  [Fact]
  public void LearnListen_moves_on_by_itself_and_saves_its_seconds() {
    var g = new Game();
    g.Lesson();
    g.Click(T(115));
    Assert.Equal("LearnListen", g.scene);
    g.Do("set " + g.Control("scrollbar") + " 5");
    // With 5 seconds chosen, the first advance comes once 20 seconds have passed in all, and the
    // next one 5 seconds later.
    g.Do("wait 19");
    Assert.Equal(1, pubvar.xitem);
    g.Do("wait 1");
    Assert.Equal(2, pubvar.xitem);
    Assert.Contains("sound: " + pubvar.mydic.fn[2], g.output);
    g.Do("wait 5");
    Assert.Equal(3, pubvar.xitem);
    g.Click(T(117));
    Assert.Equal(2, pubvar.xitem);
    g.Click(T(121));
    Assert.Equal("selecttestScene", g.scene);
    Assert.Equal(5, PlayerPrefs.GetInt("ListenSecond"));
  }

  [Fact]
  public void Selecttest_keeps_the_chosen_tests_and_starts_the_first() {
    var g = new Game();
    g.Lesson();
    g.Click(T(121));
    g.Do("click " + g.Control("toggle [x] " + pubvar.testTitles[1]));
    g.Do("click " + g.Control("toggle [x] " + pubvar.testTitles[3]));
    g.Click(T(0));
    Assert.Equal("LearnMain", g.scene);
    // Index 0 is filler and characters 1 to 6 flag tests 1 to 6, so switching off tests 1 and 3
    // puts 0 at those two places.
    Assert.Equal("x010111", PlayerPrefs.GetString("tstopts"));
    g.Click(T(122));
    g.Click(T(121));
    Assert.Contains("toggle [ ] " + pubvar.testTitles[1], g.output);
    g.Click(T(32));
    Assert.Equal("t2Scene", g.scene);
  }

  [Theory]
  [InlineData(1)]
  [InlineData(2)]
  [InlineData(3)]
  [InlineData(4)]
  [InlineData(5)]
  [InlineData(6)]
  public void Test_scores_every_right_answer_then_opens_the_final_score(int t) {
    var g = new Game();
    g.Lesson();
    g.Tests(t);
    Assert.Equal("t" + t + "Scene", g.scene);
    while (!pubvar.xEnd)
      g.Answer(t, true);
    Assert.Equal(10, pubvar.oxs[0, t]);
    Assert.Equal(0, pubvar.oxs[1, t]);
    // Answers sit in one flat array, mypicknum-1 slots per test, so this is the tenth answer of
    // test t.
    Assert.True(pubvar.mypick.rightwrong[10 + (t - 1) * (pubvar.mypicknum - 1)]);
    g.Click(T(5));
    Assert.Equal("FinalScore", g.scene);
    Assert.Contains(T(58) + t + T(59) + "<color=blue>100</color>", g.output);
    Assert.DoesNotContain("error:", g.output);
  }

  [Fact]
  public void FinalScore_adds_the_tests_and_leads_to_review_or_home() {
    var g = new Game();
    g.Lesson();
    g.Tests(1, 2);
    // Test 1 is all right and test 2 right from item 4, so test 2 scores 7 of 10, shown as a
    // three-wide 70. The total is 100+70 = 170, and test 3, not chosen, gets the T(62) line.
    g.Play(2, (t, i) => t == 1 || i > 3);
    Assert.Contains(T(58) + 2 + T(59) + "<color=blue> 70</color>", g.output);
    Assert.Contains(T(63) + "<color=blue>170</color>", g.output);
    Assert.Contains(T(58) + 3 + T(62), g.output);
    g.Click(T(66));
    Assert.Equal("anasel", g.scene);
    g.Click(T(0));
    g.Click(T(1));
    Assert.Equal("LearnMain", g.scene);
  }

  [Fact]
  public void Reviews_of_all_six_tests_open_on_their_wrong_answers() {
    var g = new Game();
    g.Lesson();
    g.Tests(1, 2, 3, 4, 5, 6);
    g.Play(6, (t, i) => i != 2 && i != 5);
    g.Click(T(66));
    for (int t = 1; t <= 6; t++) {
      g.Click(pubvar.testTitles[t]);
      Assert.Equal("anaT" + t, g.scene);
      Assert.Contains(pubvar.testTitles[t], g.output);
      // Items 2 and 5 were answered wrong in every test, so each review opens on item 2, and T(54)
      // moves to item 5.
      Assert.Equal(2, pubvar.xitem);
      int ix = 2 + (t - 1) * (pubvar.mypicknum - 1);
      Assert.Contains(T(28) + T(29) + pubvar.mypick.youranswer[ix], g.output);
      g.Click(T(54));
      Assert.Equal(5, pubvar.xitem);
      g.Click(T(0));
      Assert.Equal("anasel", g.scene);
    }
    Assert.DoesNotContain("error:", g.output);
  }

  [Fact]
  public void LoginToDB_reads_the_server_date_and_ends_in_the_refusal() {
    var g = new Game();
    // Runs with xmode 0 and then 2. With no server either mode yields T(71), and myMsg is emptied
    // first so an earlier value cannot pass.
    for (pubvar.xmode = 0; pubvar.xmode <= 2; pubvar.xmode += 2) {
      pubvar.myMsg = string.Empty;
      g.player.scripts[0].StartCoroutine(new myLogin().LoginToDB("someone@example.org"));
      g.Do("wait 0.2");
      Assert.Equal(T(71), pubvar.myMsg);
      Assert.DoesNotContain("error:", g.output);
    }
    using var server = new LoginServer(pubvar.serverBaseAddr);
    pubvar.xmode = 0;
    g.player.scripts[0].StartCoroutine(new myLogin().LoginToDB("someone@example.org"));
    g.Do("wait 0.2");
    Assert.Equal(T(15), pubvar.myMsg);
    Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), pubvar.myServerDate);
    pubvar.xmode = 2;
    pubvar.atxt2 = "invigilator@example.org";
    pubvar.myMsg = string.Empty;
    g.player.scripts[0].StartCoroutine(new myLogin().LoginToDB("someone@example.org"));
    g.Do("wait 0.2");
    Assert.Equal(T(15), pubvar.myMsg);
    // xmode is static and later tests expect 0.
    pubvar.xmode = 0;
  }

  [Fact]
  public void LoginOnline_posts_the_status_and_logs_out_on_pause() {
    using var server = new LoginServer(pubvar.serverBaseAddr);
    var g = new Game();
    g.Click(T(8));
    // The server records each posted status. Logging in posts logout=0, and pausing posts
    // logout=1, clears the login flag and stops the player.
    Assert.Contains("email=Demo&online=0&checksum=0&logout=0", server.statuses);
    g.Do("pause");
    Assert.Contains("email=Demo&online=0&checksum=0&logout=1", server.statuses);
    Assert.Equal(0, pubvar.LoginSuccessFlag);
    Assert.False(g.player.running);
  }
}
