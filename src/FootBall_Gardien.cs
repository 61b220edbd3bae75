/*
 * Drives one footballer, human or bot, through a state machine keyed on ff. In the running state
 * the body chases a separate Target transform through Rigidbody velocity. During set pieces it
 * plays an animation and hands the ball to FootBall_Team once the clip is half done. Target is
 * created in Start and moved by Simple, by TryJump's DOTween jump, or directly onto the ball.
 * Resest puts both back at the start position.
 */
using UnityEngine;
using DG.Tweening;

public class FootBall_Gardien : MonoBehaviour {

	public AnimationHandle animationState;
	public delegate void AnimationHandle();
	public bool iambot;
	public int int_team;
	public foot ff;

	[System.Serializable]
	public class action  {
		public string Animation;
		public bool isplay;
	}

	public action act_simple;
	[HideInInspector]
	public Rigidbody rig;
	[HideInInspector]
	public Animator meca;
	public Collider ColliderPos;
	public Transform Target;
	public float speed = 15;
	public Vector3 last_pos;
	public Vector3 calcul_velocity;
	public string str = "magnitude";
	public float Magnitude;
	public Ballon ballon;
	FootBall_Team team;
	public Vector3 start_pos;
	public bool shoot;
	public bool trow;
	public float Distance;
	public bool Ontime;
	// Use this for initialization
	void Start () {
		meca = gameObject.GetComponentInChildren<Animator> ();
		rig = gameObject.GetComponentInChildren<Rigidbody> ();
		team = FindObjectOfType<FootBall_Team> ();
		ballon = FindObjectOfType<Ballon> ();
		Target = new GameObject ().transform;
		Target.name = "T" + name;
		Target.position  = transform.position;
		start_pos = transform.position;
		animationState = Wait;
	}

	public void Wait () {
		
	}

	public void Resest () {
		transform.position = start_pos;
		Target.position  = start_pos;
		Target.DOKill ();
	}

	public void  Controle(){
		if (Input.GetMouseButtonDown (0)) {
			GameManager.me.wood = 0;	
		}

		if (Input.GetMouseButton (0)) {
			// Charge resets to 0 on press, then rises by 1 per call while held, capped at 100;
			// shoot is raised for one second after release.
			GameManager.me.wood = Mathf.Clamp (GameManager.me.wood + 1, 0, 100);
		}

		if (Input.GetMouseButtonUp (0)) {
			shoot = true;
			Invoke ("Set_False", 1);
		}
	}

	public void Set_False () {
		shoot = false;
	}

	/// <summary>
	/// Picks the point of the ball's predicted path closest to a fixed point at x 2.5 for bots or
	/// -2.5 otherwise, then clamps x. A bot pick at x 5 becomes -2, and a player pick at x -10
	/// becomes 2.
	/// </summary>
	public Vector3 check_jump () {
		float nearest = 1000;
		Vector3 NewDestination = Vector3.zero;
		Vector3 position = transform.position;
		if (iambot) {
			position = new Vector3 (2.5F, 0, 0);
		} else {
			position = new Vector3 (-2.5F, 0, 0);
		}
		foreach (Vector3 A in ballon.segments) {
			float C = Vector3.Distance (A, position);
			if (C < nearest) {
				nearest = C;
				NewDestination = A;
			} 
		}
		if (iambot) {
			NewDestination.x = Mathf.Clamp (NewDestination.x,-80, -2);
		} else {
			NewDestination.x = Mathf.Clamp (NewDestination.x, 2,80);
		}
		return NewDestination;
	}
	
	public void after () {
		Ontime = false;
	}

	public void Penalty () {
	}
	
	public void  Simple () {
		// act_simple.isplay keeps the animation from restarting on every call.
		if (!act_simple.isplay) {
			act_simple.isplay = true;
			meca.Play (act_simple.Animation);
		}

		Vector3 older = transform.position;
		Vector3 newer = Target.position;
		if (older.z > newer.z) {
			meca.SetBool ("miroir", false);
		} else {
			meca.SetBool ("miroir", true);
		}
		// Target keeps its x, follows the ball's z within -4.5 to 4.5, and sits at y 0.
		Vector3 NPos = Target.transform.position;
		NPos.z = ballon.transform.position.z;
		NPos.z = Mathf.Clamp (NPos.z, -4.5F, 4.5F);
		NPos.y = 0;
		Target.position = NPos;
	}
	
