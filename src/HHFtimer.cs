using UnityEngine;

/// <summary>
/// Countdown on pubvar.timeRemaining, counted down by Update in seconds of frame time.
/// </summary>
public class HHFtimer : MonoBehaviour {

  // Use this for initialization
  void Start() {

  }

  // Update is called once per frame
  void Update() {
    if (pubvar.timeRemaining > 0) {               // 我的 HHF-timer
      pubvar.timeRemaining -= Time.deltaTime;
    }
  }

  public bool TestXOver() {
    if (pubvar.timeRemaining <= 0)
      return true;
    else
      return false;
  }

  /// <summary>
  /// Splits seconds into two fields with zero padding: 125 seconds gives "02:05".
  /// </summary>
  public string timeStr(float timenum) {
    int h = (int)(timenum / 60);
    int m = (int)(timenum % 60);
    return h.ToString("00") + ":" + m.ToString("00");
  }

} // 程式結尾HHF-timer
