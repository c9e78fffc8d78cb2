using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// The word list: ids 1..myint-1 in the order of Resources/words, slot 0 left empty.
/// </summary>
public class MyDic {
  public string[] engword, chnword, fn;
}

/// <summary>
/// pwid[1..numWdLearn] holds the lesson's word ids. Each test keeps its records in its own block:
/// item x of test t sits at x + (t-1)*(mypicknum-1).
/// </summary>
public class MyPickArray {
  public int[] pwid, tx, myopt1num, myopt2num, myopt3num, myopt4num;
  public string[] myopt1, myopt2, myopt3, myopt4, youranswer;
  public bool[] rightwrong;

  public MyPickArray(int size) {
    pwid = new int[size]; tx = new int[size];
    myopt1num = new int[size]; myopt2num = new int[size]; myopt3num = new int[size]; myopt4num = new int[size];
    myopt1 = new string[size]; myopt2 = new string[size]; myopt3 = new string[size]; myopt4 = new string[size];
    youranswer = new string[size];
    rightwrong = new bool[size];
  }
}

/// <summary>
/// State shared by every scene, and the steps that the lesson and the tests share.
/// </summary>
public class pubvar {

  // 文字表 Resources/StrTable: one "index=text" a line, \n for a line break
  public static string[] StrTable = LoadStrTable();
  public static string myMsg = string.Empty;

  // 伺服器 all addresses follow the one setting LOGIN_SERVER
  public static string serverBaseAddr = Environment.GetEnvironmentVariable("LOGIN_SERVER") ?? "http://localhost:8087/";
  public static string LoginURL = serverBaseAddr + "login";
  public static string LoginURL2 = serverBaseAddr + "date";
  public static string getCertURL = serverBaseAddr + "cert";
  public static string AmtDiffURL = serverBaseAddr + "amtdiff";
  public static string OnlineURL = serverBaseAddr + "online";
  public static string HelpBaseAddr = serverBaseAddr + "manual";

  // 登入
  public static int xmode, LoginSuccessFlag, checksum, numWdLearned, numWdDel, numOnLine, xusedQty;
  public static string atxt1 = string.Empty, atxt2 = string.Empty;
  public static string stringOfEmail = PlayerPrefs.GetString("PlayerEmail");
  public static string stringOfPwd = PlayerPrefs.GetString("stringOfPwd");
  // No licence is issued here: authBit and authCode are left unset, so the check never passes.
  public static int authBit;
  public static char[] authCode = new char[4];
  public static string myPermit_ID, myGrade = string.Empty, myUserName = string.Empty, myEngLastNm, myEngFirstNm, myNmFmt, PKAuth;
  public static string myServerDate = string.Empty, myServerTime = string.Empty;

  // 版面 layout in a base of baseW x baseH, scaled to the screen by AdjScale
  public static int baseW = 1024, baseH = 768, myScreenW = baseW;
  public static float deltaW;
  public static Vector2 scale = new Vector2(1f, 1f), pivotPoint;

  public static string myTitle = "英语单词", myTitle2 = "中英对照单词学习", myCmpNm = "示例教育";
  // Substring(8, 4) of VerStr is the year of the copyright line.
  public static string VerStr = "Version 2026.12.1";
  public static Color myTitleColor = new Color(0.1f, 0.2f, 0.6f), mycolor2 = new Color(0.6f, 0.1f, 0.1f), mycolor3 = new Color(0f, 0.4f, 0f),
    mycolor4 = new Color(0.3f, 0.3f, 0.3f), mycolor6 = Color.black, mycolor7 = new Color(0.4f, 0.4f, 0.4f), mycolor8 = Color.red;
  public static Texture2D aa1 = new Texture2D(1, 1) { name = "aa1" }, aa2 = new Texture2D(1, 1) { name = "aa2" },
    aa3 = new Texture2D(1, 1) { name = "aa3" }, ytmp_com = new Texture2D(1, 1) { name = "ytmp_com" };

  // 單字 myint is one past the last id; mypicknum-1 slots a test hold a lesson of every word
  public static MyDic mydic = LoadWords();
  public static int myint = mydic.engword.Length;
  public static int mypicknum = myint;
  // one slot past the last test's block, for youranswer[ix+1] on its last item
  public static MyPickArray mypick = new MyPickArray(6 * (mypicknum - 1) + 2);

