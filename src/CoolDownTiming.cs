/*
 * Shows the real time elapsed since Start in a sibling Text, unaffected by time scale, using a
 * table of two-digit strings from "00" to "59". draw_minute shows "mm:ss", grow shows the seconds
 * left in the current minute, and otherwise only the seconds are shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoolDownTiming : MonoBehaviour {

	private Text txt;
	public float start_time;
	public int minute;
	public int seconde;
	public string[] soixante;
	public bool draw_minute;
	public bool grow;
	// Use this for initialization
	void  Start () {
		txt = GetComponent<Text> ();
		start_time = Time.realtimeSinceStartup;
		soixante = new string[60];
		for (int i = 0; i < 60; i++) {
			if (i < 10) {
				soixante [i] = "0" + i;
			} else {
				soixante [i] = string.Empty + i;
			}
		}
	}
	
	public void  LateUpdate () {
		FormatTime(Time.realtimeSinceStartup - start_time);
	}

	void FormatTime (float value) {
			minute = (int)(value / 60F);
			seconde = (int)(value % 60F);
		if (draw_minute) {
			txt.text = soixante [minute] + ":" + soixante [seconde];
		} else if (grow) {
			// At 15 seconds this shows "45"; at 0 the modulo maps 60 back to "00".
			txt.text = soixante [(60 - seconde) % 60];
		} else {
			txt.text = soixante [seconde];
		}
	}
	// Update is called once per frame
	void  Update () {
		
	}
}
