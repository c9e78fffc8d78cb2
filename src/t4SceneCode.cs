/*
 * Runs one multiple-choice spelling quiz for test slot 4, with the same flow as the listening
 * quiz. Start resets the counters, and each item comes from pubvar.GenItems. OnGUI redraws the
 * screen and routes a click or a 1–4 key press to modifyoxs, which scores the answer and builds
 * the next item or ends the test. X4test differs in its options: the correct English spelling sits
 * at the position whose index matches the target, and genfakewords fills the other three with
 * misspellings. Those misspellings are made by swapping one letter of the word for an entry from
 * faketable; for a phrase, only its longest word is changed.
 */
using UnityEngine;
using System.Collections;


public class t4SceneCode : MonoBehaviour {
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
	/// Set by genfakewords when the target holds a space, meaning the fakes must be rebuilt around
	/// the other words of the phrase.
	/// </summary>
	public bool xxflag;
	/// <summary>
	/// Holds the words of a multi-word target, with every word but the last given a trailing space,
	/// so addPrePost can join them back together.
	/// </summary>
	public string[] rntstr;
	/// <summary>
	/// Index in rntstr of the word chosen for misspelling, or -1 when no word is longer than zero
	/// characters.
	/// </summary>
	public int whichrnt;
	
	
	private pubvar shared = new pubvar();
	private int testnum = 4;
	/// <summary>
	/// This is the first mypick slot for this test: 3*(mypicknum-1), which is 30 if mypicknum is
	/// 11.
	/// </summary>
	private int xitembase = 3*(pubvar.mypicknum-1);
	private GUIStyle guiStyle = new GUIStyle();
	private GUIStyle guiStyle2 = new GUIStyle();
	private GUIStyle guiStyle3 = new GUIStyle();
	
	
	/// <summary>
	/// Row r is for the letter 'a'+r: column 0 is the letter itself, and columns 1–3 are the three
	/// substitutes tried at that position.
	/// </summary>
	public string[,] faketable = new string[,]{
		{"a", "e", "i", "o"},
		{"b", "d", "p", "g"},
		{"c", "k", "ch", "ci"},
		{"d", "t", "de", "q"},
		{"e", "a", "i", "ea"},
		{"f", "v", "e", "h"},
		{"g", "k", "i", "p"},
		{"h", "f", "p", "n"},
		{"i", "a", "e", "l"},
		{"j", "l", "i", "g"},
		{"k", "c", "ch", "e"},
		{"l", "r", "ll", "rl"},
		{"m", "n", "mn", "nm"},
		{"n", "m", "mn", "nm"},
		{"o", "u", "d", "oa"},
		{"p", "b", "ph", "pr"},
		{"q", "d", "p", "k"},
		{"r", "l", "er", "e"},
		{"s", "z", "es", "se"},
		{"t", "d", "b", "te"},
		{"u", "ue", "ur", "ir"},
		{"v", "f", "vr", "ve"},
		{"w", "u", "wr", "wh"},
		{"x", "s", "eks", "aks"},
		{"y", "i", "j", "ry"},
		{"z", "s", "zr", "zl"}
	};
	
	/// <summary>
	/// Holds up to nine candidates, three for each of the first three letters changed; slot 9 is
	/// only cleared, never written.
	/// </summary>
	public string[] fakestr = new string[]{
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty
	};
	
	/// <summary>
	/// The three misspellings actually shown, consumed in order by X4test.
	/// </summary>
	public string[] selectedfakestr = new string[]{
		string.Empty,
		string.Empty,
		string.Empty
	};
	
	void Start () {
		pubvar.myScreenW = Screen.width;
		shared.AdjScale();
		pubvar.xitem=0;
		pubvar.oxs[0,testnum]=0;
		pubvar.oxs[1,testnum]=0;
		pubvar.oxs[2,testnum]=0;
		pubvar.xEnd=false;
		if(shared.GenItems()){
			X4test();
		}
		
		//TimeLimit
		pubvar.timeRemaining = pubvar.timeLimit[testnum];
		pubvar.MyMsgBox = true;
		
		
	}
	
	void OnApplicationQuit() {
		Application.CancelQuit();
	}
	void Update () {
	}
	void Awake(){
	}
	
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
		
		
		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.fontSize = 32;
		
		
		Event e = Event.current;
		// Option index 0 is the target word, so the button or F10 replays its voice.
		if (GUI.Button(new Rect(pubvar.deltaW+100,202,300,80), btnTexture) || (e.type == EventType.KeyDown ) && (e.keyCode == KeyCode.F10)) {
			StartCoroutine(PlaySingleSound(0));
		}

