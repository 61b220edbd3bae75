using UnityEngine;

public class EndCheck : MonoBehaviour {

	// Use this for initialization
	void  Start () {
		// The tag is set at Start, so each checkpoint is counted as long as it stays active.
		transform.tag = "Fast";
	}
	
	// Update is called once per frame
	void  Update () {
		
	}

	void OnTriggerEnter (Collider other) {
		if (other.transform.root.tag == "Player") {
			gameObject.SetActive(false);
			// FindGameObjectsWithTag only finds active objects, so the count reaches zero only
			// after every checkpoint has been disabled.
			if (GameObject.FindGameObjectsWithTag ("Fast").Length == 0) {
				easy.me.finish ("ALLCHECK");
			}
		}
	}
}
