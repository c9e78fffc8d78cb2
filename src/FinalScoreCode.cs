/*
 * Turns the per-item counters in pubvar.oxs into a rich-text score report once, in Awake, then
 * zeroes all counters so the next round starts fresh. OnGUI only displays the report and offers
 * two buttons: try again returns to the item menu scene anasel, and home clears the counters again
 * and loads LearnMain. When the app is paused while logged in, the learning state is sent through
 * LoginOnline; otherwise the app quits.
 */
using UnityEngine;

public class FinalScoreCode : MonoBehaviour {

  public string finalstr;
  public Texture specIcon;
  public Texture p2Texture;
  public GUISkin testGUIskin;
  private HHFtimer myTimer = new HHFtimer();
  private pubvar shared = new pubvar();
  private myLogin xlogin = new myLogin();
  public string stringOfKeyin;             // 設計來收集keyin的字 測試只用一個字
  private GUIStyle guiStyle = new GUIStyle();        // 基礎樣式
  private GUIStyle guiStyle2 = new GUIStyle();       // 基礎樣式
  private string myMsg2 = string.Empty;
  private int savenumWdLearn;
  private bool sendStatus;

  // Use this for initialization
  void Start() {
    shared.AdjScale();
    sendStatus = true;
  }

  void OnApplicationQuit() {            // unity 5.1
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

  }

  void Awake() {

    // Built in Awake, before any OnGUI, so the report is complete on the first drawn frame.
    finalstr = pubvar.myServerDate + pubvar.StrTable[56] + pubvar.myUserName + "]\n[" + pubvar.stringOfEmail + "]\n" + pubvar.myTitle;

    // Column 0 collects the totals: row 0 the summed scores, row 2 the summed seconds, each
    // starting at zero.
    pubvar.oxs[0, 0] = 0;
    pubvar.oxs[2, 0] = 0;
    for (int i = 1; i <= 6; i++) {
      if (pubvar.toggleTxt[i]) {
        // An item counts only when its two counts in rows 0 and 1 together equal numWdLearn; its
        // row 0 is then rewritten as a percentage. With numWdLearn 20 and counts 15 and 5, the sum
        // is 20 and the score becomes 100*15/20 = 75.
        if ((pubvar.oxs[0, i] + pubvar.oxs[1, i]) == pubvar.numWdLearn) {     // 全答對  原為 全答過
          pubvar.oxs[0, i] = (100 * pubvar.oxs[0, i]) / pubvar.numWdLearn;      // 換成 100分滿分
          // The score is right-aligned in three characters with no decimals, and timeStr splits
          // seconds at 60 into two two-digit fields, so 125 gives 02:05.
          finalstr += (pubvar.StrTable[58] + i + pubvar.StrTable[59] + "<color=blue>" + string.Format("{0,3:f0}", pubvar.oxs[0, i]) + "</color>" + pubvar.StrTable[60] +
          myTimer.timeStr(pubvar.oxs[2, i]));
          pubvar.oxs[0, 0] += pubvar.oxs[0, i];      // 得分
          pubvar.oxs[2, 0] += pubvar.oxs[2, i];      // 累積使用秒數
        } else {                                                              // 半途而廢
          finalstr += (pubvar.StrTable[58] + i + pubvar.StrTable[61] +
          myTimer.timeStr(pubvar.oxs[2, i]));
          pubvar.oxs[0, i] = 0;                       // 設為 0 分
          pubvar.oxs[1, i] = 0;
          // Time spent on an unfinished item still goes into the total, though its score is 0.
          pubvar.oxs[2, 0] += pubvar.oxs[2, i];      // 累積使用秒數
        }
      } else {
        finalstr += (pubvar.StrTable[58] + i + pubvar.StrTable[62]);
      }
    }
    // The total is the sum of per-item percentages, so six finished items can reach 600.
    finalstr += pubvar.StrTable[63] + "<color=blue>" + pubvar.oxs[0, 0] + "</color>";
    finalstr += pubvar.StrTable[64] + myTimer.timeStr(pubvar.oxs[2, 0]);


    //把 所有變數清為0
    for (int i = 0; i <= 6; i++) {
      // Counters are cleared once their values are in finalstr, so the next round starts from
      // zero.
      pubvar.oxs[0, i] = 0;
      pubvar.oxs[1, i] = 0;
      pubvar.oxs[2, i] = 0;
    }

  }

  void OnGUI() {
    GUIUtility.ScaleAroundPivot(pubvar.scale, pubvar.pivotPoint);

    GUI.skin = testGUIskin;       // 全域設定 好像每個地方都要設定

    GUI.DrawTexture(new Rect(pubvar.deltaW, 0, pubvar.baseW, pubvar.baseH), p2Texture);          // 背景圖
    GUI.DrawTexture(new Rect(pubvar.deltaW + 910, 70, 60, 60), specIcon);                       // 列印標誌

    // Title 
    guiStyle.alignment = TextAnchor.MiddleCenter;
    guiStyle.fontSize = 28;
    guiStyle.normal.textColor = pubvar.myTitleColor;
    GUI.Label(new Rect(pubvar.deltaW + 250, 55, 600, 40), pubvar.myTitle + pubvar.StrTable[57], guiStyle);

    guiStyle.fontSize = 36;
    GUI.Label(new Rect(pubvar.deltaW + 330, 105, 350, 40), pubvar.StrTable[65], guiStyle);

    //// 顯示得分
    guiStyle.richText = true;
    guiStyle.alignment = TextAnchor.UpperLeft;
    guiStyle.fontSize = 22;
    guiStyle.wordWrap = true;
    guiStyle.normal.textColor = pubvar.mycolor6;
    GUI.Label(new Rect(pubvar.deltaW + 40, 160, pubvar.baseW - 80, 475), finalstr, guiStyle);     // (0-2 107-627) baseH 710

    guiStyle.wordWrap = true;
    guiStyle.normal.textColor = Color.red;
    // myMsg2 is drawn in red over the lower part of the report area.
    GUI.Label(new Rect(pubvar.deltaW + 40, 520, pubvar.baseW - 60, 80), myMsg2, guiStyle);
    guiStyle.normal.textColor = pubvar.mycolor6;

    // 再次挑戰
    // 回首頁
    guiStyle2 = GUI.skin.button;
    guiStyle2.fontSize = 32;
    if (GUI.Button(new Rect(pubvar.deltaW + 106, 625, 200, 50), pubvar.StrTable[66], guiStyle2)) {
      Application.LoadLevel("anasel");          // 再來
    }

    if (GUI.Button(new Rect(pubvar.deltaW + 718, 625, 200, 50), pubvar.StrTable[0], guiStyle2)) {      // 回學習首頁
      for (int i = 0; i <= 6; i++) {
        pubvar.oxs[0, i] = 0;
        pubvar.oxs[1, i] = 0;
        pubvar.oxs[2, i] = 0;
      }
      Application.LoadLevel("LearnMain");
    }

    guiStyle.wordWrap = false;
    pubvar.LowTitle2(guiStyle);
  }

  void saveBeforeLogout() {
    // The save request is sent through LoginOnline with WantToLogout set; checksum is the sum of
    // the two word counts.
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
