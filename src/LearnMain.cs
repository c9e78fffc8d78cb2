/*
 * Shows the course-setup screen for a word list: the learner chooses a course size and a course
 * number, and the start button picks that course's word ids and loads the LearnSpell scene. Start
 * prepares scaling, button text, an online login coroutine and the course text saved in
 * PlayerPrefs. OnGUI runs every GUI event. Each time, it recomputes the course count from
 * pubvar.myint and pubvar.myk and clamps the typed course number. pickNewWords turns the chosen
 * course into pubvar.mypick.pwid and pubvar.numWdLearn for the next scene. Pausing saves through
 * LoginOnline when logged in and quits otherwise.
 */
using UnityEngine;
using System;

public class LearnMain : MonoBehaviour {

    public GUISkin testGUIskin;
    private string xy1, startBtnTxt;
    private string StrOfCourse;
    private int totalcourse,numOfCourse;
    private float parsedCourse;
   
    public Texture specIcon;
    public Texture p2Texture;
    pubvar shared = new pubvar();
    myLogin xlogin = new myLogin();

    GUIStyle guiStyle = new GUIStyle(); 
    GUIStyle guiStyle2 = new GUIStyle();
    void Start() {
      pubvar.myScreenW = Screen.width;
      shared.AdjScale();

      // Both texts come from the shared string table. startBtnTxt is swapped for entry 124 when a
      // chosen course yields no words.
      startBtnTxt = pubvar.StrTable[122]; xy1 = pubvar.StrTable[123];
		  StartCoroutine(shared.LoginOnline(pubvar.numOnLine.ToString()));
      // Clears columns 0 to 6 of all three pubvar.oxs rows before any test scene writes into them.
      for (int i = 0; i <= 6; i++) { pubvar.oxs[0, i]=0; pubvar.oxs[1, i]=0;pubvar.oxs[2, i]=0; }
      // Only the text form is loaded here. OnGUI parses it into numOfCourse on every pass, so
      // numOfCourse stays unset until the first GUI event.
      StrOfCourse = PlayerPrefs.GetInt("numOfCourse").ToString();
    }
    /// <summary>
    /// Quitting is cancelled while pubvar.LoginSuccessFlag is 1.
    /// </summary>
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
      GUI.DrawTexture(new Rect(pubvar.deltaW + 910, 70, 60, 60), specIcon);
      guiStyle.alignment = TextAnchor.MiddleCenter; guiStyle.fontSize = 28; guiStyle.wordWrap = false; guiStyle.normal.textColor = pubvar.myTitleColor;
      GUI.Label(new Rect(pubvar.deltaW + 250, 55, 600, 40), pubvar.myTitle + pubvar.StrTable[57], guiStyle);
      guiStyle.fontSize = 40; guiStyle.alignment = TextAnchor.MiddleLeft;
      if (GUI.Button(new Rect(pubvar.deltaW + 45, 625, 200, 50), startBtnTxt)) {
        // The course size and course number are persisted before leaving, and Start restores the
        // course number on the next visit.
        PlayerPrefs.SetInt("numWdLearn", pubvar.myk); PlayerPrefs.SetInt("numOfCourse", numOfCourse);
        // pickNewWords recomputes pubvar.numWdLearn, so the value set just before is only a
        // starting point. Only a non-empty pick moves on to LearnSpell.
        pubvar.numWdLearn = pubvar.myk; pickNewWords(); if (pubvar.numWdLearn > 0) { pubvar.NewOrOld = false;
        Application.LoadLevel("LearnSpell"); } else { startBtnTxt = pubvar.StrTable[124]; }
      }
      guiStyle.normal.textColor = pubvar.mycolor4;
      GUI.Label(new Rect(pubvar.deltaW + 40, 240, pubvar.myScreenW/4, 40), pubvar.StrTable[173] + (pubvar.myint - 1).ToString() , guiStyle);
      // Forces a course size of 10 when it is zero or negative, which keeps the division on the
      // next line from dividing by zero.
      if (pubvar.myk <= 0) { pubvar.myk = 10; }
		  // This is a ceiling division over myint-1 entries. For example, myint 101 and myk 30
		  // give 100/30 = 3.33, which rounds up to 4 courses.
		  totalcourse = (int)System.Math.Ceiling((decimal)(pubvar.myint-1) / pubvar.myk);
		  GUI.Label(new Rect(pubvar.deltaW + 40, 290, pubvar.myScreenW / 4, 40), pubvar.StrTable[174] + pubvar.myk + pubvar.StrTable[175] + totalcourse.ToString() + pubvar.StrTable[176], guiStyle);
		  // The scrollbar uses a thumb size of 30, a left value of 10 and a right value of
		  // (myint-1)/5+31. The float it returns is truncated to an int course size.
		  pubvar.myk = (int)GUI.HorizontalScrollbar(new Rect(pubvar.deltaW + 40, 340, pubvar.baseW-80, 40), pubvar.myk, 30f, 10f, (pubvar.myint - 1)/5+31);
      GUI.Label(new Rect(pubvar.deltaW + 40, 390, pubvar.myScreenW/4, 70), pubvar.StrTable[177], guiStyle);
      guiStyle2 = GUI.skin.textField; guiStyle2.fontSize = 50; guiStyle2.alignment = TextAnchor.MiddleCenter; guiStyle2.hover.textColor = pubvar.mycolor6;
      // This is a first clamp on the stored number. The parse below sets numOfCourse again from
      // the text on every pass.
      if (numOfCourse <= 0 || numOfCourse >= totalcourse) { numOfCourse = 1; }
      StrOfCourse = GUI.TextField(new Rect(pubvar.deltaW + 280, 390, 90, 70), StrOfCourse, guiStyle2);
			GUI.Label(new Rect(pubvar.deltaW + 370, 390, 30, 70), pubvar.StrTable[176]+"?", guiStyle);
			// Text that is not a number falls back to course 1.
			if (!float.TryParse(StrOfCourse, out parsedCourse)) { numOfCourse = 1; }  else {
			  // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
			  // value, so "3.7" becomes 4 and "2.5" becomes 2. The result is then clamped to
			  // 1..totalcourse; with 4 courses, "9" becomes 4.
			  numOfCourse = Convert.ToInt32(parsedCourse); if (numOfCourse <= 0) { numOfCourse = 1; }
			  if (numOfCourse > totalcourse) { numOfCourse = totalcourse; }
      }
      if (GUI.Button(new Rect(pubvar.deltaW + 779, 625, 200, 50), pubvar.StrTable[33])) {
        PlayerPrefs.SetInt("numWdLearn",pubvar.myk);
      	Application.LoadLevel("CopyrightScene");
      }
      pubvar.LowTitle2(guiStyle);
    }
    /// <summary>
    /// Copies consecutive word ids of the chosen course into pwid[1..]. For example, myk 10, course
    /// 3 and myint 26 give ids 21..25 in pwid[1..5] and numWdLearn 5.
    /// </summary>
    void pickNewWords() {
      int i, j; bool x=false;
      i = 1;
      pubvar.numWdLearn = pubvar.myk;
	    j = (numOfCourse-1) * pubvar.myk + 1;
      for (; j <= numOfCourse * pubvar.myk; j++) {
	      // Ids above myint-1 are past the list, so a short last course stops early.
	      if (j > pubvar.myint - 1) { break; }
		    pubvar.mypick.pwid[i++]=j; x = true;   //1..numWdLearn
		    if (i > pubvar.numWdLearn) break;
	    }
	    // The count is trimmed only when the loop reached the end of the list. A full course keeps
	    // numWdLearn equal to myk.
	    if (j >= pubvar.myint - 1) { pubvar.numWdLearn = i-1; }
      // With no id copied, numWdLearn becomes 0, and the start button then shows its alternate
      // text.
      if (!x) { pubvar.numWdLearn=0; }
    }
    void saveBeforeLogout() {
      // Flags the logout and stores the sum of learned and deleted counts as a checksum before
      // LoginOnline runs again.
      pubvar.WantToLogout = true; pubvar.checksum = pubvar.numWdLearned + pubvar.numWdDel;
			StartCoroutine(shared.LoginOnline(pubvar.numOnLine.ToString()));
    }
    void HandlePause() {
      if (pubvar.LoginSuccessFlag == 1) { saveBeforeLogout(); } else { Application.Quit(); }
    }
}