	public void FixedUpdate () { 
		AnimatorStateInfo animstate = meca.GetCurrentAnimatorStateInfo (0);
		if (ff == foot.off) {

		} else if (ff == foot.Runne) {
			float ball_from_start = Vector3.Distance (ballon.transform.position, start_pos);
			// Within 5 units of the start spot, the ball itself becomes the ground-level target.
			if (ball_from_start < 5) {
				Vector3 po = ballon.transform.position;
				po.y = 0;
				Target.transform.position = po;
			} else {
				Simple ();
			}
			Move();
		} else if (ff == foot.Centre) {
		} else if (ff == foot.Corner) {
		} else if (ff == foot.Goalkick) {
			if (animstate.IsName ("Base Layer.SoccerPassHeavy")) {
				// A normalizedTime above 0.5 means the clip is past its half; ff changes here, so
				// the kick is handed off once.
				if (animstate.normalizedTime > 0.5F) {
					ff = foot.Runne;
					team.Shoot(gameObject);
					team.Set_All(foot.Runne);
				}
			} else {
				meca.Play("SoccerPassHeavy");
			}
		} else if (ff == foot.Penalty) {
		} else if (ff == foot.Special) {
		} else if (ff == foot.Touche) {
			if (animstate.IsName ("Base Layer.SoccerKeeperThrow")) {
				if (animstate.normalizedTime > 0.5F) {
					team.passe(gameObject);
					ff = foot.Runne;
					team.Set_All(foot.Runne);
				}
			} else {
				meca.Play("SoccerKeeperThrow");
			}
		} else if (ff == foot.tacle) {
		} else if (ff == foot.down) {
		}
	}

	public void SimpleRoutine () {
		
	}

	private void Move () {
		if (ballon.ready) {
			animationState ();
		}
		Distance = Vector3.Distance (transform.position, ballon.transform.position);
		Vector3 newdiff = (Target.position - transform.position);
		newdiff = newdiff.normalized;
		float q = Vector3.Distance (Target.position, transform.position);
		// Velocity is scaled by deltaTime, so speed 15 at a 0.02 step gives 0.3, and a fifth of
		// that within 1 unit of Target.
		if (q < 1) {
			rig.velocity = newdiff * Time.deltaTime * speed / 5;
		} else {
			rig.velocity = newdiff * Time.deltaTime * speed;
		}
		// Magnitude comes from the actual displacement since the last step, and the animator value
		// eases toward it at rate deltaTime times 35.
		calcul_velocity = (transform.position - last_pos) / Time.deltaTime;
		Magnitude = calcul_velocity.magnitude;
		last_pos = transform.position;
		meca.SetFloat (str, Mathf.Lerp (meca.GetFloat (str), Magnitude, Time.deltaTime * 35));
		meca.SetFloat ("Horizontal", rig.velocity.x);
		meca.SetFloat ("Vertical", rig.velocity.z);
	}

	public void TryJump () {
		Vector3 A = ballon.transform.position;
		Vector3 B = transform.position;
		A.y = 0;
		B.y = 0;
		Distance = Vector3.Distance (A, B);

		// Jumps only when the team is ready, the ball is under 75 ground units away, and the
		// current ball holder is on the other team. Ontime then blocks another jump for 1.25
		// seconds.
		if (team.ready && Distance < 75F && team.WhoPlay.int_team != int_team && team.WhoPlay != this) {
			if (!Ontime) {
				Debug.Log ("TRY JUMMP");
				meca.Play ("CheerJump");
				Vector3 p = check_jump ();
				p.y = 0;
				// Tweens Target, not the body, along one 0.5-second arc with power 300; Move then
				// pulls the body after it.
				Target.DOJump (p, 300, 1, 0.5F);
				Ontime = true;
				Invoke ("after", 1.25F);
			}
		}
	}
}
