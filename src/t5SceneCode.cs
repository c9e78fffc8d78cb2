/*
 * Runs one quiz screen in which each item shows a prompt word, plays four option voice clips in
 * turn while highlighting the matching button, and takes an answer by click or by a digit key 1–4.
 * Start resets this test's tallies and asks the shared pubvar helper for the first item. X5test
 * copies that item into pubvar.mypick and starts playback. modifyoxs scores each answer and then
 * loads the next item or ends the test. Nearly all state sits in static pubvar fields, so OnGUI
 * draws whatever those fields hold.
 */
using System.Collections;
using UnityEngine;

public class t5SceneCode : MonoBehaviour
{
	pubvar shared = new pubvar();

	/// <summary>
	/// Nothing in this class assigns it, so showRightWrong always receives 0.
	/// </summary>
	int numDays;

	public Texture specIcon;
	public Texture p2Texture;
	public Texture t3Icon;
	public Texture btn2Texture;

	public GUISkin testGUIskin;

	public string stringOfKeyin = "";
	public Texture btnTexture;

	string xy1;
	string jumpBtnTxt;

	public Texture2D xtmp;
	public Texture2D ytmp;

	/// <summary>
	/// This is the column used in oxs and the index used in timeLimit and testTitles.
	/// </summary>
	int testnum = 5; // index number of the exam

	/// <summary>
	/// Computed once when the component is constructed, from mypicknum at that moment: with
	/// mypicknum 3 it is 8, so an item with xitem 2 lands in mypick slot 10.
	/// </summary>
	int xitembase = 4 * (pubvar.mypicknum - 1);

	GUIStyle guiStyle = new GUIStyle();
	/// <summary>
	/// Starts as an empty style, and after the first OnGUI pass it is replaced by a reference to
	/// the skin's button style.
	/// </summary>
	GUIStyle guiStyle2 = new GUIStyle();


			// Use this for initialization
	void Start ()
	{

    	pubvar.myScreenW = Screen.width;
    	shared.AdjScale ();

		pubvar.xitem = 0;
		// Row 0 counts right answers and row 1 wrong ones for this test, and modifyoxs increments
		// them.
		pubvar.oxs[0,testnum]=0;
		pubvar.oxs[1,testnum]=0;
		pubvar.oxs[2,testnum]=0; // not-applied numbers
		pubvar.xEnd = false;
		// get custom style backup
		xtmp = testGUIskin.customStyles[2].normal.background;
		ytmp = pubvar.ytmp_com; // common pic all lang

		// On a false result no item is set up, so no prompt is filled in and no sound plays.
		if ( shared.GenItems() ) {
			X5test ();
		}
		pubvar.timeRemaining = pubvar.timeLimit[testnum];
		pubvar.MyMsgBox = true;
	}

