/*
 * Runs test 1, a typing test: the player sees the mydic.chnword of the current target and must
 * type its mydic.engword exactly. Start resets the item counter, this test's score cells and the
 * end flag, then asks shared.GenItems for an item; when that returns true, X1test fills the
 * question and the pick record. Each submitted answer goes through modifyoxs, which scores it,
 * records it and either loads the next item or sets xEnd and calls EndofTestX. OnGUI redraws the
 * screen on every GUI event and handles sound, typing, submit and the jump/confirm flow.
 */
using UnityEngine;
using System.Collections;
using System;
public class t1SceneCode : MonoBehaviour {
	/// <summary>
	/// Test number 1: the column used in pubvar.oxs and the index into timeLimit and testTitles.
	/// </summary>
	[NonSerialized] int			testnum				=1;

	public Texture				specIcon;
	public Texture				p2Texture;
	int							numDays;
	//
	public Texture				t1Icon;
	public Texture				btn2Texture;
	public GUISkin				testGUIskin;
	// for TextField, focused and unfocused
	public string 				stringOfKeyin;			// user's typing
	public Texture				btnTexture;				// for sound button
	//

	string						xy1, jumpBtnTxt, keyinTxt;

	pubvar						shared			=new pubvar();
	myLogin						xlogin			=new myLogin();


	// UI 
	GUIStyle					guiStyle			=new GUIStyle();
	GUIStyle					guiStyle2			=new GUIStyle();
	GUIStyle					guiStyle4			=new GUIStyle();

	//----------------
	void Start() {
		pubvar.myScreenW	=Screen.width;
		shared.AdjScale();
		//
		pubvar.xitem						=0;
		pubvar.oxs[0,testnum]				=0;
		pubvar.oxs[1,testnum]				=0;
		pubvar.oxs[2,testnum]				=0;
		pubvar.xEnd							=false;

		if(shared.GenItems()==true) {
			X1test();
		}
		//
		pubvar.timeRemaining				=pubvar.timeLimit [testnum];
		pubvar.MyMsgBox						=true;

		// These backgrounds go to the GUIStyle created at construction; OnGUI later replaces
		// guiStyle4 with the skin's textField style.
		guiStyle4.normal.background   		= pubvar.aa1;
		guiStyle4.hover.background    		= pubvar.aa2;
		guiStyle4.active.background     	= pubvar.aa3;
	}

