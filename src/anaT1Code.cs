/*
 * Reviews test 1 answers word by word. For each picked word it shows its mydic.chnword entry, the
 * result drawn by pubvar.rightAndwrong and a button to hear its sound. Start moves to the first
 * item whose mypick.rightwrong flag is false. If no flag is false, the errors-only toggle is
 * switched off. The previous and next buttons call shared.moveNxtPre with the toggle state and
 * then step pubvar.xitem within 1..numWdLearn. X1test reloads the display text after each step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class anaT1Code : MonoBehaviour {
    static AudioClip mySound;
    public GUISkin testGUIskin;
    /// <summary>
    /// xitembase is added as an offset to every item index. allO records that every reviewed flag
    /// was true.
    /// </summary>
    int xitembase; bool allO;
    public Texture specIcon;
    public Texture p2Texture;
    public Texture t1Icon;
   
    public Texture btn2Texture;
    public string stringOfKeyin;
    public Texture btnTexture;
    AudioSource xaudio; 
    string soundFile; 
    int testnum = 1;
    string btnTxt;
    pubvar shared = new pubvar(); 
    GUIStyle guiStyle = new GUIStyle(); GUIStyle guiStyle2 = new GUIStyle(); GUIStyle guiStyle4 = new GUIStyle();
    private bool toggleErrOnly = true;
    void Start() {
      pubvar.myScreenW = Screen.width;
      shared.AdjScale();
      pubvar.xitem = 1; pubvar.xEnd=false;
      int i=1;
      // Stops at the first item whose rightwrong flag is false.
      for (; i <= pubvar.numWdLearn; i++) { if (!pubvar.mypick.rightwrong[i+xitembase]) { pubvar.xitem=i; break; } }
      // i only reaches numWdLearn+1 when the loop never broke. For example, 10 words that are all
      // flagged true leave i at 11.
      if (i == pubvar.numWdLearn + 1) { allO = true; }
      if (allO) { toggleErrOnly = false; pubvar.xitem = 1; } else { toggleErrOnly=true; }
      X1test();
    }
    /// <summary>
    /// Quitting is always cancelled while this scene runs.
    /// </summary>
    void OnApplicationQuit() { Application.CancelQuit(); }
    // Update is called once per frame
    void Update() {}
    void Awake() {
    }
    void OnGUI() {
      // itx maps the current item onto the mypick arrays through the offset.
      int itx=pubvar.xitem+xitembase;
      GUIUtility.ScaleAroundPivot(pubvar.scale, pubvar.pivotPoint);
      GUI.skin = testGUIskin;
      GUI.DrawTexture(new Rect(pubvar.deltaW, 0, pubvar.baseW, pubvar.baseH), p2Texture);
      GUI.DrawTexture(new Rect(pubvar.deltaW+910, 70, 60, 60), specIcon);
      guiStyle.alignment = TextAnchor.MiddleCenter; guiStyle.fontSize = 28; guiStyle.normal.textColor = pubvar.myTitleColor;
      GUI.Label(new Rect(pubvar.deltaW + 250, 55, 600, 40), pubvar.myTitle+pubvar.StrTable[57], guiStyle);
      GUI.DrawTexture(new Rect(pubvar.deltaW+280, 105, 40, 40), t1Icon);
      guiStyle.fontSize = 36; guiStyle.alignment = TextAnchor.MiddleLeft;
      GUI.Label(new Rect(pubvar.deltaW+330, 105, 550, 40), pubvar.testTitles[testnum], guiStyle);
      guiStyle.normal.textColor = pubvar.mycolor6;
      pubvar.TheXitem(40, 560, guiStyle);

      guiStyle.fontSize = 30; guiStyle.alignment = TextAnchor.MiddleCenter; 
      guiStyle4 = GUI.skin.toggle; guiStyle4.fontSize=32; guiStyle4.alignment=TextAnchor.MiddleLeft;
      // Passed to moveNxtPre on each step. Start turns it on when any item is flagged false.
      toggleErrOnly = GUI.Toggle(new Rect(pubvar.deltaW+(float)pubvar.baseW/2, 560, 40, 40), toggleErrOnly, pubvar.StrTable[46], testGUIskin.customStyles[0]);
      guiStyle2 = GUI.skin.button; guiStyle2.fontSize = 32;   guiStyle2.alignment = TextAnchor.MiddleCenter;
      Event e= Event.current;
      if (GUI.Button(new Rect(pubvar.deltaW+534,625,200,50), btnTexture, guiStyle2) || (e.type==EventType.keyDown) && (e.keyCode==KeyCode.F10)) { 
	      soundFile=pubvar.mydic.fn[pubvar.mypick.pwid[itx]]; StartCoroutine(PlaySingleSound(soundFile));
	  	}
      guiStyle.normal.textColor = pubvar.mycolor3; 
      guiStyle.fontSize = pubvar.dynamicfontsize(pubvar.xtarget); guiStyle.alignment = TextAnchor.UpperLeft;
      GUI.Label(new Rect(pubvar.deltaW+40, 150, pubvar.baseW-65, 300), pubvar.xtarget, guiStyle);
      guiStyle.alignment = TextAnchor.MiddleCenter; 
      guiStyle.normal.textColor = pubvar.mycolor6;
      pubvar.rightAndwrong(40, 300, testnum, itx, guiStyle); 
      guiStyle2 = GUI.skin.button; guiStyle2.alignment = TextAnchor.MiddleCenter;
      btnTxt = pubvar.xitem>1?pubvar.StrTable[52]:pubvar.StrTable[53];
      if (pubvar.xitem>1) {
		  	if (GUI.Button(new Rect(pubvar.deltaW+45,625,200,50), btnTxt, guiStyle2)) {
          // moveNxtPre runs first, and the decrement then uses xitem as that call left it, never
          // going below 1.
          shared.moveNxtPre(-1, toggleErrOnly, xitembase);
          if (pubvar.xitem > 1) { pubvar.xitem --;  X1test(); }
			  }
		  }
      btnTxt = pubvar.xitem<pubvar.numWdLearn?pubvar.StrTable[54]:pubvar.StrTable[55];
      // The next button appears only when an answer is recorded for the following slot, or on the
      // last item, where it carries the alternate label.
      if (pubvar.mypick.youranswer[itx+1] != null || pubvar.xitem==pubvar.numWdLearn) { 
	      if (GUI.Button(new Rect(pubvar.deltaW+290,625,200,50), btnTxt, guiStyle2)) {
          shared.moveNxtPre(1, toggleErrOnly, xitembase);
          // The increment stops at numWdLearn, so the last item only calls moveNxtPre.
          if (pubvar.xitem < pubvar.numWdLearn) { pubvar.xitem ++; X1test(); }
		  }
	  	}
      if (GUI.Button(new Rect(pubvar.deltaW+779,625,200,50), pubvar.StrTable[0], guiStyle2)) { Application.LoadLevel("anasel"); }
      pubvar.LowTitle2(guiStyle);
    }
    void X1test() {
      int itx=pubvar.xitem+xitembase;
      // Reads the dictionary entries for the picked id of the current item.
      pubvar.xtarget=pubvar.mydic.chnword[pubvar.mypick.pwid[itx]];
      pubvar.xoopt1=pubvar.mydic.engword[pubvar.mypick.pwid[itx]];
    }
    /// <summary>
    /// Unlike LearnSpell, this version takes the file name directly and adds a temporary
    /// AudioSource that is destroyed once the clip length has passed.
    /// </summary>
    IEnumerator PlaySingleSound(string ysoundFile) {
      AudioSource yaudio = (AudioSource) gameObject.AddComponent("AudioSource");
   	  yaudio.clip = (AudioClip)Resources.Load("voices/" + ysoundFile); yaudio.Play(); yield return new WaitForSeconds(yaudio.clip.length); Destroy(yaudio);
    }
}
