/*
 * Runs one multiple-choice listening quiz for test slot 3. Start zeroes this slot's counters and
 * asks the shared pubvar helper for an item through GenItems. X3test then fills four Chinese
 * option texts from the dictionary indices in pubvar.myoptions, records the item in pubvar.mypick
 * and plays the target word's voice. OnGUI redraws the screen on every GUI event and turns a click
 * or a 1–4 key press into modifyoxs. modifyoxs scores the answer and then either builds the next
 * item or ends the test; all quiz state passes through pubvar's static fields.
 */
using UnityEngine;
using System.Collections;

public class t3SceneCode : MonoBehaviour {
	private int numDays;
	
	public Texture specIcon;
	public Texture p2Texture;
	public Texture t3Icon;
	public Texture btn2Texture;
	public GUISkin testGUIskin;
	public string stringOfKeyin;
	public Texture btnTexture;
	
	private string xy1, jumpBtnTxt;
	
	
	
	
	/// <summary>
	/// Scaling, item generation, dialogs and scene jumps are called on this instance, while the
	/// quiz state itself lives in pubvar's static fields.
	/// </summary>
	private pubvar shared = new pubvar();
	private int testnum = 3;
	/// <summary>
	/// This is the first mypick slot for this test, taken from pubvar.mypicknum when the component
	/// is created; if mypicknum is 11, the base is 20.
	/// </summary>
	private int xitembase = 2*(pubvar.mypicknum-1);
	private GUIStyle guiStyle = new GUIStyle();
	private GUIStyle guiStyle2 = new GUIStyle();
	private GUIStyle guiStyle3 = new GUIStyle();
	
	
	
	
	/// <summary>
	/// The slot's counters and xEnd are reset before GenItems, so a reloaded scene scores from
	/// zero; if GenItems returns false, no item is built here.
	/// </summary>
	void Start () {
		pubvar.myScreenW = Screen.width;
		shared.AdjScale();
		pubvar.xitem=0;
		pubvar.oxs[0,testnum]=0;
		pubvar.oxs[1,testnum]=0;
		pubvar.oxs[2,testnum]=0;
		pubvar.xEnd=false;
		if(shared.GenItems()){
			X3test();
		}
		//TimeLimit
		pubvar.timeRemaining = pubvar.timeLimit[testnum];
		pubvar.MyMsgBox = true;
		
	}
	
	void OnApplicationQuit() {
		// Each quit request is cancelled while this component is active.
		Application.CancelQuit();
	}

	void Update () {
	}
	void Awake(){
	}
	
