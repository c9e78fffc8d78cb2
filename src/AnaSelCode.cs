/*
 * Shows the menu of six analysis items, each as a button labelled with its title when
 * pubvar.toggleTxt marks it enabled, or in gray with a shared placeholder string otherwise. Start
 * fills the labels once and resets the selection and the exit dialog. OnGUI redraws every frame,
 * records the clicked index in pubvar.anaSelectItem and loads anaT1 to anaT6 only for enabled
 * items. A logout button opens a yes/no dialog through the shared pubvar helper, and a set
 * MyYesBtn returns to LearnMain.
 */
using UnityEngine;

public class AnaSelCode : MonoBehaviour {

  public Texture specIcon;
  public Texture p2Texture;
  public Texture t1Icon;
  public Texture t2Icon;
  public Texture t3Icon;
  public GUISkin testGUIskin;
  private pubvar shared = new pubvar();
  /// <summary>
  /// Indexed 1 to 6 to match toggleTxt and the item numbers; slot 0 is never filled or drawn.
  /// </summary>
  private string[] myTxt = new string[7] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
  private GUIStyle guiStyle = new GUIStyle();        // 基礎樣式
  private GUIStyle guiStyle2 = new GUIStyle();       // 基礎樣式

  // Use this for initialization
  void Start() {
    pubvar.myScreenW = Screen.width;
    shared.AdjScale();
    pubvar.anaSelectItem = 0;        // 回這頁,就要重設定到最上面
    pubvar.MyYNdiag = false;

    // Labels are fixed here, so a toggle changed while this scene is open only affects colour and
    // navigation, not the text.
    for (int i = 1; i <= 6; i++) {
      if (pubvar.toggleTxt[i])
        myTxt[i] = pubvar.testTitles[i];
      else
        myTxt[i] = pubvar.StrTable[169];
    }

  }

  /// <summary>
  /// Cancels every quit request while this scene is open, with no login check as the other scenes
  /// have.
  /// </summary>
  void OnApplicationQuit() {              // Override the Application.CancelQuit
    Application.CancelQuit();
  }

  // Update is called once per frame
  void Update() {

  }

  void Awake() {

  }