	//=======================================
	void OnApplicationQuit() {
		if(pubvar.LoginSuccessFlag==1)  {
			Application.CancelQuit();
		}
	}	
	void OnApplicationPause(bool pauseStatus) {
		if(pauseStatus) {
			HandlePause();
		}
	}
	void OnApplicationFacus(bool hasFocus) {
		if(hasFocus) {
			HandlePause();
		}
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
		GUI.DrawTexture(new Rect(pubvar.deltaW+300f,105f,40f,40f), t1Icon   ); 
		guiStyle.fontSize				=36;
		guiStyle.alignment				=TextAnchor.MiddleLeft;
		GUI.Label(new Rect(pubvar.deltaW+350f,105f,550f,40f),pubvar.testTitles[testnum],guiStyle);
		guiStyle.fontSize				=22;
		guiStyle.richText				=true;
		guiStyle.normal.textColor		=pubvar.mycolor4;
		if(pubvar.xitem==1) {
			GUI.Label(new Rect(pubvar.deltaW+40f,450f,900f,100f),pubvar.StrTable[158],guiStyle);
		}
		//
		Event				e			=Event.current;
		// play the word on the button: pronunciation
		if( GUI.Button(new Rect(pubvar.deltaW+718f,625f,200f,50f), btnTexture )
		    	|| (e.type == EventType.keyDown
		    	&& e.keyCode == KeyCode.F10)) {
			// Button or F10 plays the pronunciation of myoptions[0], the current target word.
			StartCoroutine(PlaySingleSound(0));
		}
		//
		guiStyle.wordWrap				=true;
		guiStyle.normal.textColor		=pubvar.mycolor2;
		guiStyle.alignment				=TextAnchor.UpperLeft;
		guiStyle.fontSize				=32;
		GUI.Label(new Rect(pubvar.deltaW+40f,160f,pubvar.baseW-200f,36f),"Question:",guiStyle);
		//
		guiStyle.normal.textColor		=pubvar.mycolor6;
		guiStyle.fontSize				=32;
		GUI.Label(new Rect(pubvar.deltaW+40f,202f,pubvar.baseW-200f,200f),pubvar.xtarget,guiStyle);
		//
		guiStyle.wordWrap				=false;
		guiStyle.alignment				=TextAnchor.MiddleLeft;
		if(GUI.Button(new Rect(pubvar.deltaW+pubvar.baseW-105f,160f,60f,40f), btn2Texture, testGUIskin.customStyles[1]))  {
			shared.ResetAllmyWin(0);
		}
		//
		guiStyle.fontSize				=32;
		guiStyle.normal.textColor		=pubvar.mycolor6;
		// Shows the typed length against the length of the expected answer, e.g. 3 characters
		// typed for a 5-letter xoopt1 gives StrTable[35] followed by "3/5)".
		keyinTxt						=pubvar.StrTable[35] + stringOfKeyin.Length + "/" + pubvar.xoopt1.Length+ ")";
		GUI.Label(new Rect(pubvar.deltaW+40f,330f,pubvar.baseW,32f),keyinTxt,guiStyle);
		//
		guiStyle4								=GUI.skin.textField;
		guiStyle4.fontSize						=50;
		guiStyle4.alignment						=TextAnchor.MiddleLeft;
		guiStyle4.hover.textColor				=pubvar.mycolor6;
		// Empty input gets background aa1 and non-empty input aa2; since guiStyle4 is the skin's
		// textField style here, the change applies to the skin itself.
		if(stringOfKeyin==string.Empty) {
			guiStyle4.normal.background   		= pubvar.aa1;
		}
		else
		{
			guiStyle4.normal.background   		= pubvar.aa2;
		}

		if(pubvar.xEnd==false) {
			stringOfKeyin				=		GUI.TextField(new Rect(pubvar.deltaW+30f,370f,pubvar.baseW-60f,70f), stringOfKeyin, guiStyle4);
			// Any GUI event carrying Command or Control clears the typed text, so a paste made
			// with those keys leaves the field empty.
			if(	(Event.current.command == true
			     || Event.current.control == true)) {
				stringOfKeyin			=		string.Empty;
			}
		}
		//
		guiStyle2						=GUI.skin.button;
		guiStyle2.fontSize				=32;
		guiStyle2.alignment				=TextAnchor.MiddleCenter;
		// SUBMIT, if no Enter key
		if(pubvar.xEnd==false) {
			// Submits on the button or on any event whose keyCode is Return; more than one event
			// can match per keypress, but after the first the input is empty, so the check below
			// skips scoring.
			if( GUI.Button(new Rect(pubvar.deltaW+412f,625f,200f,50f), pubvar.StrTable[36],  
			               guiStyle2)
			    || e.keyCode==KeyCode.Return) 
			{
				if(stringOfKeyin!=string.Empty && pubvar.xEnd==false) {
					modifyoxs(testnum, 1, stringOfKeyin);			
				}
				stringOfKeyin					=	string.Empty;
			}
		}
		shared.showRightWrong(410, 550, testnum,guiStyle,numDays);
		//
		jumpBtnTxt						=shared.CngBtnTxt(testnum);
		// Jump button: while the test is still running, the first press raises MyYNdiag;
		// JmpNxtTstScn is called either way with this test number.
		if( GUI.Button(new Rect(pubvar.deltaW+106f,625f,200f,50f), jumpBtnTxt,  
		               guiStyle2))
		{
			if(pubvar.xEnd==false && pubvar.MyYNdiag==false) {
				pubvar.MyYNdiag					=	true;
			}
			shared.JmpNxtTstScn(testnum);
		}
		// for confirmation
		if(pubvar.xEnd==false && pubvar.MyYNdiag==true) {
			// While the test runs and the flag is up, the yes/no window is drawn on every GUI
			// event with StrTable[155] as its message; MyYesBtn then triggers the jump below.
			pubvar.myMsg					=	pubvar.StrTable[155];
			shared.myDrawYNWin();
		}
		if(pubvar.MyYesBtn==true) {
			shared.JmpNxtTstScn(testnum);
		}
		pubvar.LowTitle2(guiStyle);		// always last, it blocks graphic events happening under it
	}	//======================= end of OnGUI