		guiStyle.alignment = TextAnchor.UpperLeft;
		guiStyle.normal.textColor = pubvar.mycolor2;
		GUI.Label(new Rect(pubvar.deltaW+40,160,pubvar.baseW-200,36), "Question:", guiStyle);

		guiStyle.normal.textColor = pubvar.mycolor6;
		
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
		GUI.Label(new Rect(pubvar.deltaW+35,300,65,40), "1.", guiStyle);
		if(GUI.Button(new Rect(pubvar.deltaW+65,300,pubvar.baseW-170,40),  pubvar.xoopt1,testGUIskin.customStyles[1]) || 
		   (e.type == EventType.KeyDown ) && ((e.keyCode == KeyCode.Alpha1) || (e.keyCode == KeyCode.Keypad1))){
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
		
		// This shares the skin's own button style, so these font changes apply to every
		// default-styled button in the skin.
		guiStyle2 = GUI.skin.button;
		guiStyle2.fontSize = 32;
		guiStyle2.alignment = TextAnchor.MiddleCenter;
		jumpBtnTxt = shared.CngBtnTxt(testnum);
		// During a test, the first press raises the yes/no flag, and the jump call still runs on
		// the same pass.
		if(GUI.Button(new Rect((pubvar.deltaW+208),510+115,200,50), jumpBtnTxt,guiStyle2)) {
			if(!pubvar.xEnd && !pubvar.MyYNdiag) {
				pubvar.MyYNdiag = true;
			}
			shared.JmpNxtTstScn(testnum);
		}
		if(!pubvar.xEnd && pubvar.MyYNdiag){
			pubvar.myMsg=pubvar.StrTable[155];
			shared.myDrawYNWin();
		}
		if(pubvar.MyYesBtn){
			shared.JmpNxtTstScn(testnum);
		}
		pubvar.LowTitle2(guiStyle);
		
	}
	/// <summary>
	/// The options are cleared first so a row not matched below shows no text from the previous
	/// item.
	/// </summary>
	void X4test(){
		int xint=0;
		pubvar.xoopt1 = string.Empty;
		pubvar.xoopt2 = string.Empty;
		pubvar.xoopt3 = string.Empty;
		pubvar.xoopt4 = string.Empty;
		
		pubvar.xtarget = pubvar.mydic.engword[pubvar.myoptions[0]];
		genfakewords(pubvar.xtarget);
		// Whichever row holds the target index shows the true spelling; every other row takes the
		// next unused fake.
		if(pubvar.myoptions[1]==pubvar.myoptions[0]){
			pubvar.xoopt1 = pubvar.xtarget;
		}else{
			pubvar.xoopt1 = selectedfakestr[xint++];
		}
		if(pubvar.myoptions[2]==pubvar.myoptions[0]){
			pubvar.xoopt2 = pubvar.xtarget;
		}else{
			pubvar.xoopt2 = selectedfakestr[xint++];
		}
		if(pubvar.myoptions[3]==pubvar.myoptions[0]){
			pubvar.xoopt3 = pubvar.xtarget;
		}else{
			pubvar.xoopt3 = selectedfakestr[xint++];
		}
		if(pubvar.myoptions[4]==pubvar.myoptions[0]){
			pubvar.xoopt4 = pubvar.xtarget;
		}else{
			pubvar.xoopt4 = selectedfakestr[xint++];
		}
		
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
		
		
		// Stopping coroutines and destroying the sources cuts off any voice still playing before
		// the next item plays its own.
		StopAllCoroutines();
		foreach (AudioSource a in GetComponents<AudioSource>()) Destroy(a);
		// The answer is judged by index, not by text.
		if(pubvar.myoptions[0]==pubvar.myoptions[x1]){
			pubvar.oxs[0,tt]++;
			pubvar.mypick.rightwrong[xt] = true;
		}else{
			pubvar.oxs[1,tt]++;
			pubvar.mypick.rightwrong[xt] = false;
		}
		pubvar.mypick.youranswer[xt] = x1.ToString();
		// When GenItems returns false, xEnd locks the option buttons and EndofTestX closes this
		// test slot.
		if(shared.GenItems()){
			X4test();
		}else{
			pubvar.xEnd = true;
			shared.EndofTestX(tt);
		}
	}
	