  void OnGUI() {
    // Layout coordinates below are in base units shifted by deltaW, scaled with the pubvar scale
    // and pivot that AdjScale is called for in Start.
    GUIUtility.ScaleAroundPivot(pubvar.scale, pubvar.pivotPoint);

    GUI.skin = testGUIskin;       // 全域設定 好像每個地方都要設定

    GUI.DrawTexture(new Rect(pubvar.deltaW, 0, pubvar.baseW, pubvar.baseH), p2Texture);          // 背景圖
    GUI.DrawTexture(new Rect(pubvar.deltaW + 910, 70, 60, 60), specIcon);                       // 列印標誌

    guiStyle.alignment = TextAnchor.MiddleCenter;
    guiStyle.fontSize = 28;
    guiStyle.wordWrap = false;
    guiStyle.normal.textColor = pubvar.myTitleColor;
    GUI.Label(new Rect(pubvar.deltaW + 250, 50, 600, 100), pubvar.myTitle + pubvar.StrTable[57], guiStyle);
    guiStyle.fontSize = 36;
    guiStyle.alignment = TextAnchor.MiddleCenter;
    guiStyle.normal.textColor = pubvar.mycolor6;
    GUI.Label(new Rect(pubvar.deltaW, 155, pubvar.baseW, 45), pubvar.StrTable[44], guiStyle);

    // 選擇要那一種模式學習
    guiStyle2 = GUI.skin.button;
    // guiStyle2 refers to the skin's button style itself, so this size and left alignment also
    // apply to the six item buttons drawn with the default style.
    guiStyle2.fontSize = 32;
    guiStyle2.alignment = TextAnchor.MiddleLeft;
    // Captured before any tinting so each enabled button, and the exit button, get back the skin's
    // normal colour.
    Color defcolor = GUI.skin.button.normal.textColor;

    if (pubvar.toggleTxt[1] == true)
      GUI.skin.button.normal.textColor = defcolor;
    else
      GUI.skin.button.normal.textColor = Color.gray;

    // Buttons start at a quarter of baseW and are half its width, so they are centred, on rows 60
    // units apart from y 200 to 500. A click on a disabled item still records its index but loads
    // nothing.
    if (GUI.Button(new Rect(pubvar.deltaW + pubvar.baseW / 4, 200, pubvar.baseW / 2, 50), new GUIContent(myTxt[1], t1Icon))) {
      pubvar.anaSelectItem = 1;
      if (pubvar.toggleTxt[1])
        Application.LoadLevel("anaT1");
    }

    if (pubvar.toggleTxt[2] == true)
      GUI.skin.button.normal.textColor = defcolor;
    else
      GUI.skin.button.normal.textColor = Color.gray;
    if (GUI.Button(new Rect(pubvar.deltaW + pubvar.baseW / 4, 260, pubvar.baseW / 2, 50), new GUIContent(myTxt[2], t2Icon))) {
      pubvar.anaSelectItem = 2;
      if (pubvar.toggleTxt[2])
        Application.LoadLevel("anaT2");
    }

    if (pubvar.toggleTxt[3] == true)
      GUI.skin.button.normal.textColor = defcolor;
    else
      GUI.skin.button.normal.textColor = Color.gray;
    if (GUI.Button(new Rect(pubvar.deltaW + pubvar.baseW / 4, 320, pubvar.baseW / 2, 50), new GUIContent(myTxt[3], t3Icon))) {
      pubvar.anaSelectItem = 3;
      if (pubvar.toggleTxt[3])
        Application.LoadLevel("anaT3");
    }

    if (pubvar.toggleTxt[4] == true)
      GUI.skin.button.normal.textColor = defcolor;
    else
      GUI.skin.button.normal.textColor = Color.gray;
    if (GUI.Button(new Rect(pubvar.deltaW + pubvar.baseW / 4, 380, pubvar.baseW / 2, 50), new GUIContent(myTxt[4], t3Icon))) {
      pubvar.anaSelectItem = 4;
      if (pubvar.toggleTxt[4])
        Application.LoadLevel("anaT4");
    }

    if (pubvar.toggleTxt[5] == true)
      GUI.skin.button.normal.textColor = defcolor;
    else
      GUI.skin.button.normal.textColor = Color.gray;
    if (GUI.Button(new Rect(pubvar.deltaW + pubvar.baseW / 4, 440, pubvar.baseW / 2, 50), new GUIContent(myTxt[5], t3Icon))) {
      pubvar.anaSelectItem = 5;
      if (pubvar.toggleTxt[5])
        Application.LoadLevel("anaT5");
    }

    if (pubvar.toggleTxt[6] == true)
      GUI.skin.button.normal.textColor = defcolor;
    else
      GUI.skin.button.normal.textColor = Color.gray;
    if (GUI.Button(new Rect(pubvar.deltaW + pubvar.baseW / 4, 500, pubvar.baseW / 2, 50), new GUIContent(myTxt[6], t3Icon))) {
      pubvar.anaSelectItem = 6;
      if (pubvar.toggleTxt[6])
        Application.LoadLevel("anaT6");
    }

    #region 離開按鈕
    // Restoring matters beyond this frame: defcolor is read from the skin each frame, so leaving
    // item 6 gray would make gray the captured default next time.
    GUI.skin.button.normal.textColor = defcolor;
    guiStyle2.alignment = TextAnchor.MiddleCenter;
    if (GUI.Button(new Rect(pubvar.deltaW + 412, 625, 200, 50), pubvar.StrTable[0], guiStyle2)) { // 登出
      pubvar.MyYNdiag = true;
    }


    if (pubvar.MyYNdiag) {              // 詢問是否真的要離開
      pubvar.myMsg = pubvar.StrTable[168];
      shared.myDrawYNWin();
    }

    // The flag is cleared before loading so one confirmation triggers one scene change.
    if (pubvar.MyYesBtn) {
      pubvar.MyYesBtn = false;
      Application.LoadLevel("LearnMain");
    }
    #endregion
    pubvar.LowTitle2(guiStyle);
  }

} // 程式結尾
