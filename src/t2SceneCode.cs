/*
 * Runs test 2, a four-choice test: the prompt is the mydic.engword of the target index
 * myoptions[0], and the choices are the chnword entries of myoptions[1] to [4]. Start resets the
 * counters as test 1 does and fills the first item through GenItems and X2test. A choice is made
 * with its button or with keys 1 to 4 on the main row or keypad. modifyoxs scores it by comparing
 * dictionary indices and stores it in the shared pick record at an offset given by xitembase. It
 * then loads the next item or ends the test.
 */
using UnityEngine;
using System.Collections;
using System;
public class t2SceneCode : MonoBehaviour {
	[NonSerialized] int			testnum					=2;

	public Texture				specIcon;
	public Texture				p2Texture;
	int							numDays;
	//
	public Texture				t2Icon;
	public Texture				btn2Texture;
	public GUISkin				testGUIskin;
	// for TextField, focused and unfocused
	public string 				stringOfKeyin;			// user's typing
	public Texture				btnTexture;				// for sound button
	//
	string						xy1, jumpBtnTxt;

	pubvar						shared			=new pubvar();


	// UI 
	GUIStyle					guiStyle			=new GUIStyle();
	GUIStyle					guiStyle2			=new GUIStyle();
	GUIStyle					guiStyle3			=new GUIStyle();
	/// <summary>
	/// Offset into the mypick arrays, computed once when the component is created from
	/// pubvar.mypicknum at that moment; with mypicknum 10, item 0 is stored in slot 9.
	/// </summary>
	int							xitembase		=	1*(pubvar.mypicknum-1);

	//----------------
	void Start() {
		pubvar.myScreenW	=Screen.width;
		shared.AdjScale();
		//
		pubvar.xitem				=0;
		pubvar.oxs[0,testnum]		=0;
		pubvar.oxs[1,testnum]		=0;
		pubvar.oxs[2,testnum]		=0;
		pubvar.xEnd					=false;
		if(shared.GenItems()==true) {
			X2test();
		}
		pubvar.timeRemaining		=pubvar.timeLimit[testnum];
		pubvar.MyMsgBox				=true;
	}