  // 課程與測驗
  public static int myk = PlayerPrefs.GetInt("numWdLearn"), numWdLearn, xitem, anaSelectItem;
  public static int ListenSecond = PlayerPrefs.GetInt("ListenSecond");
  // [0] the target id, [1]..[4] the choices (one of them the target), [5] the right choice's number
  public static int[] myoptions = new int[6];
  // [0,t] right, [1,t] wrong, [2,t] seconds used, for test t
  public static int[,] oxs = new int[3, 7];
  public static bool xEnd, MyMsgBox, MyYNdiag, MyYesBtn, NewOrOld, WantToLogout, anaFlag, upLoadFlag;
  public static string xtarget = string.Empty, xoopt1 = string.Empty, xoopt2 = string.Empty, xoopt3 = string.Empty, xoopt4 = string.Empty;
  public static bool[] toggleTxt = new bool[7];
  public static string[] testTitles = { string.Empty, StrTable[101], StrTable[102], StrTable[103], StrTable[104], StrTable[105], StrTable[106] };
  public static float timeRemaining;
  public static float[] timeLimit = { 0f, 300f, 180f, 180f, 180f, 300f, 300f };

  static int myWinRow = -1;                 // 說明視窗 the help row open, -1 none
  static HHFtimer myTimer = new HHFtimer();

  static string[] LoadStrTable() {
    string[] table = new string[200];
    foreach (string line in ((TextAsset)Resources.Load("StrTable")).text.Split('\n')) {
      int eq = line.IndexOf('=');
      if (eq > 0)
        table[int.Parse(line.Substring(0, eq))] = line.Substring(eq + 1).TrimEnd('\r').Replace("\\n", "\n");
    }
    return table;
  }

  static MyDic LoadWords() {
    string[] lines = ((TextAsset)Resources.Load("words")).text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
    var dic = new MyDic { engword = new string[lines.Length + 1], chnword = new string[lines.Length + 1], fn = new string[lines.Length + 1] };
    dic.engword[0] = dic.chnword[0] = dic.fn[0] = string.Empty;
    for (int i = 1; i <= lines.Length; i++) {
      string[] f = lines[i - 1].TrimEnd('\r').Split('\t');
      dic.engword[i] = f[0]; dic.chnword[i] = f[1]; dic.fn[i] = f[2];
    }
    return dic;
  }

  public void AdjScale() {
    float s = (float)Screen.height / baseH;
    scale = new Vector2(s, s);
    pivotPoint = new Vector2(0f, 0f);
    deltaW = (Screen.width / s - baseW) / 2f;
  }

  /// <summary>
  /// Posts the user's status. With WantToLogout set it then logs out and quits.
  /// </summary>
  public IEnumerator LoginOnline(string n) {
    var form = new WWWForm();
    form.AddField("email", stringOfEmail);
    form.AddField("online", n);
    form.AddField("checksum", checksum);
    form.AddField("logout", WantToLogout ? 1 : 0);
    WWW www = new WWW(OnlineURL, form);
    yield return www;
    if (www.error != null)
      myMsg = StrTable[71];
    if (WantToLogout) {
      WantToLogout = false;
      LoginSuccessFlag = 0;
      Application.Quit();
    }
  }

  /// <summary>
  /// Next test item: the lesson's word pwid[xitem+1] and four distinct choices, one of them the
  /// word itself at a random place. False past the last item.
  /// </summary>
  public bool GenItems() {
    if (xitem >= numWdLearn)
      return false;
    xitem++;
    myoptions[0] = mypick.pwid[xitem];
    myoptions[5] = UnityEngine.Random.Range(1, 5);
    for (int i = 1; i <= 4; i++) {
      int w = myoptions[0];
      if (i != myoptions[5])
        while (w == myoptions[0] || Array.IndexOf(myoptions, w, 1, i - 1) >= 0)
          w = UnityEngine.Random.Range(1, myint);
      myoptions[i] = w;
    }
    return true;
  }

  /// <summary>
  /// Study step: true goes on to the next word (from item 0, the first), false back one. False
  /// when there is none.
  /// </summary>
  public bool LearnGenItems(bool first) {
    if (first ? xitem >= numWdLearn : xitem <= 1)
      return false;
    xitem += first ? 1 : -1;
    myoptions[0] = mypick.pwid[xitem];
    return true;
  }

  public void EndofTestX(int t) {
    oxs[2, t] = (int)Math.Round(timeLimit[t] - Math.Max(timeRemaining, 0f));
  }

