/*
 * Runs a timed listening drill: each item shows the word at myoptions[0] in pubvar.mydic with its
 * paired text and plays its voice clip. A new item is generated whenever pubvar.timeRemaining runs
 * out or the player steps back or forward. The seconds per item, ListenSecond, are set with a
 * scrollbar and saved to PlayerPrefs when moving to the next unit. A Replay toggle wraps the item
 * index to 0 once the last item is reached, and pausing while logged in sends the learning state
 * through LoginOnline.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LearnListen : MonoBehaviour {
  public Texture specIcon;
  public Texture p2Texture;
  public GUISkin testGUIskin;
  public string stringOfKeyin;             // 設計來收集keyin的字 測試只用一個字
  public Texture btnTexture;
  public Texture btn2Texture;
  private AudioSource xaudio;
  private string prevBtnTxt;
  private string nextBtnTxt;
  private string xy3;
  private bool replayOn;
  private string soundFile;
  private pubvar shared = new pubvar();
  private myLogin xlogin = new myLogin();
  private HHFtimer myTimer = new HHFtimer();
  /// <summary>
  /// Column of pubvar.oxs this drill uses; Start zeroes that column.
  /// </summary>
  private int testnum = 1;
  private GUIStyle guiStyle = new GUIStyle();        // 基礎樣式

  // Use this for initialization
  void Start() {
    pubvar.myScreenW = Screen.width;
    shared.AdjScale();
    pubvar.oxs[0, testnum] = 0;       // outnum[0]= 已回答數   outnum[1]= 不會  outnum[2](reserved):累積使用秒數
    pubvar.oxs[1, testnum] = 0;
    pubvar.oxs[2, testnum] = 0;
    pubvar.xEnd = false;
    // Resetting xitem and xEnd before the first LearnGenItems call starts the round from its
    // beginning.
    pubvar.xitem = 0;                             // 重新來一輪
    if (shared.LearnGenItems(true))
      X1test();
    // A stored value of 0 falls back to 20 seconds, so the countdown starts positive.
    if (pubvar.ListenSecond == 0)
      pubvar.ListenSecond = 20;                 // tRs 第一常數為秒數
    pubvar.timeRemaining = pubvar.ListenSecond;
  }

  void OnApplicationQuit() {              // Override the Application.CancelQuit
    if (pubvar.LoginSuccessFlag == 1)
      Application.CancelQuit();
  }

  void OnApplicationPause(bool pauseStatus) {
    if (pauseStatus)
      HandlePause();
  }

  void OnApplicationFacus(bool hasFocus) {
    if (hasFocus)
      HandlePause();
  }

  // Update is called once per frame
  void Update() {
    // When time is up a new item is generated and the countdown restarts; if LearnGenItems returns
    // false the timer stays expired and the call repeats every frame.
    if (myTimer.TestXOver()) {
      if (shared.LearnGenItems(true)) {               // 出題   true:第一題 false:下一題
        X1test();
        pubvar.timeRemaining = pubvar.ListenSecond;
      }
    }
    // Runs after generation in the same frame, so with Replay on the index goes back to 0 as soon
    // as it equals numWdLearn and the following item starts the round again.
    if (replayOn && pubvar.xitem == pubvar.numWdLearn)             // 答案不管上一題 目前題目已經最後一題了
      pubvar.xitem = 0;
  }

  void Awake() {

  }

  void OnGUI() {
    GUIUtility.ScaleAroundPivot(pubvar.scale, pubvar.pivotPoint);

    GUI.skin = testGUIskin;       // 全域設定 好像每個地方都要設定

    GUI.DrawTexture(new Rect(pubvar.deltaW, 0, pubvar.baseW, pubvar.baseH), p2Texture);          // 背景圖
    GUI.DrawTexture(new Rect(pubvar.deltaW + 910, 70, 60, 60), specIcon);                       // 列印標誌

    // Title                                                                                        
    guiStyle.alignment = TextAnchor.MiddleCenter;
    guiStyle.fontSize = 28;
    guiStyle.wordWrap = false;
    guiStyle.normal.textColor = pubvar.myTitleColor;
    GUI.Label(new Rect(pubvar.deltaW + 250, 55, 600, 40), pubvar.myTitle + pubvar.StrTable[57], guiStyle);
    GUI.Label(new Rect(pubvar.deltaW + 250, 105, 600, 40), pubvar.StrTable[115], guiStyle);
    // Opens the help window through ResetAllmyWin; myDrawWin below draws it each frame until
    // myCloseWin runs before a scene change.
    if (GUI.Button(new Rect(pubvar.deltaW + pubvar.baseW - 100, 200, 60, 40), btn2Texture, testGUIskin.customStyles[1])) {
      shared.ResetAllmyWin(0);           // x, y, dis, 開啟 說明交談
    }

    // 題目
    guiStyle.wordWrap = true;
    guiStyle.alignment = TextAnchor.UpperLeft;
    guiStyle.fontSize = 32;
    guiStyle.normal.textColor = Color.black;
    GUI.Label(new Rect(pubvar.deltaW + 40, 150, pubvar.myScreenW - 5, 60), pubvar.xoopt1, guiStyle);

    GUI.Label(new Rect(pubvar.deltaW + 40, 500, pubvar.myScreenW / 2 - 5, 40), pubvar.StrTable[139] + pubvar.ListenSecond, guiStyle);

    // 顯示題目文字                                // 豬靈活巧 顯示題目文字
    guiStyle.fontSize = pubvar.dynamicfontsize(pubvar.xtarget);
    GUI.Label(new Rect(pubvar.deltaW + 40, 220, pubvar.myScreenW - 200, 200), pubvar.xtarget, guiStyle);

    guiStyle.wordWrap = false;
    guiStyle.normal.textColor = Color.black;
    // The value is cast to int, so a drag rounds down to whole seconds; the new time takes effect
    // only at the next countdown reset.
    pubvar.ListenSecond = (int)GUI.HorizontalScrollbar(new Rect(pubvar.deltaW + 45, 550, pubvar.myScreenW / 2 - 5, 80), pubvar.ListenSecond, 2.0f, 1.0f, 22.0f);
    shared.myDrawWin();

    guiStyle.fontSize = 32;
    if (GUI.Button(new Rect(pubvar.deltaW + 779, 550, 200, 50), btnTexture)) {
      StartCoroutine(PlaySingleSound(0));
    }

    Event e = Event.current;
    // F10 replays the current clip, like the sound button.
    if (e.type == EventType.KeyDown && e.keyCode == KeyCode.F10) {
      StartCoroutine(PlaySingleSound(0));
    }


    // Labels switch at the ends of the round: the previous-button text changes once xitem passes
    // 1, the next-button text once xitem reaches numWdLearn.
    if (pubvar.xitem > 1) { prevBtnTxt = pubvar.StrTable[117]; } else { prevBtnTxt = pubvar.StrTable[118]; }
    if (pubvar.xitem < pubvar.numWdLearn) { nextBtnTxt = pubvar.StrTable[119]; } else { nextBtnTxt = pubvar.StrTable[120]; }

    // 前 後 完成 回主選單
    if (GUI.Button(new Rect(pubvar.deltaW + 45, 625, 200, 50), prevBtnTxt)) {     //  上一題
      if (shared.LearnGenItems(false)) {           //  出題   true:第一題 false:下一題
        X1test();
        pubvar.timeRemaining = pubvar.ListenSecond;
      }
    }
    if (GUI.Button(new Rect(pubvar.deltaW + 290, 625, 200, 50), nextBtnTxt)) {     //  下一題
      if (shared.LearnGenItems(true)) {            //  出題   true:第一題 false:下一題
        X1test();
        pubvar.timeRemaining = pubvar.ListenSecond;
      }
    }
    if (GUI.Button(new Rect(pubvar.deltaW + 534, 625, 200, 50), pubvar.StrTable[121])) {   //  前往下一個單元
      // Only this button saves ListenSecond; leaving through the main menu button does not store
      // it in PlayerPrefs.
      PlayerPrefs.SetInt("ListenSecond", pubvar.ListenSecond);                    // save 出題 時間
      shared.myCloseWin();                 //      交談關掉
      Application.LoadLevel("selecttestScene");                       // 前往下一個單元
    }

    if (GUI.Button(new Rect(pubvar.deltaW + 779, 625, 200, 50), pubvar.StrTable[0])) {    //  回主選單
      shared.myCloseWin();                 //      交談關掉
      Application.LoadLevel("LearnMain");
    }

    // 可原地重來
    replayOn = GUI.Toggle(new Rect(pubvar.deltaW + 430, 500, 40, 40), replayOn, "Replay", testGUIskin.customStyles[0]);


    pubvar.LowTitle2(guiStyle);
  }

  void X1test() {                //標準做法 透過 shared.
    // The question text and its voice use the same index, myoptions[0].
    pubvar.xtarget = pubvar.mydic.chnword[pubvar.myoptions[0]];       // 第一答案當題目 螢幕上找答案
    pubvar.xoopt1 = pubvar.mydic.engword[pubvar.myoptions[0]];
    StartCoroutine(PlaySingleSound(0));       // 題目聲音
  }

  IEnumerator PlaySingleSound(int whx) {           // whx: 0=題目 1之後是錯誤選項
    // Each call adds its own AudioSource, so repeated clicks play overlapping clips, and each
    // source is destroyed once its clip's length has passed.
    AudioSource yaudio = gameObject.AddComponent<AudioSource>();
    string soundFile = pubvar.mydic.fn[pubvar.myoptions[whx]];        // 第一答案當題目 螢幕上找答案
    yaudio.clip = Resources.Load("voices/" + soundFile) as AudioClip;
    yaudio.Play();
    yield return new WaitForSeconds(yaudio.clip.length);
    Destroy(yaudio);
  }

  void saveBeforeLogout() {
    pubvar.WantToLogout = true;        // 之後登出時,要存檔 量
    pubvar.checksum = pubvar.numWdLearned + pubvar.numWdDel;
    StartCoroutine(shared.LoginOnline(pubvar.numOnLine.ToString()));        // 修改為,登入時 紀錄 使用者狀態
  }

  void HandlePause() {
    if (pubvar.LoginSuccessFlag == 1)                   // 居市場委託要求紀錄學習狀態
      saveBeforeLogout();
    else
      Application.Quit();         // OnApplicationQuit will automatic after back to app.
  }

} // 程式結尾