	//=======================================
	void OnApplicationQuit() {
		// Every quit request is cancelled here, whatever the login state.
		Application.CancelQuit();		// the iOS pause policy		
	}	
	void Update() {
	}
	void Awake() {
	}
	void OnGUI() {
		GUIUtility.ScaleAroundPivot(pubvar.scale, pubvar.pivotPoint);
		GUI.skin						=testGUIskin;
		GUI.DrawTexture(new Rect(pubvar.deltaW,0f,pubvar.baseW,pubvar.baseH), p2Texture   ); 
		GUI.DrawTexture(new Rect(10f+pubvar.deltaW+900f,70f,60f,60f), specIcon   ); 
		guiStyle.richText				=true;
		guiStyle.alignment				=TextAnchor.MiddleCenter;
		guiStyle.fontSize				=28;
		guiStyle.normal.textColor		=pubvar.myTitleColor;
		GUI.Label(new Rect(pubvar.deltaW+250f,55f,600f,40f),pubvar.myTitle+pubvar.StrTable[57],guiStyle);
		//
		GUI.DrawTexture(new Rect(pubvar.deltaW+300f,105f,40f,40f), t2Icon   ); 
		guiStyle.fontSize				=36;
		guiStyle.alignment				=TextAnchor.MiddleLeft;
		GUI.Label(new Rect(pubvar.deltaW+350f,105f,550f,40f),pubvar.testTitles[testnum],guiStyle);
		//
		guiStyle.alignment				=TextAnchor.MiddleCenter;
		guiStyle.wordWrap				=true;
		guiStyle.fontSize				=32;
		Event			e						=Event.current;
		// play the word on the button: pronunciation
		if( GUI.Button(new Rect(pubvar.deltaW+616f,625f,200f,50f), btnTexture )
		    	|| (e.type == EventType.keyDown
		    	&& e.keyCode == KeyCode.F10)) {
			StartCoroutine(PlaySingleSound(0));
		}
		//
		guiStyle.alignment				=TextAnchor.UpperLeft;
		guiStyle.normal.textColor		=pubvar.mycolor2;
		GUI.Label(new Rect(pubvar.deltaW+40f,160f,pubvar.baseW-200f,36f),"Question:",guiStyle);
		//
		guiStyle.normal.textColor		=pubvar.mycolor6;
		guiStyle.fontSize				=32;
		GUI.Label(new Rect(pubvar.deltaW+40f,202f,pubvar.baseW-200f,100f),pubvar.xtarget,guiStyle);
		//
		if(GUI.Button(new Rect(pubvar.deltaW+pubvar.baseW-100f,200f,60f,40f), btn2Texture, testGUIskin.customStyles[1]))  {
			shared.ResetAllmyWin(0);
		}
		if(GUI.Button(new Rect(pubvar.deltaW+pubvar.baseW-100f,300f,60f,40f), btn2Texture, testGUIskin.customStyles[1]))  {
			shared.ResetAllmyWin(1);
		}
		if(GUI.Button(new Rect(pubvar.deltaW+pubvar.baseW-100f,345f,60f,40f), btn2Texture, testGUIskin.customStyles[1]))  {
			shared.ResetAllmyWin(2);
		}
		if(GUI.Button(new Rect(pubvar.deltaW+pubvar.baseW-100f,390f,60f,40f), btn2Texture, testGUIskin.customStyles[1]))  {
			shared.ResetAllmyWin(3);
		}
		if(GUI.Button(new Rect(pubvar.deltaW+pubvar.baseW-100f,435f,60f,40f), btn2Texture, testGUIskin.customStyles[1]))  {
			shared.ResetAllmyWin(4);
		}
		//
		guiStyle3					=GUI.skin.button;
		guiStyle3.fontSize				=36;
		guiStyle3.alignment				=TextAnchor.MiddleLeft;
		guiStyle.wordWrap				=false;
		//
		GUI.Label(new Rect(pubvar.deltaW+35f,300f,65f,40f),"1.",guiStyle);
		// Keys count only on keyDown, so releasing the key does not pick the option a second time.
		if(GUI.Button(new Rect(pubvar.deltaW+65f,300f,pubvar.baseW-170f,40f), pubvar.xoopt1, testGUIskin.customStyles[1])  
		     || (e.type == EventType.keyDown && (e.keyCode == KeyCode.Alpha1 || e.keyCode == KeyCode.Keypad1))) {
			// The xEnd check stops any further scoring once GenItems has run out of items.
			if(pubvar.xEnd==false) {
				modifyoxs(testnum, 1);						
			}
		}
		//
		GUI.Label(new Rect(pubvar.deltaW+35f,345f,65f,40f),"2.",guiStyle);
		if(GUI.Button(new Rect(pubvar.deltaW+65f,345f,pubvar.baseW-170f,40f), pubvar.xoopt2, testGUIskin.customStyles[1])  
		     || (e.type == EventType.keyDown && (e.keyCode == KeyCode.Alpha2 || e.keyCode == KeyCode.Keypad2))) {
			if(pubvar.xEnd==false) {
				modifyoxs(testnum, 2);			
			}
		}
		//
		GUI.Label(new Rect(pubvar.deltaW+35f,390f,65f,40f),"3.",guiStyle);
		if(GUI.Button(new Rect(pubvar.deltaW+65f,390f,pubvar.baseW-170f,40f), pubvar.xoopt3, testGUIskin.customStyles[1])  
		     || (e.type == EventType.keyDown && (e.keyCode == KeyCode.Alpha3 || e.keyCode == KeyCode.Keypad3))) {
			if(pubvar.xEnd==false) {
				modifyoxs(testnum, 3);			
			}
		}
		GUI.Label(new Rect(pubvar.deltaW+35f,435f,65f,40f),"4.",guiStyle);
		if(GUI.Button(new Rect(pubvar.deltaW+65f,435f,pubvar.baseW-170f,40f), pubvar.xoopt4, testGUIskin.customStyles[1])  
		     || (e.type == EventType.keyDown && (e.keyCode == KeyCode.Alpha4 || e.keyCode == KeyCode.Keypad4))) {
			if(pubvar.xEnd==false) {
				modifyoxs(testnum, 4);			
			}
		}
		//
		shared.showRightWrong(410, 500, testnum,guiStyle,numDays);
		//
		jumpBtnTxt															=shared.CngBtnTxt(testnum);
		guiStyle2															=GUI.skin.button;
		guiStyle2.fontSize													=32;
		guiStyle2.alignment													=TextAnchor.MiddleCenter;
		// Jump button: while the test runs, the first press raises MyYNdiag; JmpNxtTstScn is
		// called either way with this test number.
		if( GUI.Button(new Rect(pubvar.deltaW+208f,625f,200f,50f), jumpBtnTxt,  
		               guiStyle2))
		{
			if(pubvar.xEnd==false && pubvar.MyYNdiag==false) {
				pubvar.MyYNdiag					=	true;
			}
			shared.JmpNxtTstScn(testnum);
		}
		// for confirmation
		if(pubvar.xEnd==false && pubvar.MyYNdiag==true) {
			// While the test runs with the flag up, the confirmation window is drawn on every GUI
			// event; MyYesBtn then triggers the jump below.
			pubvar.myMsg					=	pubvar.StrTable[155];
			shared.myDrawYNWin();
		}
		if(pubvar.MyYesBtn==true) {
			shared.JmpNxtTstScn(testnum);
		}
		pubvar.LowTitle2(guiStyle);		// always last, it blocks graphic events happening under it
	}	//======================= end of OnGUI