	//
	// choose the only element
	//
	void X1test() {
		// The expected typed answer is the engword of the same target index; the pick record slot
		// is xitem itself, and tx stores the test number.
		pubvar.xtarget						=	pubvar.mydic.chnword[pubvar.myoptions[0]];
		pubvar.xoopt1					=	pubvar.mydic.engword[pubvar.myoptions[0]];
		//
		pubvar.mypick.tx[pubvar.xitem]	=	testnum;
		pubvar.mypick.pwid[pubvar.xitem]	=	pubvar.myoptions[0];
		pubvar.mypick.myopt1num[pubvar.xitem]=	pubvar.myoptions[1];
		pubvar.mypick.myopt1[pubvar.xitem]	=	pubvar.xoopt1;
		shared.myCloseWin();
	}

	void modifyoxs(int tt, int  x1, string y1) {
		// Stopping coroutines and destroying every AudioSource ends any pronunciation still
		// playing, so a pending PlaySingleSound never reaches its Destroy call.
		StopAllCoroutines();
		foreach (AudioSource a in GetComponents<AudioSource>()) Destroy(a);
		// Exact, case-sensitive match against the target's engword: right answers add to row 0 of
		// oxs and wrong ones to row 1, in column tt.
		if(pubvar.mydic.engword[pubvar.myoptions[0]]==y1) {
			pubvar.oxs[0,tt]++ ;
			pubvar.mypick.rightwrong[pubvar.xitem]	=	true;
		}
		else
		{
			pubvar.oxs[1,tt]++ ;
			pubvar.mypick.rightwrong[pubvar.xitem]	=	false;
		}
		pubvar.mypick.youranswer[pubvar.xitem]	=	y1;
		// GenItems decides whether another item follows; false ends the test, and xEnd then hides
		// the text field and the submit button.
		if(shared.GenItems()==true) {
			X1test();
		}
		else
		{
			pubvar.xEnd					=true;
			shared.EndofTestX(tt);
		}
	}

	//-----
	void saveBeforeLogout () {
		pubvar.WantToLogout	=true;
		pubvar.checksum		=	( pubvar.numWdLearned + pubvar.numWdDel);
		StartCoroutine (shared.LoginOnline (pubvar.numOnLine.ToString())) ;
	}
	//-------------
	void HandlePause() {
		if(pubvar.LoginSuccessFlag==1)  {
			saveBeforeLogout();
		}
		else
		{
			Application.Quit();
		}
	}
	//-----
	IEnumerator PlaySingleSound(int whx) {
		// A new AudioSource per press, so repeated presses can play side by side; each is
		// destroyed after its clip length, or on an answer.
		AudioSource 	yaudio	= (AudioSource) gameObject.AddComponent("AudioSource");
		// The fn entry of the target index names the clip under Resources/voices; the clip's
		// length sets how long this source lives.
		string			soundFile=pubvar.mydic.fn [pubvar.myoptions[whx]];
		yaudio.clip				= (AudioClip)  Resources.Load("voices/"+soundFile  );
		yaudio.Play ();
		yield return new WaitForSeconds(yaudio.clip.length);
		Destroy(yaudio);
	}
}
