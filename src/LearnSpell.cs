/*
 * Runs a spelling drill. The learner sees one entry and hears its sound, then types the matching
 * mydic.engword entry until it has been entered correctly numOfTimes times. Each word comes from
 * pubvar.myoptions[0] after shared.LearnGenItems(true) returns true. When that call returns false
 * the drill ends through shared.EndofTestX. OnGUI draws the prompt, a repeat-count scrollbar, the
 * input field and navigation buttons. Submitting goes through modifyoxs, which counts correct
 * answers, replays the sound and advances to the next word. Sounds are played by PlaySingleSound,
 * which builds a temporary AudioSource for each request.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class LearnSpell : MonoBehaviour {
    public Texture specIcon;
    public Texture p2Texture;
    public GUISkin testGUIskin;
    public string stringOfKeyin;
    public Texture btnTexture;
    public Texture btn2Texture;
    AudioSource xaudio; string soundFile; int testnum = 1;
    string answerMsg, xy2, keyinTxt; public int numOfTimes; 
    public int numOfOKAnswer;
    pubvar shared = new pubvar(); myLogin xlogin = new myLogin();
    GUIStyle guiStyle = new GUIStyle(); GUIStyle guiStyle2 = new GUIStyle();

    void Start() {
      pubvar.myScreenW = Screen.width;
      shared.AdjScale();
      // Each word must be answered correctly 3 times by default. The scrollbar in OnGUI can change
      // this.
      numOfTimes = 3;
      numOfOKAnswer = 0;
      // Resets the item counter, the three oxs cells for this test's column and the end flag
      // before the first word is generated.
      pubvar.xitem = 0; pubvar.oxs[0, testnum] = 0; pubvar.oxs[1, testnum] = 0; pubvar.oxs[2, testnum] = 0; pubvar.xEnd = false;
      // Only a successful item generation loads a word and plays its sound; otherwise the prompt
      // stays as it was.
      if (shared.LearnGenItems(true)) { X1test(); }
      answerMsg = string.Empty;
    }
    void OnApplicationQuit() { if (pubvar.LoginSuccessFlag == 1) { Application.CancelQuit(); } }
    void OnApplicationPause(bool pauseStatus) { if (pauseStatus) { HandlePause(); } }
    void OnApplicationFacus(bool hasFocus) { if (hasFocus) { HandlePause(); } }
    // Update is called once per frame
    void Update() {}
    void Awake() {
    }
    void OnGUI() {
      GUIUtility.ScaleAroundPivot(pubvar.scale, pubvar.pivotPoint);
      GUI.skin = testGUIskin;
      GUI.DrawTexture(new Rect(pubvar.deltaW, 0, pubvar.baseW, pubvar.baseH), p2Texture);
      GUI.DrawTexture(new Rect(pubvar.deltaW+910, 70, 60, 60), specIcon);
      guiStyle.alignment = TextAnchor.MiddleCenter; guiStyle.fontSize = 28; guiStyle.wordWrap = false; guiStyle.normal.textColor = pubvar.myTitleColor;
      GUI.Label(new Rect(pubvar.deltaW + 250, 55, 600, 40), pubvar.myTitle+pubvar.StrTable[57], guiStyle);
      GUI.Label(new Rect(pubvar.deltaW + 250, 105, 600, 40), pubvar.StrTable[132], guiStyle);
      // Passes 0 to shared.ResetAllmyWin.
      if (GUI.Button(new Rect(pubvar.deltaW+pubvar.baseW-100, 200, 60, 40), btn2Texture, testGUIskin.customStyles[1])) { shared.ResetAllmyWin(0); }
      // With thumb size 1 and a range of 1 to 11, the truncated value runs from 1 to 10
      // repetitions.
      numOfTimes = (int)GUI.HorizontalScrollbar(new Rect(pubvar.deltaW+40, 550, pubvar.myScreenW / 2 - 5, 40), numOfTimes, 1f, 1f, 11f);
	    // Each navigation button calls shared.myCloseWin before loading its scene.
	    if (GUI.Button(new Rect(pubvar.deltaW+45, 625, 200, 50), pubvar.StrTable[115])) { shared.myCloseWin(); Application.LoadLevel("LearnListen"); }
  	  if (GUI.Button(new Rect(pubvar.deltaW+290, 625, 200, 50), pubvar.StrTable[121])) { shared.myCloseWin(); Application.LoadLevel("selecttestScene"); }
      if (GUI.Button(new Rect(pubvar.deltaW+779, 625, 200, 50), pubvar.StrTable[0])) { shared.myCloseWin(); Application.LoadLevel("LearnMain"); }
      Event e= Event.current;
      // Either the sound button or the F10 key replays the current word's sound.
      if (GUI.Button(new Rect(pubvar.deltaW+779, 550, 200, 50), btnTexture) || (e.type==EventType.keyDown) && (e.keyCode==KeyCode.F10)) { StartCoroutine(PlaySingleSound(0)); } 
      guiStyle.wordWrap=true; guiStyle.alignment = TextAnchor.UpperLeft; guiStyle.fontSize = 32; guiStyle.normal.textColor = Color.black; 
      GUI.Label(new Rect(pubvar.deltaW+40, 150, pubvar.myScreenW - 5, 60), pubvar.xoopt1, guiStyle);
      guiStyle.fontSize = 32;
      GUI.Label(new Rect(pubvar.deltaW+40, 220, pubvar.myScreenW - 200, 200), pubvar.xtarget, guiStyle);
      guiStyle.wordWrap=false; guiStyle.normal.textColor = Color.black; guiStyle.fontSize = 32;    
	    // Shows typed length over target length, then the item counter and the required
	    // repetitions.
	    keyinTxt = pubvar.StrTable[133]+stringOfKeyin.Length+"/"+pubvar.xoopt1.Length+pubvar.StrTable[134]+pubvar.xitem+pubvar.StrTable[135]+numOfTimes;
	    GUI.Label(new Rect(pubvar.deltaW+40, 420, pubvar.baseW, 32), keyinTxt, guiStyle);
	    guiStyle2 = GUI.skin.textField; guiStyle2.fontSize = 50; guiStyle2.alignment = TextAnchor.MiddleLeft; guiStyle2.hover.textColor = pubvar.mycolor6;
      // Switches the field background between pubvar.aa1 for empty input and pubvar.aa2 once text
      // has been typed.
      if (stringOfKeyin == string.Empty) {
        guiStyle2.normal.background = pubvar.aa1;
      } else {
        guiStyle2.normal.background = pubvar.aa2;
      }
      // Input is hidden once the drill has ended.
      if (!pubvar.xEnd) { 
      	stringOfKeyin = GUI.TextField(new Rect(pubvar.deltaW+30, 460, pubvar.baseW-60, 70), stringOfKeyin, guiStyle2);
      	// Any event carrying Command or Control clears the typed text.
      	if (Event.current.command || Event.current.control) { stringOfKeyin = String.Empty; } 
      }
	    GUI.Label(new Rect(pubvar.deltaW+685, 420, 300, 40), answerMsg, guiStyle);
      guiStyle2 = GUI.skin.button; guiStyle2.fontSize = 32; guiStyle2.alignment = TextAnchor.MiddleCenter;
	    if (!pubvar.xEnd) { 
	      // The button or the Return key submits. Empty input is ignored, and the field is cleared
	      // either way.
	      if (GUI.Button(new Rect(pubvar.deltaW+534,625,200,50), pubvar.StrTable[142], guiStyle2) || e.keyCode==KeyCode.Return) {
		      if (stringOfKeyin != string.Empty && !pubvar.xEnd) { modifyoxs(testnum,1,stringOfKeyin); }
          stringOfKeyin = string.Empty;
        }
      }
      if (!pubvar.xEnd) { keyinTxt = pubvar.StrTable[136]; }
      shared.myDrawWin();
      pubvar.LowTitle2(guiStyle);
    }
    /// <summary>
    /// Sets the displayed prompt and the expected answer from the same dictionary index, then plays
    /// that word's sound.
    /// </summary>
    void X1test() {
      pubvar.xtarget = pubvar.mydic.chnword[pubvar.myoptions[0]];
      pubvar.xoopt1 = pubvar.mydic.engword[pubvar.myoptions[0]];
      StartCoroutine(PlaySingleSound(0));
    }
    /// <summary>
    /// Matching is exact string equality, so case and spaces must agree. A wrong answer only
    /// changes the message; it does not reset the correct count.
    /// </summary>
    void modifyoxs(int tt, int x1, string y1) {
      if (pubvar.mydic.engword[pubvar.myoptions[0]] == y1) { numOfOKAnswer++; answerMsg = pubvar.StrTable[48];} else {answerMsg = pubvar.StrTable[137];}
      // While the count is below numOfTimes the same word is replayed for another try.
      if (numOfOKAnswer < numOfTimes) {  StartCoroutine(PlaySingleSound(0)); }
      if (numOfOKAnswer >= numOfTimes) { 
        // After the last required correct answer, a new item resets the count. If no new item is
        // available, the drill ends and input closes.
        if (shared.LearnGenItems(true)) { numOfOKAnswer = 0; X1test();}
        else { pubvar.xEnd = true; shared.EndofTestX(tt); }
      }
    }  
    /// <summary>
    /// whx indexes pubvar.myoptions to choose the sound file name.
    /// </summary>
    IEnumerator PlaySingleSound(int whx) {
      // A new AudioSource is added for each call, so repeated requests can overlap. Each source is
      // destroyed once its clip length has elapsed.
      AudioSource yaudio = (AudioSource) gameObject.AddComponent("AudioSource");
      string soundFile = pubvar.mydic.fn[pubvar.myoptions[whx]];
      yaudio.clip = (AudioClip)Resources.Load("voices/" + soundFile); yaudio.Play(); yield return new WaitForSeconds(yaudio.clip.length); Destroy(yaudio);
    }
    void saveBeforeLogout() {
      pubvar.WantToLogout = true; pubvar.checksum = pubvar.numWdLearned + pubvar.numWdDel;
	    StartCoroutine(shared.LoginOnline(pubvar.numOnLine.ToString()));
    }
    void HandlePause() {
      if (pubvar.LoginSuccessFlag == 1) { saveBeforeLogout(); } else { Application.Quit(); }
    }
}
