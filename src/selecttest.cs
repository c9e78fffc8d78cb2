/*
 * Shows the test-selection screen, with six toggles whose on/off states live in
 * pubvar.toggleTxt[1..6], plus START and CANCEL buttons. Start sizes the UI and launches the
 * online-login coroutine. It also zeroes all three rows of pubvar.oxs for columns 0 to 6 and reads
 * the saved toggle string under PlayerPrefs key "tstopts", which determineOpts turns into toggle
 * states. CANCEL runs the reverse through OutOpts, saving that string before loading the LearnMain
 * scene. Quit and pause handling depend on pubvar.LoginSuccessFlag.
 */
using UnityEngine;
public class selecttest : MonoBehaviour {
	public GUISkin			testGUIskin;		// map unit test UI appearance
	//
	// testGUIskin necessary:   box, toggle, button--cannot leave blank when Apply
	//
	// for OnLine
	public Texture			specIcon;
	public Texture			p2Texture;
	//
	pubvar					shared				=new pubvar();
	myLogin					xlogin				=new myLogin();
	/// <summary>
	/// Default option string: position 0 is a filler 'x' and positions 1 to 6 hold '1' (on) or '0'
	/// (off) for the toggle with the same index.
	/// </summary>
	string					mytstopts			="x111111";

	// UI 
	GUIStyle				guiStyle			=new GUIStyle();
	GUIStyle				guiSty2				=new GUIStyle();
	GUIStyle				guiSty3				=new GUIStyle();

	//------------------------------------------------
	void Start() {
		pubvar.myScreenW	=Screen.width;
		shared.AdjScale();
		StartCoroutine(shared.LoginOnline(pubvar.numOnLine.ToString()));
		// Resets every score row of pubvar.oxs for test columns 0 to 6 before any test runs.
		for(int hx=0;hx<=6; hx++) {
			pubvar.oxs[0,hx]	=0;
			pubvar.oxs[1,hx]	=0;
			pubvar.oxs[2,hx]	=0;
		}
		mytstopts			=PlayerPrefs.GetString("tstopts");
		// A string shorter than six characters, including the empty string PlayerPrefs returns for
		// a key never saved, falls back to all six tests on.
		if(mytstopts.Length<6) {
			mytstopts	="x111111";
		}
		determineOpts();
	}