	//
	// each testnum will determine this section also.
	//
	void X2test() {
		// myoptions[5] goes into tx, where test 1 stores the test number instead.
		pubvar.xtarget						=	pubvar.mydic.engword[pubvar.myoptions[0]];
		pubvar.xoopt1					=	pubvar.mydic.chnword[pubvar.myoptions[1]];
		pubvar.xoopt2					=	pubvar.mydic.chnword[pubvar.myoptions[2]];
		pubvar.xoopt3					=	pubvar.mydic.chnword[pubvar.myoptions[3]];
		pubvar.xoopt4					=	pubvar.mydic.chnword[pubvar.myoptions[4]];
		// xpickid = xitem + xitembase, e.g. item 2 with base 9 writes slot 11; every record field
		// for the item uses that same slot.
		var xpickid						=	pubvar.xitem+xitembase;
		pubvar.mypick.tx[xpickid]	=	pubvar.myoptions[5];
		pubvar.mypick.pwid[xpickid]	=	pubvar.myoptions[0];
		pubvar.mypick.myopt1num[xpickid]=	pubvar.myoptions[1];
		pubvar.mypick.myopt1[xpickid]	=	pubvar.xoopt1;
		pubvar.mypick.myopt2num[xpickid]=	pubvar.myoptions[2];
		pubvar.mypick.myopt2[xpickid]	=	pubvar.xoopt2;
		pubvar.mypick.myopt3num[xpickid]=	pubvar.myoptions[3];
		pubvar.mypick.myopt3[xpickid]	=	pubvar.xoopt3;
		pubvar.mypick.myopt4num[xpickid]=	pubvar.myoptions[4];
		pubvar.mypick.myopt4[xpickid]	=	pubvar.xoopt4;
	}

	//
	// x1=1 ~4
	//
	void modifyoxs(int tt, int x1) {
		// Uses the same slot X2test filled, so the answer joins the record of the current item
		// before GenItems advances.
		var xpickid						=	pubvar.xitem+xitembase;
		StopAllCoroutines();
		// Ends any pronunciation still playing, so a pending PlaySingleSound never reaches its
		// Destroy call.
		foreach (AudioSource a in GetComponents<AudioSource>()) Destroy(a);
		// Correct when the chosen option's dictionary index equals the target's: with myoptions
		// {7, 3, 7, 12, 5, ...}, choice 2 is right and choice 1 is wrong.
		if(pubvar.myoptions[0]==pubvar.myoptions[x1]) {
			pubvar.oxs[0,tt]++ ;
			pubvar.mypick.rightwrong[xpickid]		=	true;
		}
		else
		{
			pubvar.oxs[1,tt]++ ;
			pubvar.mypick.rightwrong[xpickid]		=	false;
		}
		// Stores the option number "1" to "4", not the chosen text.
		pubvar.mypick.youranswer[xpickid]		=	x1.ToString();
		if(shared.GenItems()==true) {
			X2test();
		}
		else
		{
			pubvar.xEnd					=true;
			shared.EndofTestX(tt);
		}
	}
	IEnumerator PlaySingleSound(int whx) {
		// A fresh AudioSource per press; it is destroyed once its clip length has passed, or on an answer.
		AudioSource 	yaudio	= (AudioSource) gameObject.AddComponent("AudioSource");
		// With whx 0 this is the target's sound, loaded from Resources/voices under its fn name.
		string			soundFile=pubvar.mydic.fn [pubvar.myoptions[whx]];
		yaudio.clip				= (AudioClip)  Resources.Load("voices/"+soundFile  );
		yaudio.Play ();
		yield return new WaitForSeconds(yaudio.clip.length);
		Destroy(yaudio);
	}

}
