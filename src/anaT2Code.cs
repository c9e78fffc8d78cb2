/*
 * Shows the learner's answers for quiz type 2 one word at a time, drawn by immediate-mode GUI in
 * OnGUI every frame. Start picks the first wrongly answered item. X2test copies that item's word
 * and four options from pubvar.mypick into pubvar fields, and OnGUI draws those fields with the
 * result marks from pubvar.rightAndwrong. The current item is the shared pubvar.xitem, and each
 * slot index is xitem plus xitembase. The Previous and Next buttons move xitem through
 * shared.moveNxtPre and then call X2test, so the drawn text follows the new item.
 */
using UnityEngine;
using System.Collections;

public class anaT2Code : MonoBehaviour {

	public GUISkin testGUIskin;

	pubvar shared=new pubvar();

	bool allO;
	public Texture specIcon;
	public Texture p2Texture;
	public Texture t2Icon;
	public Texture btn2Texture;

	public string stringOfKeyin="";
	public Texture btnTexture;
	AudioSource xaudio;
	string soundFile;
	
	int testnum=2;

	/// <summary>
	/// Offset of test 2's slots in the shared per-slot arrays: with mypicknum 3 it is 2, so item 1
	/// reads slot 3. It is set from the static value when the component is created.
	/// </summary>
	int xitembase=pubvar.mypicknum-1; 

	GUIStyle guiStyle=new GUIStyle();
	GUIStyle guiStyle2=new GUIStyle();
	GUIStyle guiStyle3=new GUIStyle();
	GUIStyle guiStyle4=new GUIStyle();

	string btnTxt;

	/// <summary>
	/// When set, this flag is passed to moveNxtPre on each move; Start turns it on whenever at
	/// least one item was wrong.
	/// </summary>
	bool toggleErrOnly;
	
	// Use this for initialization
	void Start () {

	
		pubvar.myScreenW=Screen.width;	
		shared.AdjScale();

		pubvar.xitem=1;
		pubvar.xEnd=false;
		
		// Finds the first item whose rightwrong flag is false. For example, with numWdLearn 5,
		// item 1 right and item 2 wrong, it stops with xitem 2. If the loop ends without a break,
		// bb is numWdLearn+1 and every item was right; this also holds when numWdLearn is 0.
		int bb=1;
		while(bb<=pubvar.numWdLearn) {
			if(!pubvar.mypick.rightwrong[bb+xitembase]){
				pubvar.xitem=bb;
				break;
			}
			bb++;
		}
		if(bb==pubvar.numWdLearn+1){
			allO=true;
		}
		if(allO){
			toggleErrOnly=false;
			pubvar.xitem=1;
		}
		else {
			toggleErrOnly=true;
		}
		// Loads the chosen item's texts before the first OnGUI pass draws them.
		X2test();
	}
	