	//=======================================
	void OnApplicationQuit() {
		// While a login is active the quit request is cancelled.
		if(pubvar.LoginSuccessFlag==1) {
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
	//
	// testnum 1, select among listening, voice, writing, reading
	//
	void OnGUI() {
		GUIUtility.ScaleAroundPivot(pubvar.scale, pubvar.pivotPoint);
		GUI.skin						=testGUIskin;
		GUI.DrawTexture(new Rect(pubvar.deltaW,0f,pubvar.baseW,pubvar.baseH), p2Texture   ); 
		GUI.DrawTexture(new Rect(10f+pubvar.deltaW+900f,70f,60f,60f), specIcon   ); 
		guiStyle.alignment				=TextAnchor.MiddleCenter;
		guiStyle.fontSize				=28;
		guiStyle.wordWrap				=false;
		guiStyle.normal.textColor		=pubvar.myTitleColor;
		GUI.Label(new Rect(pubvar.deltaW+250f,55f,600f,40f),pubvar.myTitle+pubvar.StrTable[57],guiStyle);
		guiStyle.alignment				=TextAnchor.MiddleLeft;
		guiStyle.fontSize				=36;
		GUI.Label(new Rect(pubvar.deltaW+450f,105f,550f,40f),pubvar.StrTable[31],guiStyle);
		//
		guiSty2							=GUI.skin.toggle;
		// guiSty2 now refers to the skin's own toggle style object, so these settings change
		// GUI.skin.toggle itself; guiSty3 likewise points at GUI.skin.button.
		guiSty2.fontSize				=48;
		guiSty2.normal.textColor		=pubvar.myTitleColor;
		guiSty2.hover.textColor			=pubvar.mycolor6;
		guiSty3							=GUI.skin.button;
		guiSty3.fontSize				=32;
		//
		pubvar.toggleTxt[1]				=GUI.Toggle(new Rect(pubvar.deltaW+330f,185f,40f,40f), pubvar.toggleTxt[1], pubvar.testTitles[1], testGUIskin.customStyles[0]);
		pubvar.toggleTxt[2]				=GUI.Toggle(new Rect(pubvar.deltaW+330f,253f,40f,40f), pubvar.toggleTxt[2], pubvar.testTitles[2], testGUIskin.customStyles[0]);
		pubvar.toggleTxt[3]				=GUI.Toggle(new Rect(pubvar.deltaW+330f,321f,40f,40f), pubvar.toggleTxt[3], pubvar.testTitles[3], testGUIskin.customStyles[0]);
		pubvar.toggleTxt[4]				=GUI.Toggle(new Rect(pubvar.deltaW+330f,389f,40f,40f), pubvar.toggleTxt[4], pubvar.testTitles[4], testGUIskin.customStyles[0]);
		pubvar.toggleTxt[5]				=GUI.Toggle(new Rect(pubvar.deltaW+330f,457f,40f,40f), pubvar.toggleTxt[5], pubvar.testTitles[5], testGUIskin.customStyles[0]);
		pubvar.toggleTxt[6]				=GUI.Toggle(new Rect(pubvar.deltaW+330f,525f,40f,40f), pubvar.toggleTxt[6], pubvar.testTitles[6], testGUIskin.customStyles[0]);
		//

		// START
		if(GUI.Button(new Rect(pubvar.deltaW+208f,625f,200f,50f), pubvar.StrTable[32], guiSty3)) {
			// START raises MyYesBtn and jumps with test number 0; it does not write the options to
			// PlayerPrefs, only CANCEL does.
			pubvar.MyYesBtn	=true;
			shared.JmpNxtTstScn(0);
		}
		// CANCEL
		if(GUI.Button(new Rect(pubvar.deltaW+616f,625f,200f,50f), pubvar.StrTable[0], guiSty3)) {
			PlayerPrefs.SetString("tstopts",OutOpts());
			Application.LoadLevel("LearnMain");
		}
		pubvar.LowTitle2(guiStyle);		// always last, it blocks graphic events happening under it

	}	//======================= end of OnGUI

	//=======================================================
	void determineOpts() {
		int			cx;
		char		cxx;
		for(cx=1; cx<=6; cx++) {
			// Index 0 is skipped, and any character other than '0' counts as on; for "x101111",
			// toggle 2 is off and toggles 1 and 3 to 6 are on.
			cxx	=		mytstopts[cx];
			if(cxx=='0') {
				pubvar.toggleTxt[cx]			=false;
			}
			else
			{
				pubvar.toggleTxt[cx]			=true;
			}
		}
	}
	string OutOpts() {
		string		sx;
		int			cx;
		// Builds the string in the format determineOpts reads, e.g. toggles on, off, on, on, on,
		// on give "x101111".
		sx	="x";
		for(cx=1; cx<=6; cx++) {
			if(pubvar.toggleTxt[cx]==false) {
				sx	=		sx+"0";
			}
			else
			{
				sx	=		sx+"1";						
			}
		}
		return sx;
	}

	//-----
	void saveBeforeLogout () {
		pubvar.WantToLogout	=true;
		// checksum is the sum of numWdLearned and numWdDel, set before the login coroutine is
		// started again with WantToLogout raised.
		pubvar.checksum			=	( pubvar.numWdLearned + pubvar.numWdDel);
		StartCoroutine (shared.LoginOnline (pubvar.numOnLine.ToString())) ;
	}

	//==============
	void HandlePause() {
		// Logged in: take the save-and-logout path; otherwise the app simply quits.
		if(pubvar.LoginSuccessFlag==1)  {
			saveBeforeLogout();
		}
		else
		{
			Application.Quit();
		}
	}
}
