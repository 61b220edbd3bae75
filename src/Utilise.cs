/*
 * Turns a trigger zone into a usable station. When the local player (easy.me.iam) enters with an
 * Animator, a button appears, and pressing it runs Routine. Routine snaps the player's root to
 * go_here plus off and waits wait seconds. It then adds one to easy.me.score, adds this station's
 * stats to the current character, plays sone and restores the saved pose. ready is false during
 * the routine and for 2 seconds after, and OnTriggerEnter ignores entries while it is false.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using System.Collections;

public class Utilise : MonoBehaviour {

	public Transform go_here;
	public Button bt;
	public Animator meca;
	public string action;
	public float wait;
	Vector3 last_pos;
	Quaternion last_rot;
	public Vector3 off;
	public Sonnore sone;

	[Header(" STAT ")]
	public int atk;
	public int def;
	public int speed;
	public int nitro;
	public bool ready;

	// Use this for initialization
	void Start () {
		bt.onClick.AddListener(() => {
			Action();
		});
		bt.gameObject.SetActive(false);
	}

	public Vector3 CloseMesh() {
		NavMeshHit hit;
		// Searches within 500 units on area mask 1 and returns Vector3.zero when no NavMesh point
		// is found.
		if (NavMesh.SamplePosition (transform.position, out hit, 500f, 1)) {
			return hit.position;
		}
		return Vector3.zero;
	}

	public void Action () {
		StartCoroutine("Routine");
		bt.gameObject.SetActive(false);
	}

	public IEnumerator Routine () {
		ready = false;
		Animator tmeca = meca;
		tmeca.Play(action);
		tmeca.transform.root.GetComponent<NavMeshAgent>().Stop();
		last_pos = tmeca.transform.root.transform.position;
		last_rot = tmeca.transform.root.transform.rotation;
		// The agent is stopped, then disabled a frame later, so it cannot move the root teleported
		// next. It is re-enabled only after the saved position and rotation are restored.
		yield return new WaitForEndOfFrame();
		tmeca.transform.root.GetComponent<NavMeshAgent>().enabled = false;
		tmeca.transform.root.transform.position = go_here.transform.position + off;
		tmeca.transform.root.transform.rotation = go_here.transform.rotation;
		yield return new WaitForSeconds(wait);
		easy.me.score++;
		// Each stat is clamped to 0 to 100, so atk 95 plus a station atk of 10 gives 100.
		GameManager.me.perso[GameManager.me.inperso].atk = Mathf.Clamp(GameManager.me.perso[GameManager.me.inperso].atk + atk, 0, 100);
		GameManager.me.perso[GameManager.me.inperso].def = Mathf.Clamp(GameManager.me.perso[GameManager.me.inperso].def + def, 0, 100);
		GameManager.me.perso[GameManager.me.inperso].speed = Mathf.Clamp(GameManager.me.perso[GameManager.me.inperso].speed + speed, 0, 100);
		GameManager.me.perso[GameManager.me.inperso].nitro = Mathf.Clamp(GameManager.me.perso[GameManager.me.inperso].nitro + nitro, 0, 100);
		Sonman.me.play_sound(sone, transform.position);
		tmeca.Play("idle");
		CloseMesh();
		tmeca.transform.root.transform.position = last_pos;
		tmeca.transform.root.transform.rotation = last_rot;
		yield return new WaitForEndOfFrame();
		tmeca.transform.root.GetComponent<NavMeshAgent>().enabled = true;
		Invoke("After", 2f);
	}
	public void After () {
		ready = true;
	}

	public void OnTriggerEnter(Collider other) {
		if (!ready) {
			return;
		}
		if (other.transform.root.gameObject == easy.me.iam) {
			if (other.transform.GetComponentInChildren<Animator>() != null) {
				bt.gameObject.SetActive(true);
				meca = other.transform.GetComponentInChildren<Animator>();
			}
		}
	}

	public void OnTriggerExit(Collider other) {
		if (other.transform.root.gameObject == easy.me.iam) {
			if (meca != null) {
				bt.gameObject.SetActive(false);
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
