using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CopyrightScene : MonoBehaviour {

  public Texture gladTexture;
  public Texture PVQCTexture;
  public Texture specIcon;
  public Texture p2Texture;
  public Texture QRpub;
  public Texture QRWeChat;
  public GUISkin testGUIskin;
  private pubvar shared = new pubvar();
  private GUIStyle guiStyle = new GUIStyle();        // 基礎樣式
  private GUIStyle guiStyle2 = new GUIStyle();       // 基礎樣式
  private string myMsg3;
  private int ttflag;

  // Use this for initialization
  void Start() {
    shared.AdjScale();
    myMsg3 = string.Empty;

    // pubvar.myMsg is the shared message string, so this scene overwrites it and the back button
    // empties it before leaving.
    pubvar.myMsg = pubvar.myTitle + pubvar.StrTable[57] + "\n" + pubvar.myTitle2 + "\nhttp://www.sampleedu.example\nWeChat ID:SampleEdu-China";
    pubvar.myMsg += "\nEmail: service@sampleedu.example";
    myMsg3 = "Copyright © 2013~" + pubvar.VerStr.Substring(8, 4) + " All rights reserved.\n" +
    pubvar.myCmpNm + "(Sample Education Systems) Inc.\n" + pubvar.VerStr;

    // Both buttons are drawn only while ttflag is 1, which Start sets at once.
    ttflag = 1;
  }

  IEnumerator myWait() {
    yield return new WaitForSeconds(5.0f);
    ttflag = 1;
  }

  void OnApplicationQuit() {              // Override the Application.CancelQuit
    if (pubvar.LoginSuccessFlag == 1)
      Application.CancelQuit();
  }

  // Update is called once per frame
  void Update() {

  }

  void Awake() {

  }

  void OnGUI() {
    GUIUtility.ScaleAroundPivot(pubvar.scale, pubvar.pivotPoint);

    GUI.skin = testGUIskin;       // 全域設定 好像每個地方都要設定

    GUI.DrawTexture(new Rect(pubvar.deltaW, 0, pubvar.baseW, pubvar.baseH), p2Texture);          // 背景圖
    GUI.DrawTexture(new Rect(pubvar.deltaW + 910, 70, 60, 60), specIcon);                       // 列印標誌

    // copy right
    GUI.DrawTexture(new Rect(pubvar.deltaW + 800, 170, 134, 72), PVQCTexture, ScaleMode.ScaleToFit);   // PVQC-v3
    GUI.DrawTexture(new Rect(pubvar.deltaW + 640, 280, 130, 140), QRpub, ScaleMode.ScaleToFit);   // QR-code
    GUI.DrawTexture(new Rect(pubvar.deltaW + 800, 280, 130, 140), QRWeChat, ScaleMode.ScaleToFit);   // WeChat

    guiStyle.alignment = TextAnchor.MiddleLeft;
    guiStyle.fontSize = 32;
    guiStyle.normal.textColor = pubvar.myTitleColor;
    guiStyle.wordWrap = false;
    GUI.Label(new Rect(pubvar.deltaW + 240, 50, 600, 100), pubvar.myTitle + pubvar.StrTable[57], guiStyle);

    guiStyle.fontSize = 36;
    guiStyle.alignment = TextAnchor.UpperLeft;
    guiStyle.normal.textColor = pubvar.mycolor6;
    guiStyle.wordWrap = true;
    GUI.Label(new Rect(pubvar.deltaW + 70, 160, pubvar.baseW - 80, 610), pubvar.myMsg, guiStyle);

    guiStyle.fontSize = 28;
    GUI.Label(new Rect(pubvar.deltaW + 70, 495, pubvar.baseW - 80, 610), myMsg3, guiStyle);
    // guiStyle2 aliases the skin's button style, so the font size set next changes that style for
    // every button drawn with this skin.
    guiStyle2 = GUI.skin.button;
    guiStyle2.fontSize = 32;

    if ((ttflag == 1) && GUI.Button(new Rect(pubvar.deltaW + 208, 625, 200, 50), pubvar.StrTable[0], guiStyle2)) {
      pubvar.myMsg = string.Empty;
      if (pubvar.LoginSuccessFlag == 1)
        Application.LoadLevel("LearnMain");
      else
        Application.LoadLevel("MainScene");
    }

    if ((ttflag == 1) && GUI.Button(new Rect(pubvar.deltaW + 616, 625, 200, 50), pubvar.StrTable[33], guiStyle2)) {      // 離開
      pubvar.LoginSuccessFlag = 0;
      Application.Quit();
    }
    pubvar.LowTitle2(guiStyle);
  }

} // 程式結尾