	//read voice
	IEnumerator PlaySingleSound(int whx) {
		AudioSource yaudio = (AudioSource)gameObject.AddComponent("AudioSource");
		string soundFile = pubvar.mydic.fn[pubvar.myoptions[whx]];
		yaudio.clip = (AudioClip) Resources.Load("voices/"+soundFile);
		yaudio.Play();
		// The temporary source is destroyed after one clip length.
		yield return new WaitForSeconds(yaudio.clip.length);
		Destroy(yaudio); //釋放記憶體
		
	}
	
	
	/// <summary>
	/// Misspellings are built by replacing one character at a time with its faketable substitutes,
	/// then three neighbouring candidates are picked from a random start.
	/// </summary>
	void genfakewords(string org){
		string mystr = string.Empty;
		int tempint=0;
		int xint;
		
		//reset fakestr[]
		for(int i=0; i<=9; i++){
			fakestr[i] = string.Empty;
		}
		
		xxflag = false;
		// For a phrase, only the longest word is changed, and the rest of the phrase is restored
		// later by addPrePost.
		if(org.Contains(" ")==true){
			mystr = getLongestWord(org);
			xxflag = true;
		}else{
			mystr = org;
		}
		
		
		int lenx = mystr.Length;
		xint=0;
		for(int i=0; i<lenx; i++){
			char tchar = mystr[i];
			tempint = tchar;
			// A lowercase letter at position i yields three variants; for "cat", fakestr becomes
			// kat, chat, ciat, cet, cit, cot, cad, cab, cate.
			if(tchar<=122 && tchar>=97){
				fakestr[xint++] = mystr.Substring(0,i)+faketable[tempint-97,1]+mystr.Substring(i+1,lenx-i-1);
				fakestr[xint++] = mystr.Substring(0,i)+faketable[tempint-97,2]+mystr.Substring(i+1,lenx-i-1);
				fakestr[xint++] = mystr.Substring(0,i)+faketable[tempint-97,3]+mystr.Substring(i+1,lenx-i-1);
			}
			// An uppercase letter uses the same row, with the substitute upper-cased.
			if(tchar<=90 && tchar>=65){
				fakestr[xint++] = mystr.Substring(0,i)+faketable[tempint-65,1].ToUpper()+mystr.Substring(i+1,lenx-i-1);
				fakestr[xint++] = mystr.Substring(0,i)+faketable[tempint-65,2].ToUpper()+mystr.Substring(i+1,lenx-i-1);
				fakestr[xint++] = mystr.Substring(0,i)+faketable[tempint-65,3].ToUpper()+mystr.Substring(i+1,lenx-i-1);
			}
			// Each changed letter adds three candidates, so the loop stops after the third changed
			// letter, which keeps xint within the ten slots; characters other than A–Z and a–z are
			// skipped.
			if(xint>=9){
				break;
			}
		}
		
		if(xxflag==true){
			// The loop stops before the last word, so the words end up separated by single spaces
			// when addPrePost joins them.
			for(int i=0; i<rntstr.Length-1; i++){
				rntstr[i]=rntstr[i]+" ";
			}
		}
		
		xint = 0;
		// Random.Range with integers excludes the upper bound, so the start is 1, 2 or 3 and index
		// 0 is never chosen; for "cat", a start of 2 gives ciat, cet and cit.
		tempint = UnityEngine.Random.Range(1,4); //1,2,3
		for(int i=tempint; i<=9 ; i++){
			if(xxflag==false){
				selectedfakestr[xint] = fakestr[i];
			}else{
				selectedfakestr[xint] = addPrePost(fakestr[i]);
			}
			xint++;
			if(xint>=3){
				break;
			}
		}
		
	}
	
	
	/// <summary>
	/// The phrase is split on single spaces, and the first word of the greatest length wins,
	/// because the comparison is strictly greater.
	/// </summary>
	public string getLongestWord(string inx){
		string mystr=string.Empty;
		whichrnt = -1;
		int tt = 0;
		rntstr = inx.Split(" "[0]);
		for(int i=0; i<rntstr.Length; i++){
			// For "ice cream", "cream" wins at index 1; with equal lengths, the earlier word would
			// be kept.
			if(rntstr[i].Length>tt){
				mystr = rntstr[i];
				tt = mystr.Length;
				if(i>=0) whichrnt = i;
			}
		}
		return mystr;
	}
	
	/// <summary>
	/// The phrase is rebuilt with the misspelled word in place of the chosen one, followed by a
	/// space; the other words come from rntstr with their added spaces.
	/// </summary>
	private string addPrePost(string inx){
		string mystr = string.Empty;
		
		for(int i=0; i<rntstr.Length; i++){
			if(i==whichrnt){
				mystr = mystr + inx + " ";
			}else{
				mystr +=rntstr[i];
			}
		}
		
		return mystr;
	}
	
	
	
}