  /// <summary>
  /// Counts and the time left; when the time runs out the test ends as after its last item.
  /// </summary>
  public void showRightWrong(float x, float y, int t, GUIStyle style, int numDays) {
    if (!xEnd && timeRemaining <= 0) {
      xEnd = true;
      EndofTestX(t);
    }
    string time = xEnd ? StrTable[14] + myTimer.timeStr(oxs[2, t]) : StrTable[13] + myTimer.timeStr(timeRemaining);
    GUI.Label(new Rect(deltaW + x, y, baseW - x, 40), StrTable[11] + oxs[0, t] + StrTable[12] + oxs[1, t] + time, style);
  }

  public string CngBtnTxt(int t) {
    if (!xEnd)
      return StrTable[3];
    return NextTest(t) <= 6 ? StrTable[4] : StrTable[5];
  }

  /// <summary>
  /// Once test t is over, or the user said yes to stopping it: keeps its time, then opens the next
  /// chosen test, or the final score after the last.
  /// </summary>
  public void JmpNxtTstScn(int t) {
    if (!xEnd && !MyYesBtn)
      return;
    if (t > 0 && !xEnd)
      EndofTestX(t);
    MyYesBtn = false;
    MyYNdiag = false;
    int k = NextTest(t);
    Application.LoadLevel(k <= 6 ? "t" + k + "Scene" : "FinalScore");
  }

  static int NextTest(int t) {
    int k = t + 1;
    while (k <= 6 && !toggleTxt[k])
      k++;
    return k;
  }

  public void myDrawYNWin() {
    GUI.Label(new Rect(deltaW + 312, 250, 400, 100), myMsg, GUI.skin.label);
    if (GUI.Button(new Rect(deltaW + 312, 360, 180, 50), StrTable[1])) {
      MyYesBtn = true;
      MyYNdiag = false;
      myMsg = string.Empty;
    }
    if (GUI.Button(new Rect(deltaW + 532, 360, 180, 50), StrTable[2])) {
      MyYNdiag = false;
      myMsg = string.Empty;
    }
  }

  public void myDrawWin() {
    if (myWinRow < 0)
      return;
    GUI.Label(new Rect(deltaW + 200, 250 + 45 * myWinRow, 600, 80), StrTable[180 + myWinRow], GUI.skin.label);
    if (GUI.Button(new Rect(deltaW + 820, 250 + 45 * myWinRow, 100, 40), StrTable[185]))
      myCloseWin();
  }

  public void myCloseWin() {
    myWinRow = -1;
  }

  /// <summary>
  /// Closes any help window and opens the one of row n (0 the question, 1..4 the choices).
  /// </summary>
  public void ResetAllmyWin(int n) {
    myWinRow = n;
  }

  /// <summary>
  /// With errOnly, moves xitem next to the nearest wrong item in direction dir, so that the
  /// caller's own one-item step lands on it. Otherwise, or when there is none, the caller steps one.
  /// </summary>
  public void moveNxtPre(int dir, bool errOnly, int xbase) {
    if (!errOnly)
      return;
    for (int i = xitem + dir; i >= 1 && i <= numWdLearn; i += dir)
      if (!mypick.rightwrong[i + xbase]) {
        xitem = i - dir;
        return;
      }
  }

  public static void LowTitle2(GUIStyle style) {
    GUI.Label(new Rect(deltaW, baseH - 40, baseW, 40), StrTable[6] + stringOfEmail, style);
  }

  public static void TheXitem(float x, float y, GUIStyle style) {
    GUI.Label(new Rect(deltaW + x, y, 300, 40), StrTable[7] + xitem + "/" + numWdLearn, style);
  }

  /// <summary>
  /// Review line of record ix: right or wrong, the answer given, and the right one (the word for
  /// test 1, the choice's number for the others).
  /// </summary>
  public static void rightAndwrong(float x, float y, int testnum, int ix, GUIStyle style) {
    string right = testnum == 1 ? mydic.engword[mypick.pwid[ix]] : mypick.tx[ix].ToString();
    GUI.Label(new Rect(deltaW + x, y, baseW - 2 * x, 40),
      (mypick.rightwrong[ix] ? StrTable[27] : StrTable[28]) + StrTable[29] + (mypick.youranswer[ix] ?? StrTable[37]) + StrTable[34] + right, style);
  }

  public static int dynamicfontsize(string text) {
    return text.Length > 40 ? 24 : 32;
  }
}
