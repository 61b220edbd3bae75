/*
 * Lets a player or bot catch the ball and throw it along its facing. Catching sets the ball's
 * follow target, and Update keeps a followed ball's rotation and direction matched to this
 * transform. Shoot releases the ball with boost 1.2 and sets trow for 0.25 seconds. During that
 * time OnTriggerStay and Controle ignore the ball, so it is not caught again at once.
 */
using UnityEngine;

public class DiskPlayer : MonoBehaviour
{
	public bool ibot;
	public Ballon ball;
	public Transform follower;
	public float rotation_speed = 5;
	public bool igotball;
	public Transform botTarget;
	public Calcul_trajectoire trajectoire;
	public bool trow;
	
	void  Start()
	{
		ball = FindObjectOfType<Ballon>();
		trajectoire = FindObjectOfType<Calcul_trajectoire>();
	}

	public void OnTriggerStay(Collider other)
	{
		if (other.tag == "Loot" && !trow) {
			Debug.Log("OnTrigger");
			ball.follow = follower.gameObject;
			igotball = true;

			if (ibot) {
				Shoot();
			}
		}
	}

	public void  Shoot()
	{
		trow = true;
		Invoke("after", 0.25f);
		igotball = false;
		ball.follow = null;
		ball.direction = transform.forward;
		ball.boost = 1.2F;
	}
	
	public void  after()
	{
		trow = false;
	}

	public void Controle () {
		if (!trow) {
			Vector3 A = ball.transform.position;
			Vector3 B = transform.position;
			A.y = 0;
			B.y = 0;
			// Catch range is 2 units on the ground plane, with heights ignored. A human throws on
			// mouse release after turning to face botTarget at y 0.
			if (Vector3.Distance (A, B) < 2) {
				ball.follow = follower.gameObject;
				ball.direction = transform.forward;
				
				if (ibot) {
					Shoot ();
				} else {
					if (Input.GetMouseButtonUp(0))  {
						Vector3 T = botTarget.transform.position;
						T.y = 0;
						transform.LookAt(T);
						Shoot();
					}
				}
			}
		}
	}

	public void gogogo () {
		Debug.Log ("gogogo");
	}
	
	void  Update()
	{
		Controle ();
		
		if (ball.follow == follower.gameObject) {
			ball.transform.rotation = transform.rotation;
			ball.direction = transform.forward;
		}
	}
}
