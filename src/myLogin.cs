/*
 * Runs a login as a coroutine against web endpoints and reports the outcome only through static
 * pubvar fields, chiefly myMsg, and by loading LearnMain. In mode 2 it first checks an invigilator
 * email and fetches a certificate record that holds date, time and usage limits. The main reply is
 * parsed into fields: the password is compared, a 30-character code string is checked, the code's
 * tier character limits the online count through chkNumOnLine, and a server checksum is compared
 * with local word counts. A checksum mismatch posts both amounts to a difference URL instead of
 * logging in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class myLogin {
	pubvar shared = new pubvar();

	string DBreturnStr = string.Empty;
	string DBreturnStr2 = string.Empty;
	string DBreturnGetCertStr = string.Empty;
    string DBreturnInvigilator = string.Empty;

	string deadlinedate=string.Empty;
	string deadlinetime=string.Empty;
	
	public string inputUserName;
	/// <summary>
	/// Filled from the certificate reply in mode 2 and used later for the date, time and quantity
	/// checks.
	/// </summary>
	private string xcertscodeid, xdateStart, xdateEnd, xtimeStart, xtimeEnd, xauthCode;
	private int xmaxQty;
	public string[] rntstr;
	public string[] rntCert;
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	/// <summary>
	/// Returns an IEnumerator that yields WWW requests; it does its work only when a MonoBehaviour
	/// runs it as a coroutine, which waits for each request before resuming.
	/// </summary>
	public IEnumerator LoginToDB( string username)
	{
		var LoginForm  =  new WWWForm();
		LoginForm.AddField("email", username);
		
        // Both requests start as soon as they are constructed, so they run while the mode 2 branch
        // waits on its own requests.
        WWW www = new WWW ( pubvar.LoginURL, LoginForm );
        WWW www2 = new WWW ( pubvar.LoginURL2, LoginForm );

        if( pubvar.xmode == 2 ) {
            var InvigilatorForm  =  new WWWForm();
            InvigilatorForm.AddField("email", pubvar.atxt2);
            WWW www2Form = new WWW ( pubvar.LoginURL, InvigilatorForm );
            yield return www2Form;
            DBreturnInvigilator = www2Form.text;

            if (www2Form.error != null || DBreturnInvigilator == string.Empty) {
                pubvar.myMsg = pubvar.StrTable[71];
                yield break;
            }
            
            // A reply starting with '-' signals failure; a '5' in the second character selects
            // message 172, any other character selects message 15.
            if(DBreturnInvigilator[0] == '-') {
                if(DBreturnInvigilator[1] == '5') {
                    pubvar.myMsg = pubvar.StrTable[172];
                } else {
                    pubvar.myMsg = pubvar.StrTable[15];
                }
                yield break;

            }

            
            
            var CertgetForm  =  new WWWForm();
            CertgetForm.AddField("xcert", pubvar.atxt1);
            WWW wwwgetCert = new WWW ( pubvar.getCertURL, CertgetForm );
            
            yield return wwwgetCert;
            
            DBreturnGetCertStr = wwwgetCert.text;
            
            // On a '-' reply only the message is set, and execution goes on to the main login with
            // the certificate fields unchanged.
            if(DBreturnGetCertStr[0] == '-') {
				pubvar.myMsg = pubvar.StrTable[15];
                
				// 沒有此認證碼

            }
            
            else {
                // Drops two characters from each end before splitting on commas; for example a
                // 10-character reply "ab123456yz" becomes "123456".
                DBreturnGetCertStr = DBreturnGetCertStr.Substring(2,DBreturnGetCertStr.Length-4);
                rntCert = DBreturnGetCertStr.Split(","[0]);
                // With eight entries, indices 0 to 5 lose their first and last character, while
                // entries 6 and 7 are left as they are and parsed as integers.
                for(int j = 0; j < rntCert.Length-2; j++){ // remove quote from the value
                    rntCert[j] = rntCert[j].Substring(1,rntCert[j].Length-2);
                }

                xcertscodeid = rntCert[0];
                // Turns a "YYYY-MM-DD" value into "YYYYMMDD" by skipping the separators at
                // positions 4 and 7, so it can be compared as a string with the server date.
                xdateStart = rntCert[1].Substring(0,4)+rntCert[1].Substring(5,2)+rntCert[1].Substring(8,2);
                xdateEnd = rntCert[2].Substring(0,4)+rntCert[2].Substring(5,2)+rntCert[2].Substring(8,2);
                xtimeStart = rntCert[3];
                xtimeEnd = rntCert[4];
                xauthCode = rntCert[5];
                xmaxQty = int.Parse(rntCert[6]);
                pubvar.xusedQty = int.Parse(rntCert[7]);
                
            }
        }
        yield return www;

        // Only the main request's error is checked before its text is parsed.
        if (www.error != null) {
            pubvar.myMsg = pubvar.StrTable[71];
            yield break;
        }

        yield return www2;

		DBreturnStr = www.text;
        DBreturnStr2 = www2.text;
        
        // Expects a reply shaped like "YYYYMMDD?hhmmss": characters 0 to 7 become the date,
        // character 8 is skipped, and the time becomes "hh:mm:ss".
        pubvar.myServerDate = DBreturnStr2.Substring(0,8);
        pubvar.myServerTime = DBreturnStr2.Substring(9,2)+":"+DBreturnStr2.Substring(11,2)+":"+DBreturnStr2.Substring(13,2);

		if (DBreturnStr [0] == '-') {
			
			if (DBreturnStr [1] == '5') {
				
				pubvar.myMsg = pubvar.StrTable[16];
				
				
			} else {
				
				// Message..., Failed no match
				
				pubvar.myMsg = pubvar.StrTable[15];			
			}
		}
        
        else {
            // Same two-character trim as the certificate reply, but entries are split on ';' and
            // every entry loses its first and last character. Index 1 holds the password, 2 a
            // date, 3 the online count, 4 the 30-character code, 5 the checksum, 7 the permit ID,
            // 9 the user name and 10 to 12 the name fields.
            DBreturnStr = DBreturnStr.Substring(2,DBreturnStr.Length-4);
            
            rntstr = DBreturnStr.Split(";"[0]);
            for(int j = 0; j < rntstr.Length; j++){
                 rntstr[j] = rntstr[j].Substring(1,rntstr[j].Length-2);			
            }
			
            pubvar.myPermit_ID = rntstr[7];	

            pubvar.myUserName = rntstr[9];			

			if (rntstr[10] == null) {
				rntstr[10] = string.Empty;				
			}
			if (rntstr[11] == null) {				
				rntstr[11] = string.Empty;
			}
			
			// Empty name-format entries default to "0".
			if(rntstr[12] == string.Empty || rntstr[12] == null){
				rntstr[12] = "0";				
			}
			
			if(rntstr[13] == string.Empty || rntstr[13] == null){
	            rntstr[13] =  "0";
			}


            pubvar.myEngLastNm = rntstr[10];			
            pubvar.myEngFirstNm = rntstr[11];			
            pubvar.myNmFmt = rntstr[12];		

			// With atxt1 set in mode 0, the code string becomes thirty zeros, so every character
			// read from it below is '0'.
			if (pubvar.atxt1 != string.Empty && pubvar.xmode == 0) {
				rntstr[4] = "000000000000000000000000000000";
			}	
			

			
            if(rntstr[1] == pubvar.stringOfPwd) {				
                pubvar.myMsg = pubvar.StrTable[18];

                // All character reads below index into this string up to position 29, so any other
                // length stops the login here.
                if (rntstr[4].Length != 30) {
                    
                    pubvar.myMsg = pubvar.StrTable[154]; 				
					
                    yield break;
					
                }

                // Dates are "YYYYMMDD" and times "hh:mm:ss", both fixed-width digit strings, so
                // string order matches time order. Each failure resets xauthCode, clears atxt1,
                // drops to mode 1 and exits.
                if(pubvar.xmode == 2) {
					
                    // check date valid
                    if(string.Compare(pubvar.myServerDate, xdateStart) < 0 || string.Compare(xdateEnd, pubvar.myServerDate) < 0) {
                        pubvar.myMsg = pubvar.StrTable[19] + xdateStart + "~" + xdateEnd + ".";
                        xauthCode = "000000000000000000000000000000";
                        pubvar.atxt1 = string.Empty;
                        pubvar.xmode = 1;
						
                        yield break;
                    }

                    // check time valid
                    if(string.Compare(pubvar.myServerTime, xtimeStart) < 0 || string.Compare(xtimeEnd, pubvar.myServerTime) < 0) {
                        pubvar.myMsg = pubvar.StrTable[20] + xtimeStart + "~" + xtimeEnd + ".";
                        xauthCode = "000000000000000000000000000000";
                        pubvar.atxt1 = string.Empty;
                        pubvar.xmode = 1;
                        
                        yield break;
                    }

                    // check usedqty
                    if(xmaxQty <= pubvar.xusedQty) {
                        pubvar.myMsg = pubvar.StrTable[21] +xmaxQty+ pubvar.StrTable[22];
                        xauthCode = "000000000000000000000000000000";
                        pubvar.atxt1 = string.Empty;
                        pubvar.xmode = 1;
                        
                        yield break;
                    }
                    
                    
                    // From here on the certificate's code replaces the account's code for every
                    // character check.
                    rntstr[4] = xauthCode;
                    
                    
                    pubvar.xusedQty = pubvar.xusedQty + 1;
                    
                    
                    
                    
                }

                // The deadline date comes from entry 2 and the time from the server's six time
                // digits; in mode 2 the certificate end date replaces the date.
                deadlinedate = rntstr[2].Substring(0,4)+rntstr[2].Substring(5,2)+rntstr[2].Substring(8,2);
                deadlinetime = DBreturnStr2.Substring(9,6);

                if(pubvar.xmode == 2) {
                    deadlinedate = xdateEnd;
                    
                }
                
                if(pubvar.xmode != 1) {
                    pubvar.myMsg = pubvar.StrTable[23];
                }

                // Characters are taken from fixed positions in the code: index 27 is the online
                // tier, index 2 can contain 'z', index 29 goes to PKAuth, and indexes 0 and 1 are
                // the OS and mode characters. authBit must be between 3 and 30 for the first
                // Substring to stay in range.
                string tmp1 = rntstr[4].Substring(pubvar.authBit-3,1) + rntstr[4].Substring(pubvar.authBit-1,1);
                string tmp2 = rntstr[4].Substring(27,1);
                string tmp3 = rntstr[4].Substring(2,1);
                pubvar.PKAuth = rntstr[4].Substring(29,1);
				
                string tmpOS = rntstr[4].Substring(0,1);
                string tmpTcScTstLrn = rntstr[4].Substring(1,1);
                
                
                    // int.Parse throws if entry 5 is not numeric, which ends the coroutine with no
                    // message set.
                    pubvar.checksum = int.Parse(rntstr[5]);
		
				pubvar.myMsg = pubvar.StrTable[24];
		
                // The online count from entry 3 is tested against the limit picked by code
                // character 27.
                pubvar.numOnLine = int.Parse(rntstr[3]);
                // check online qty
                if(chkNumOnLine(tmp2)) {
                    // normal authcode should be able to check checksum!!!

                    if(pubvar.checksum == (pubvar.numWdLearned + pubvar.numWdDel) || tmp3.Contains("z")) {
						
                        // Record diff
                        // myPermit_ID, Grade, dbAmt, clientAmt
						if(tmp3.Contains("z") && pubvar.checksum != (pubvar.numWdLearned + pubvar.numWdDel)){
					        // Under the 'z' bypass, a mismatch is still posted to the difference
					        // URL before login goes on; the post's result is not checked.
					        var PermitForm  =  new WWWForm();
                            PermitForm.AddField("permit_ID", pubvar.myPermit_ID);
                            PermitForm.AddField("xgrade", pubvar.myGrade);
                            
                            PermitForm.AddField("clientAmt", (pubvar.numWdLearned + pubvar.numWdDel));
                            PermitForm.AddField("dbAmt", pubvar.checksum);
							
					        WWW wwwdiff = new WWW ( pubvar.AmtDiffURL, PermitForm );
					        yield return wwwdiff;		
						}

                        pubvar.numOnLine = pubvar.numOnLine + 1;
						
                        pubvar.myMsg = pubvar.StrTable[25]+ pubvar.myUserName;
                        
                        Application.LoadLevel("LearnMain");
                        
                    } else {
                        // On a checksum mismatch the login is marked failed and both amounts are
                        // posted; the message shows the local total if the post succeeds, or
                        // message 88 if it fails.
                        pubvar.LoginSuccessFlag = 0;
                        
                        // Record diff
                        // myPermit_ID, Grade, dbAmt, clientAmt
                        
                        var ProgressForm1  =  new WWWForm();
                        ProgressForm1.AddField("permit_ID", pubvar.myPermit_ID);
                        ProgressForm1.AddField("xgrade", pubvar.myGrade);

                        ProgressForm1.AddField("clientAmt", (pubvar.numWdLearned + pubvar.numWdDel));
                        ProgressForm1.AddField("dbAmt", pubvar.checksum);

                        WWW wwwdiff = new WWW ( pubvar.AmtDiffURL, ProgressForm1 );
                        yield return wwwdiff;
                        
                        
                        if (wwwdiff.error != null)
                        {
                            pubvar.myMsg = pubvar.StrTable[88];
                        }
                        else
                        {
                            pubvar.myMsg = pubvar.StrTable[91] + (pubvar.numWdLearned + pubvar.numWdDel) + pubvar.StrTable[92];
                        }
                        yield break;
                    }
                    
                    // Login Success
                    pubvar.myMsg = pubvar.StrTable[25] + pubvar.myUserName;
                    pubvar.LoginSuccessFlag = 1;
                    pubvar.anaFlag = true;
                    pubvar.upLoadFlag = false;
                    Application.LoadLevel("LearnMain");
                    
                    
                } else {
                    
                    // The tier's online limit has been reached, or the tier character is not one
                    // that chkNumOnLine accepts.
                    pubvar.myMsg = pubvar.StrTable[26];
                    // exceed permited online number...
                    
                }
                
            } else {
                // The password does not match entry 1 exactly.
                pubvar.myMsg = pubvar.StrTable[30];
            }

        }
	}
	


	/// <summary>
	/// Returns true only when tmp1 contains one of the first four authCode entries and the OS
	/// character matches the running platform: 0 Windows, 1 Android, 2 macOS, 3 iPhone, z any.
	/// After that, mode "2" turns the result false, and every other mode value, including unlisted
	/// ones, leaves it true.
	/// </summary>
	bool chkAuthCode(string tmp1, string tmpTcScTstLrn, string tmpOS) {
		
		bool rtn = false;

        
		if(tmp1.Contains(pubvar.authCode[0]) || tmp1.Contains(pubvar.authCode[1]) || tmp1.Contains(pubvar.authCode[2]) || tmp1.Contains(pubvar.authCode[3])){


            switch (tmpOS)
            {
                case "0":
                    if(Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsWebPlayer) {
                        rtn = true;
                    }
                    break;
                    
                case "1":
                    if(Application.platform == RuntimePlatform.Android) {
                        rtn = true;
                    }
                    break;
                    
                case "2":
                    if(Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXDashboardPlayer) {
                        rtn = true;
                    }
                    break;

                case "3":
                    if(Application.platform == RuntimePlatform.IPhonePlayer) {
                        rtn = true;
                    }
                    break;
					
				case "z":
                        rtn = true;
					break;
	
            }	

			if(rtn) {
    			switch (tmpTcScTstLrn)
    			{
    				case "0":// both Test and Learn
	                    rtn = true;
    					break;
    				case "1":// learn only
                        rtn = true;
    					break;
    
    				case "2":// test only
                        rtn = false;
    					break;
						
					case "z":
						rtn = true;
    					break;
    
				}
			} else {
			    rtn = false;
			}
			
		} else {

			rtn = false;
		}
		
		return rtn;
	}


	
	/// <summary>
	/// Maps the tier character to an exclusive online limit: '0' is 5, '1' is 50, and each step
	/// after that adds 50, so '9' is 450, 'a' is 500 and 'y' is 1700. 'z' has no limit, and any
	/// other character returns false. For example, tier '1' passes with 49 online and fails with
	/// 50.
	/// </summary>
	bool chkNumOnLine(string tmp2) {
		
		bool rtn = false;
		
		switch (tmp2)
		{
				
		case "0":// max 5
			if(pubvar.numOnLine < 5) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "1":// max 50
			if(pubvar.numOnLine < 50) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			
			
			break;
			
		case "2":// max 100
			if(pubvar.numOnLine < 100) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "3":// max 150
			if(pubvar.numOnLine < 150) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "4":// max 200
			if(pubvar.numOnLine < 200) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "5":// max 250
			if(pubvar.numOnLine < 250) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "6":// max 300
			
			if(pubvar.numOnLine < 300) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "7":// max 350
			if(pubvar.numOnLine < 350) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "8":// max 400
			if(pubvar.numOnLine < 400) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "9":// max 450
			if(pubvar.numOnLine < 450) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
		case "a":// max 500
			if(pubvar.numOnLine < 500) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "b":// max 550
			if(pubvar.numOnLine < 550) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "c":// max 600
			if(pubvar.numOnLine < 600) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "d":// max 650
			if(pubvar.numOnLine < 650) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "e":// max 700
			if(pubvar.numOnLine < 700) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "f":// max 750
			if(pubvar.numOnLine < 750) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "g":// max 800
			if(pubvar.numOnLine < 800) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "h":// max 850
			if(pubvar.numOnLine < 850) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "i":// max 900
			if(pubvar.numOnLine < 900) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "j":// max 950
			if(pubvar.numOnLine < 950) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "k":// max 1000
			if(pubvar.numOnLine < 1000) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "l":// max 1050
			if(pubvar.numOnLine < 1050) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "m":// max 1100
			if(pubvar.numOnLine < 1100) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "n":// max 1150
			if(pubvar.numOnLine < 1150) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "o":// max 1200
			if(pubvar.numOnLine < 1200) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "p":// max 1250
			if(pubvar.numOnLine < 1250) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "q":// max 1300
			if(pubvar.numOnLine < 1300) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "r":// max 1350
			if(pubvar.numOnLine < 1350) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "s":// max 1400
			if(pubvar.numOnLine < 1400) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "t":// max 1450
			if(pubvar.numOnLine < 1450) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "u":// max 1500
			if(pubvar.numOnLine < 1500) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "v":// max 1550
			if(pubvar.numOnLine < 1550) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "w":// max 1600
			if(pubvar.numOnLine < 1600) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "x":// max 1650
			if(pubvar.numOnLine < 1650) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
			
		case "y":// max 1700
			if(pubvar.numOnLine < 1700) {
				rtn = true ;
			} else {
                rtn = false ;
            }
			break;
		case "z":
            rtn = true ;
			break;
		}
		
		
		return rtn;
	}

}