	void OnApplicationQuit () {
		// Cancels the quit request, so the application keeps running.
		Application.CancelQuit();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void Awake (){
	}
	
	void OnGUI() {
	
		// Slot of the current item, recomputed every frame because the navigation buttons change
		// xitem.
		int ix=pubvar.xitem+xitembase;
		
		// Scales all later GUI drawing by pubvar.scale around pubvar.pivotPoint, so the fixed
		// coordinates below scale together.
		GUIUtility.ScaleAroundPivot(pubvar.scale,pubvar.pivotPoint);
		
		GUI.skin=testGUIskin;

		GUI.DrawTexture (new Rect(pubvar.deltaW, 0, pubvar.baseW, pubvar.baseH), p2Texture);
		GUI.DrawTexture (new Rect(pubvar.deltaW+910f, 70, 60, 60), specIcon);
		
		guiStyle.alignment=TextAnchor.MiddleCenter;
		guiStyle.fontSize=28;
		guiStyle.normal.textColor=pubvar.myTitleColor;
		GUI.Label(new Rect(pubvar.deltaW+250,55,600,40),pubvar.myTitle+pubvar.StrTable[57],guiStyle);

		
		GUI.DrawTexture (new Rect(pubvar.deltaW+280, 105, 40, 40), t2Icon);
		guiStyle.fontSize=36;
		guiStyle.alignment=TextAnchor.MiddleLeft;
		GUI.Label(new Rect(pubvar.deltaW+330,105,550,40),pubvar.testTitles[testnum],guiStyle);
		
		guiStyle.normal.textColor=pubvar.mycolor6;

		pubvar.TheXitem(40,560,guiStyle);	
		
		// GUIStyle is a reference type, so these settings change the skin's own toggle style
		// rather than a copy; the toggle itself is drawn with customStyles[0].
		guiStyle4=GUI.skin.toggle;
		guiStyle4.fontSize=32;
		guiStyle4.alignment=TextAnchor.MiddleLeft;
		toggleErrOnly=GUI.Toggle(new Rect(pubvar.deltaW+pubvar.baseW/2+30,530,40,40),toggleErrOnly,pubvar.StrTable[46], testGUIskin.customStyles[0]);

		guiStyle2=GUI.skin.button;
		guiStyle2.fontSize=32;
		guiStyle2.alignment=TextAnchor.MiddleCenter;
			

		Event e = Event.current;
		// Either a click or a pressed F10 key plays the current word: pwid maps the slot to a
		// dictionary entry, and fn gives its file name under voices.
		if(GUI.Button(new Rect(pubvar.deltaW+534, 625,200,50),btnTexture, guiStyle2)
		    || (e.type == EventType.KeyDown && e.keyCode == KeyCode.F10)){

			soundFile =pubvar.mydic.fn[pubvar.mypick.pwid[ix]];
			StartCoroutine( PlaySingleSound(soundFile));
		}

		guiStyle.fontSize=36;
		guiStyle.normal.textColor=pubvar.mycolor3;
		guiStyle.alignment=TextAnchor.UpperLeft;	
		GUI.Label(new Rect(pubvar.deltaW+40,160,pubvar.baseW-200,100),pubvar.xtarget,guiStyle);



		// Five small buttons line up with the target word row and the four option rows, and pass 0
		// to 4 to ResetAllmyWin.
		if(GUI.Button(new Rect(pubvar.deltaW+pubvar.baseW-100,200,60,40),btn2Texture, testGUIskin.customStyles[1])){
			shared.ResetAllmyWin(0);
		}

		if(GUI.Button(new Rect(pubvar.deltaW+pubvar.baseW-100,300,60,40),btn2Texture, testGUIskin.customStyles[1])){
			shared.ResetAllmyWin(1);
		}

		if(GUI.Button(new Rect(pubvar.deltaW+pubvar.baseW-100,345,60,40),btn2Texture, testGUIskin.customStyles[1])){
			shared.ResetAllmyWin(2);
		}

		if(GUI.Button(new Rect(pubvar.deltaW+pubvar.baseW-100,390,60,40),btn2Texture, testGUIskin.customStyles[1])){
			shared.ResetAllmyWin(3);
		}

		if(GUI.Button(new Rect(pubvar.deltaW+pubvar.baseW-100,435,60,40),btn2Texture, testGUIskin.customStyles[1])){
			shared.ResetAllmyWin(4);
		}

		guiStyle.normal.textColor=pubvar.mycolor6;
		
		guiStyle3=GUI.skin.label;
		guiStyle3.fontSize=30;
		guiStyle3.alignment=TextAnchor.MiddleLeft;
		guiStyle3.wordWrap=false;

		guiStyle.fontSize=36;
		guiStyle.wordWrap=false;
		
		GUI.Label(new Rect(pubvar.deltaW+35,300,20,40),"1.",guiStyle);
		GUI.Label(new Rect(pubvar.deltaW+65,300,pubvar.baseW-170,40),pubvar.xoopt1, guiStyle3);
		
		GUI.Label(new Rect(pubvar.deltaW+35,345,20,40),"2.",guiStyle);
		GUI.Label(new Rect(pubvar.deltaW+65,345,pubvar.baseW-170,40),pubvar.xoopt2, guiStyle3);
		
		GUI.Label(new Rect(pubvar.deltaW+35,390,20,40),"3.",guiStyle);
		GUI.Label(new Rect(pubvar.deltaW+65,390,pubvar.baseW-170,40),pubvar.xoopt3, guiStyle3);
		
		GUI.Label(new Rect(pubvar.deltaW+35,435,20,40),"4.",guiStyle);
		GUI.Label(new Rect(pubvar.deltaW+65,435,pubvar.baseW-170,40),pubvar.xoopt4, guiStyle3);

		pubvar.rightAndwrong(40,485,testnum,ix,guiStyle);
		

		shared.myDrawWin();
		
		guiStyle2=GUI.skin.button;
		guiStyle2.fontSize=32;
		guiStyle2.alignment=TextAnchor.MiddleCenter;
		
		btnTxt=(pubvar.xitem>1) ? pubvar.StrTable[52] : pubvar.StrTable[53] ;
		
		// The && short-circuits, so the Previous button is not drawn at all on the first item.
		// After moveNxtPre, xitem is checked again before it is lowered, and X2test reloads the
		// texts.
		if((pubvar.xitem>1)&&GUI.Button(new Rect(pubvar.deltaW+45,625,200,50),btnTxt,guiStyle2)){
			shared.moveNxtPre(-1,toggleErrOnly,xitembase);
			if(pubvar.xitem>1){
				pubvar.xitem-=1;
				X2test();
			}
		}
		
		btnTxt=(pubvar.xitem<pubvar.numWdLearn)? pubvar.StrTable[54] : pubvar.StrTable[55] ;

		// Next appears only when the following slot holds an answer, or on the last item. On the
		// last item its label is StrTable[55] and pressing it does not advance xitem.
		if((pubvar.mypick.youranswer[ix+1]!=null) || (pubvar.xitem==pubvar.numWdLearn)) { 
			if(GUI.Button(new Rect(pubvar.deltaW+290,625,200,50),btnTxt,guiStyle2)){
				shared.moveNxtPre(1,toggleErrOnly,xitembase);
				if(pubvar.xitem<pubvar.numWdLearn){
					pubvar.xitem+=1;
					X2test();
				}
			}
		}		
		
		
		if(GUI.Button(new Rect(pubvar.deltaW+779,625,200,50),pubvar.StrTable[0],guiStyle2)){
			// Leaves the review by loading the anasel scene.
			Application.LoadLevel("anasel");
		}
		
		pubvar.LowTitle2(guiStyle);
		
	}
	
	/// <summary>
	/// Copies the target word and four options of the current slot into the pubvar fields that
	/// OnGUI reads; call it after every change to xitem.
	/// </summary>
	void X2test() {
		int ix=pubvar.xitem+xitembase;	
		pubvar.xtarget=pubvar.mydic.engword [pubvar.mypick.pwid[ix]];
		pubvar.xoopt1=pubvar.mypick.myopt1[ix];
		pubvar.xoopt2=pubvar.mypick.myopt2[ix];
		pubvar.xoopt3=pubvar.mypick.myopt3[ix];
		pubvar.xoopt4=pubvar.mypick.myopt4[ix];

	}

	/// <summary>
	/// Adds a new AudioSource for each request and plays the clip loaded from Resources under
	/// voices. It waits the clip's length and then removes the source, so repeated presses play
	/// overlapping copies.
	/// </summary>
	private IEnumerator PlaySingleSound(string ysoundFile) {


		AudioSource yaudio = gameObject.AddComponent<AudioSource>();

		yaudio.clip = (AudioClip) Resources.Load("voices/"+ysoundFile);

		yaudio.Play();


		yield return new WaitForSeconds( yaudio.clip.length );
		Destroy( yaudio );
	}

}
