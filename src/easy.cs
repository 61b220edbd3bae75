/*
 * Shares the player, score and end text through me, set in Awake; finish shows and logs a message.
 */
using UnityEngine;
using UnityEngine.UI;

public class easy : MonoBehaviour {

	static public easy me {
		get; private set;
	}
	public GameObject iam;
	public int score;
	public bool youwin;
	public Text txt_end;

	void Awake () {
		me = this;
	}

	public void finish (string message) {
		txt_end.gameObject.SetActive (true);
		txt_end.text = message;
		Debug.Log ("finish " + message);
	}
}