	void OnApplicationQuit(){
		Application.CancelQuit ();
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	void Awake ()
	{
	}


	void OnGUI ()
	{
    	// Scales all later GUI drawing around pubvar.pivotPoint, so the fixed coordinates below,
    	// offset by deltaW, fit the real screen.
    	GUIUtility.ScaleAroundPivot(pubvar.scale, pubvar.pivotPoint);

		GUI.skin = testGUIskin;
		GUI.DrawTexture (new Rect(pubvar.deltaW, 0, pubvar.baseW, pubvar.baseH), p2Texture);
		GUI.DrawTexture(new Rect(pubvar.deltaW+910, 70, 60, 60), specIcon);

		guiStyle.richText = true;
		guiStyle.alignment = TextAnchor.LowerCenter;
		guiStyle.fontSize = 28;
		guiStyle.normal.textColor = pubvar.myTitleColor;

		GUI.Label(new Rect(pubvar.deltaW+250, 55, 600, 40), pubvar.myTitle + pubvar.StrTable[57], guiStyle);

		GUI.DrawTexture(new Rect(pubvar.deltaW+300, 105, 40, 40), t3Icon);
		guiStyle.fontSize = 36;
		guiStyle.alignment = TextAnchor.MiddleLeft;
		GUI.Label(new Rect(pubvar.deltaW+350, 105, 550, 40), pubvar.testTitles[testnum], guiStyle);

		// OnGUI runs for several events per frame, and the e.type == keyDown checks below make a
		// digit key count once per press rather than on every layout or repaint pass.
		Event e = Event.current;

		guiStyle.alignment = TextAnchor.UpperLeft;
		guiStyle.normal.textColor = pubvar.mycolor2;
		GUI.Label(new Rect(pubvar.deltaW+40, 160, pubvar.baseW-200, 36), "Question:",  guiStyle);
		guiStyle.normal.textColor = pubvar.mycolor6;
		guiStyle.fontSize = 32;
		GUI.Label(new Rect(pubvar.deltaW+40, 202, pubvar.baseW-200, 100), pubvar.xtarget, guiStyle);

		// reset button starts
		if (GUI.Button(new Rect(pubvar.deltaW+pubvar.baseW-100, 200, 60, 40), btn2Texture, testGUIskin.customStyles[1])) {
			shared.ResetAllmyWin (0);
		}
		// reset button ends

		// start button section: 1
		int btnsize = 100;
		GUI.Label(new Rect(pubvar.deltaW+35, 300, 65, 40), "1.", guiStyle);
		// The textured left button only replays this option's clip, and its custom style index
		// (2–5) is the one that Play4Sound highlights.
		if (GUI.Button(new Rect(pubvar.deltaW+80, 300, btnsize, 50), btnTexture, testGUIskin.customStyles[2])) {
			StartCoroutine ( PlaySingleSound ( 1 ) );
		}
		// A click on the digit button or a press of the matching top-row or keypad digit submits
		// option 1, and the xEnd check ignores answers once the test has ended.
		if (GUI.Button(new Rect(pubvar.deltaW+85+btnsize, 300, btnsize, 50), "1", guiStyle2) || (e.type == EventType.keyDown && (e.keyCode == KeyCode.Alpha1 || e.keyCode == KeyCode.Keypad1)) ) {
			if (pubvar.xEnd == false) {
				modifyoxs( testnum , 1);
			}
		}

		// start button section: 2
		GUI.Label(new Rect(pubvar.deltaW+35, 360, 65, 40), "2.", guiStyle);
		if (GUI.Button(new Rect(pubvar.deltaW+80, 360, btnsize, 50), btnTexture, testGUIskin.customStyles[3]) ) {
			StartCoroutine ( PlaySingleSound ( 2 ) );
		}
		if (GUI.Button(new Rect(pubvar.deltaW+85+btnsize, 360, btnsize, 50), "2",  guiStyle2) || (e.type == EventType.keyDown && (e.keyCode == KeyCode.Alpha2 || e.keyCode == KeyCode.Keypad2)) ) {
			if (pubvar.xEnd == false) {
				modifyoxs( testnum , 2);
			}
		}

		// start button section: 3
		GUI.Label(new Rect(pubvar.deltaW+35, 420, 65, 40), "3.", guiStyle);
		if (GUI.Button(new Rect(pubvar.deltaW+80, 420, btnsize, 50), btnTexture, testGUIskin.customStyles[4])) {
			StartCoroutine ( PlaySingleSound ( 3 ) );
		}
		if (GUI.Button(new Rect(pubvar.deltaW+85+btnsize, 420, btnsize, 50), "3",  guiStyle2) || (e.type == EventType.keyDown && (e.keyCode == KeyCode.Alpha3 || e.keyCode == KeyCode.Keypad3)) ) {
			if (pubvar.xEnd == false) {
				modifyoxs( testnum , 3);
			}
		}

		// start button section: 4
		GUI.Label(new Rect(pubvar.deltaW+35, 480, 65, 40), "4.", guiStyle);
		if (GUI.Button(new Rect(pubvar.deltaW+80, 480, btnsize, 50), btnTexture, testGUIskin.customStyles[5])) {
			StartCoroutine ( PlaySingleSound ( 4 ) );
		}
		if (GUI.Button(new Rect(pubvar.deltaW+85+btnsize, 480, btnsize, 50), "4",  guiStyle2) || (e.type == EventType.keyDown && (e.keyCode == KeyCode.Alpha4 || e.keyCode == KeyCode.Keypad4)) ) {
			if (pubvar.xEnd == false) {
				modifyoxs( testnum , 4);
			}
		}

		guiStyle.fontSize = 32;
		shared.showRightWrong (410, 500, testnum, guiStyle, numDays);


		// change button text surface
		guiStyle2 = GUI.skin.button;
		// Assigning GUI.skin.button shares the skin's style object, so this font size changes the
		// skin's button style itself, and the answer buttons above use that style from the next
		// pass on.
		guiStyle2.fontSize = 32;
		jumpBtnTxt = shared.CngBtnTxt (testnum);

		if (GUI.Button(new Rect(pubvar.deltaW+208, 625, 200, 50), jumpBtnTxt, guiStyle2)) {
			rePaintBtn();
			// Before the test ends, the first press sets MyYNdiag, so the yes/no window below is
			// drawn from this pass on, and JmpNxtTstScn is called in either case.
			if ( pubvar.xEnd == false && pubvar.MyYNdiag == false ){
				// not the end of test - first time
				pubvar.MyYNdiag = true;
			}
			shared.JmpNxtTstScn ( testnum );
		}

		if (pubvar.xEnd == false && pubvar.MyYNdiag){
			// open yes/no window to ask for premature termination (not yet end of test)
			pubvar.myMsg = pubvar.StrTable[155];
			shared.myDrawYNWin ();
		}
		if ( pubvar.MyYesBtn ){
			// user wants to end the test
			shared.JmpNxtTstScn ( testnum );
		}
		pubvar.LowTitle2(guiStyle);
	}

    void X5test () {
		// myoptions[0] is the index of the asked word, [1]–[4] are the four options' indices and
		// [5] is stored as tx. The prompt comes from chnword, and the options are voice file names
		// from fn.
		pubvar.xtarget = pubvar.mydic.chnword [ pubvar.myoptions[0] ];
		pubvar.xoopt1 = pubvar.mydic.fn [ pubvar.myoptions[1] ];
		pubvar.xoopt2 = pubvar.mydic.fn [ pubvar.myoptions[2] ];
		pubvar.xoopt3 = pubvar.mydic.fn [ pubvar.myoptions[3] ];
		pubvar.xoopt4 = pubvar.mydic.fn [ pubvar.myoptions[4] ];

		int xpickid = pubvar.xitem + xitembase;
	    pubvar.mypick.tx[xpickid] = pubvar.myoptions[5];
	    pubvar.mypick.pwid[xpickid] = pubvar.myoptions[0];
	    pubvar.mypick.myopt1num[xpickid] = pubvar.myoptions[1];
	    pubvar.mypick.myopt1[xpickid] = pubvar.xoopt1;
	    pubvar.mypick.myopt2num[xpickid] = pubvar.myoptions[2];
	    pubvar.mypick.myopt2[xpickid] = pubvar.xoopt2;
	    pubvar.mypick.myopt3num[xpickid] = pubvar.myoptions[3];
	    pubvar.mypick.myopt3[xpickid] = pubvar.xoopt3;
	    pubvar.mypick.myopt4num[xpickid] = pubvar.myoptions[4];
	    pubvar.mypick.myopt4[xpickid] = pubvar.xoopt4;

		shared.myCloseWin ();
		// Playback starts only after the mypick slot is filled, so an early answer in modifyoxs
		// records into a complete entry.
		StartCoroutine ( Play4Sound () );
	}




	void modifyoxs ( int tt ,  int  x1){
		int xpickid = pubvar.xitem + xitembase;
		// Stopping the coroutines first means Play4Sound and PlaySingleSound never reach their own
		// Destroy, so every AudioSource on the object is removed here instead, and rePaintBtn
		// clears any highlight they left.
		StopAllCoroutines ();
		foreach (AudioSource a in GetComponents<AudioSource>()) Destroy(a);
		rePaintBtn();
	    // The answer is right when the chosen option holds the prompt's word index. For example,
	    // with myoptions[0]=17 and myoptions[3]=17, choosing x1=3 adds one to oxs[0,5].
	    if (pubvar.myoptions[0] == pubvar.myoptions[x1]) {
	        pubvar.oxs[0 ,tt ]++;
	        pubvar.mypick.rightwrong[xpickid] = true;
	    } else {
	        pubvar.oxs[1,tt]++;
	        pubvar.mypick.rightwrong[xpickid] = false;
	    }
		pubvar.mypick.youranswer[xpickid] = x1.ToString();
		// If another item exists, the next question starts at once. Otherwise xEnd blocks further
		// answers and EndofTestX closes the test.
		if (shared.GenItems ()) {
			X5test ();
		} else {
			pubvar.xEnd = true;
			shared.EndofTestX (tt);
		}
	}

	IEnumerator Play4Sound(){
		// A fresh AudioSource is added for this run and is destroyed when the loop finishes, or by
		// modifyoxs when an answer comes first.
		AudioSource yaudio = gameObject.AddComponent<AudioSource>();
	    // Each step highlights button i (custom style i+1) with ytmp, restores the previous button
	    // to xtmp, and then waits the clip's length before the next option.
	    for ( int i = 1 ; i <= 4 ; i ++){
		    string soundFile = pubvar.mydic.fn [ pubvar.myoptions[i] ];
			yaudio.clip = (AudioClip)Resources.Load("voices/" + soundFile);
			yaudio.Play();
			switch(i){
			case 1:
				testGUIskin.customStyles[2].normal.background = ytmp;
				break;
			case 2:
				testGUIskin.customStyles[2].normal.background = xtmp;
				testGUIskin.customStyles[3].normal.background = ytmp;
				break;
			case 3:
				testGUIskin.customStyles[3].normal.background = xtmp;
				testGUIskin.customStyles[4].normal.background = ytmp;
				break;	
			case 4:
				testGUIskin.customStyles[4].normal.background = xtmp;
				testGUIskin.customStyles[5].normal.background = ytmp;
				break;	
			}
			
			yield return new WaitForSeconds(yaudio.clip.length);
		}
		// Clears the last highlight after option 4's clip ends.
		testGUIskin.customStyles[5].normal.background = xtmp;
		Destroy(yaudio);		
	}

	/// <summary>
	/// Plays one option's clip on its own AudioSource, which lets it overlap Play4Sound, and
	/// removes that source after the clip's length.
	/// </summary>
	IEnumerator PlaySingleSound ( int whx ){
		AudioSource yaudio = gameObject.AddComponent<AudioSource>();
	    string soundFile = pubvar.mydic.fn [ pubvar.myoptions[whx] ];
		yaudio.clip = (AudioClip)Resources.Load("voices/" + soundFile);
		yaudio.Play();
		yield return new WaitForSeconds(yaudio.clip.length);
		Destroy(yaudio);		
	}

	/// <summary>
	/// Custom styles 2–5 are the four play buttons, and setting all of them to xtmp removes any
	/// highlight.
	/// </summary>
	void rePaintBtn(){
		for (int i = 2 ; i <= 5 ; i++){
			testGUIskin.customStyles[i].normal.background = xtmp;
		}
	}

}
