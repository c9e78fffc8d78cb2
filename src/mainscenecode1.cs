using UnityEngine;

public class mainscenecode1 : MonoBehaviour {

	void OnApplicationQuit()
	{ 
		// This function captures the event when user accidentally presses the software back button. (e.g. ANDROID)

        Application.CancelQuit ();
        // Force to stay on current scene
	}
	void Update ()
	{ 
	}

    public Texture specIcon;
    public GUISkin testGUIskin;
    public Texture p2Texture;
    /// <summary>
    /// Stored under SavePwd when the first button is pressed; a nonzero value keeps the typed
    /// password in PlayerPrefs, and zero deletes it.
    /// </summary>
    int savePwd;
    /// <summary>
    /// guiStyle is created once and reused for every label, so each label must set its own size,
    /// alignment and color before it draws; guiStyle3 and guiStyle4 are bound to the skin's styles
    /// inside OnGUI.
    /// </summary>
    GUIStyle guiStyle = new GUIStyle(), guiStyle3, guiStyle4;

	
	// init, before update ---------------	
	void Awake()
	{
	}		

	void OnGUI()
    {
        // The scale applies to every later GUI call in this pass, so all rects below use base
        // design coordinates shifted horizontally by deltaW.
        GUIUtility.ScaleAroundPivot(pubvar.scale, pubvar.pivotPoint);
        GUI.skin = testGUIskin;

        GUI.DrawTexture(new Rect(pubvar.deltaW, 0f, pubvar.baseW, pubvar.baseH), p2Texture);

        GUI.DrawTexture(new Rect(pubvar.deltaW + 865, 107, 60, 60), specIcon);

        guiStyle.fontSize = 28;
        guiStyle.alignment = TextAnchor.MiddleCenter;
        guiStyle.wordWrap = true;
        guiStyle.normal.textColor = pubvar.myTitleColor;
        GUI.Label(new Rect(pubvar.deltaW+270,  90,  600, 100), pubvar.myTitle + pubvar.StrTable[57], guiStyle);

		guiStyle.fontSize = 30;
		guiStyle.alignment = TextAnchor.MiddleRight;

        // GUIStyle is a class, so this takes the skin's own text field style rather than a copy,
        // and the changes below alter that skin style.
        guiStyle4 = GUI.skin.textField;
        guiStyle4.fontSize = 30;
        guiStyle4.alignment = TextAnchor.MiddleLeft;    
        guiStyle4.hover.textColor = pubvar.mycolor6;

        pubvar.stringOfEmail = GUI.TextField(new Rect(pubvar.deltaW+336,  285, 458, 53), pubvar.stringOfEmail, guiStyle4);

		// The mask character is '*' and input is capped at 40 characters.
		pubvar.stringOfPwd = GUI.PasswordField(new Rect(pubvar.deltaW+336,  372, 458, 53), pubvar.stringOfPwd, "*"[0], 40, guiStyle4);

		guiStyle.fontSize = 18;
		guiStyle.wordWrap = true;
		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.normal.textColor = pubvar.mycolor8;

		GUI.Label (new Rect (pubvar.deltaW, 438, pubvar.baseW, 35), pubvar.myMsg, guiStyle);

		guiStyle.fontSize = 30;
		guiStyle.normal.textColor = pubvar.mycolor6;
		guiStyle.alignment = TextAnchor.MiddleLeft;
		
		guiStyle3 = GUI.skin.button;
		guiStyle3.fontSize = 30;
		guiStyle3.alignment = TextAnchor.MiddleCenter;
		
        // The credentials are saved before the shared fields are overwritten below, so PlayerPrefs
        // keeps what the user typed.
        if (GUI.Button (new Rect (pubvar.deltaW + 90, 600, 200, 50), pubvar.StrTable[8], guiStyle3)) {

            PlayerPrefs.SetString ("PlayerEmail", pubvar.stringOfEmail);
            
            PlayerPrefs.SetInt ("SavePwd", savePwd);
            if (savePwd != 0) {
                PlayerPrefs.SetString ("stringOfPwd", pubvar.stringOfPwd);
            } else {
                PlayerPrefs.DeleteKey ("stringOfPwd");
            }


            // Puts the shared state into a logged-in demo session without contacting the server,
            // with flags matching those a successful server login sets.
            pubvar.xmode = 0;
            pubvar.LoginSuccessFlag = 1;						
            pubvar.stringOfEmail = "Demo";
            pubvar.stringOfPwd = "Demo";
            pubvar.anaFlag = true;
            pubvar.upLoadFlag = false;


            Application.LoadLevel ("LearnMain");
				
				
        }
		
		// 操作手册按钮
		
		guiStyle3.fontSize = 22;
        if(GUI.Button(new Rect(pubvar.deltaW+305,600, 200, 50), pubvar.StrTable[171], guiStyle3))
		{
            Application.OpenURL(pubvar.HelpBaseAddr);
		}
		
		
		
		
		guiStyle3.fontSize = 30;
        if(GUI.Button(new Rect(pubvar.deltaW+519, 600, 200, 50), pubvar.StrTable[9], guiStyle3))
		{
            Application.LoadLevel("CopyrightScene");
			
		}
		
        if(GUI.Button(new Rect(pubvar.deltaW+734,600, 200, 50), pubvar.StrTable[10], guiStyle3))
		{
            Application.OpenURL(pubvar.serverBaseAddr);
		}
		
         // The year is read from characters 8 to 11 of VerStr, so VerStr must be at least 12
         // characters long or Substring throws.
         string myCopTxt =   "Copyright © 2013~" + pubvar.VerStr.Substring(8, 4) + " All rights reserved.\n" + pubvar.myCmpNm + "(Northwind Study Systems) Inc.\n" + pubvar.VerStr;

        guiStyle.normal.textColor = pubvar.mycolor7;

        guiStyle.fontSize = 20;
        guiStyle.alignment = TextAnchor.MiddleCenter;
        



        GUI.Label(new Rect(pubvar.deltaW,   680, pubvar.baseW, 90), myCopTxt, guiStyle);
    }
    


}