	/// <summary>
	/// Unity calls OnGUI several times per frame, once per event, so each key shortcut below checks
	/// for a KeyDown event and acts only on that pass.
	/// </summary>
	void OnGUI () {
		//調整視窗縮放比例
		GUIUtility.ScaleAroundPivot(pubvar.scale, pubvar.pivotPoint);
		GUI.skin = testGUIskin;
		GUI.DrawTexture(new Rect(pubvar.deltaW,0,pubvar.baseW,pubvar.baseH), p2Texture);
		GUI.DrawTexture(new Rect(pubvar.deltaW+910,70,60,60), specIcon);
		guiStyle.richText = true;
		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.fontSize = 28;
		guiStyle.normal.textColor = pubvar.myTitleColor;
		GUI.Label(new Rect(pubvar.deltaW+250,55,600,40), pubvar.myTitle+pubvar.StrTable[57], guiStyle);

		
		GUI.DrawTexture(new Rect(pubvar.deltaW+300,105,40,40), t3Icon);
		guiStyle.fontSize = 36; guiStyle.alignment = TextAnchor.MiddleLeft;
		GUI.Label(new Rect(pubvar.deltaW+350,105,550,40),  pubvar.testTitles[testnum], guiStyle);
		
		guiStyle.fontSize = 32;
		
		
		Event e = Event.current;
		// Option index 0 is the target word, so the button or F10 replays its voice; each press
		// adds another AudioSource, so presses can overlap.
		if (GUI.Button(new Rect(pubvar.deltaW+100,202,300,80), btnTexture) || (e.type == EventType.KeyDown ) && (e.keyCode == KeyCode.F10)) {
			StartCoroutine(PlaySingleSound(0));
		}

		guiStyle.alignment = TextAnchor.UpperLeft;
		guiStyle.normal.textColor = pubvar.mycolor2;
		GUI.Label(new Rect(pubvar.deltaW+40,160,pubvar.baseW-200,36), "Question:", guiStyle);

		guiStyle.normal.textColor = pubvar.mycolor6;
		
		// The four small buttons beside the option rows pass their row number, 1 to 4, to
		// ResetAllmyWin.
		if(GUI.Button((new Rect(pubvar.deltaW+pubvar.baseW-100,300, 60,40)), btn2Texture,testGUIskin.customStyles[1])){
			shared.ResetAllmyWin(1);
		}
		if(GUI.Button((new Rect(pubvar.deltaW+pubvar.baseW-100,345, 60,40)), btn2Texture,testGUIskin.customStyles[1])){
			shared.ResetAllmyWin(2);
		}
		if(GUI.Button((new Rect(pubvar.deltaW+pubvar.baseW-100,390, 60,40)), btn2Texture,testGUIskin.customStyles[1])){
			shared.ResetAllmyWin(3);
		}
		if(GUI.Button((new Rect(pubvar.deltaW+pubvar.baseW-100,435, 60,40)), btn2Texture,testGUIskin.customStyles[1])){
			shared.ResetAllmyWin(4);
		}


		guiStyle.fontSize = 36;
		guiStyle.normal.textColor = pubvar.mycolor6;
		GUI.Label(new Rect(pubvar.deltaW+35,300,65,40), "1.", guiStyle);
		if(GUI.Button(new Rect(pubvar.deltaW+65,300,pubvar.baseW-170,40),  pubvar.xoopt1,testGUIskin.customStyles[1]) || 
		   (e.type == EventType.KeyDown ) && ((e.keyCode == KeyCode.Alpha1) || (e.keyCode == KeyCode.Keypad1))){
			// The xEnd guard stops clicks or keys after the last item from being scored again.
			if(!pubvar.xEnd)modifyoxs(testnum, 1);
		}
		
		GUI.Label(new Rect(pubvar.deltaW+35,345,65,40), "2.", guiStyle);
		if(GUI.Button(new Rect(pubvar.deltaW+65,345,pubvar.baseW-170,40),  pubvar.xoopt2,testGUIskin.customStyles[1]) || 
		   (e.type == EventType.KeyDown ) && ((e.keyCode == KeyCode.Alpha2) || (e.keyCode == KeyCode.Keypad2))){
			if(!pubvar.xEnd)modifyoxs(testnum, 2);
		}
		
		GUI.Label(new Rect(pubvar.deltaW+35,390,65,40), "3.", guiStyle);
		if(GUI.Button(new Rect(pubvar.deltaW+65,390,pubvar.baseW-170,40),  pubvar.xoopt3,testGUIskin.customStyles[1]) || 
		   (e.type == EventType.KeyDown ) && ((e.keyCode == KeyCode.Alpha3) || (e.keyCode == KeyCode.Keypad3))){
			if(!pubvar.xEnd)modifyoxs(testnum, 3);
		}
		
		GUI.Label(new Rect(pubvar.deltaW+35,435,65,40), "4.", guiStyle);
		if(GUI.Button(new Rect(pubvar.deltaW+65,435,pubvar.baseW-170,40),  pubvar.xoopt4,testGUIskin.customStyles[1]) || 
		   (e.type == EventType.KeyDown ) && ((e.keyCode == KeyCode.Alpha4) || (e.keyCode == KeyCode.Keypad4))){
			if(!pubvar.xEnd)modifyoxs(testnum, 4);
		}
		
		
		guiStyle.fontSize = 32;
		shared.showRightWrong(410,500,testnum, guiStyle, numDays);
		
		// GUIStyle is a reference type, so this assignment shares the skin's own button style, and
		// the size and alignment changes apply to every default-styled button in this skin.
		guiStyle2 = GUI.skin.button;
		guiStyle2.fontSize = 32;
		guiStyle2.alignment = TextAnchor.MiddleCenter;
		jumpBtnTxt = shared.CngBtnTxt(testnum);
		if(GUI.Button(new Rect((pubvar.deltaW+208),510+115,200,50), jumpBtnTxt,guiStyle2)) {
			// When a test is in progress, the first press only raises the yes/no flag, but
			// JmpNxtTstScn is still called in the same pass.
			if(!pubvar.xEnd && !pubvar.MyYNdiag) {
				pubvar.MyYNdiag = true;
			}
			shared.JmpNxtTstScn(testnum);
		}
		// The dialog is redrawn on every pass while the flag is set; MyYesBtn then leads to the
		// same jump call.
		if(!pubvar.xEnd && pubvar.MyYNdiag){
			pubvar.myMsg=pubvar.StrTable[155];
			shared.myDrawYNWin();
		}
		if(pubvar.MyYesBtn){
			shared.JmpNxtTstScn(testnum);
		}
		pubvar.LowTitle2(guiStyle);
		
	}
	void X3test(){
		// Nothing in this OnGUI draws xtarget, so the learner identifies the word only by hearing
		// it.
		pubvar.xtarget = pubvar.mydic.engword[pubvar.myoptions[0]];
		pubvar.xoopt1 = pubvar.mydic.chnword[pubvar.myoptions[1]];
		pubvar.xoopt2 = pubvar.mydic.chnword[pubvar.myoptions[2]];
		pubvar.xoopt3 = pubvar.mydic.chnword[pubvar.myoptions[3]];
		pubvar.xoopt4 = pubvar.mydic.chnword[pubvar.myoptions[4]];

		//MyPickArray
		int xt = pubvar.xitem+xitembase;
		pubvar.mypick.tx[xt] = pubvar.myoptions[5];
		pubvar.mypick.pwid[xt] = pubvar.myoptions[0];
		pubvar.mypick.myopt1num[xt] = pubvar.myoptions[1];
		pubvar.mypick.myopt1[xt] = pubvar.xoopt1;
		pubvar.mypick.myopt2num[xt] = pubvar.myoptions[2];
		pubvar.mypick.myopt2[xt] = pubvar.xoopt2;
		pubvar.mypick.myopt3num[xt] = pubvar.myoptions[3];
		pubvar.mypick.myopt3[xt] = pubvar.xoopt3;
		pubvar.mypick.myopt4num[xt] = pubvar.myoptions[4];
		pubvar.mypick.myopt4[xt] = pubvar.xoopt4;
		shared.myCloseWin();
		StartCoroutine(PlaySingleSound(0));
	}
	void modifyoxs(int tt, int x1){
		//MyPickArray
		int xt = pubvar.xitem+xitembase;
		
		
		// Any pronunciation still playing is cancelled, and the AudioSource its coroutine would
		// have destroyed is destroyed here.
		StopAllCoroutines();
		foreach (AudioSource a in GetComponents<AudioSource>()) Destroy(a);
		// The answer is judged by comparing dictionary indices, not option text, so two options
		// with identical text still score differently.
		if(pubvar.myoptions[0]==pubvar.myoptions[x1]){
			pubvar.oxs[0,tt]++;
			pubvar.mypick.rightwrong[xt] = true;
		}else{
			pubvar.oxs[1,tt]++;
			pubvar.mypick.rightwrong[xt] = false;
		}
		// The chosen row number is stored as text, for example "3".
		pubvar.mypick.youranswer[xt] = x1.ToString();
		// GenItems decides whether another item follows; when it returns false, xEnd locks the
		// options and EndofTestX finishes this slot.
		if(shared.GenItems()){
			X3test();
		}else{
			pubvar.xEnd = true;
			shared.EndofTestX(tt);
		}
	}
	
	//read voice
	IEnumerator PlaySingleSound(int whx) {
		// The voice is loaded from Resources under voices/ using the file name stored for
		// dictionary entry myoptions[whx].
		AudioSource yaudio = (AudioSource)gameObject.AddComponent("AudioSource");
		string soundFile = pubvar.mydic.fn[pubvar.myoptions[whx]];
		yaudio.clip = (AudioClip) Resources.Load("voices/"+soundFile);
		yaudio.Play();
		// Waiting exactly the clip's length lets the temporary AudioSource be removed once
		// playback ends.
		yield return new WaitForSeconds(yaudio.clip.length);
		Destroy(yaudio); //釋放記憶體
		
	}
	
}
