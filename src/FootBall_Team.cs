using UnityEngine;

public class FootBall_Team : MonoBehaviour {

	public bool ready;
	public FootBall_Gardien WhoPlay;

	public void Set_All (foot state) {
		foreach (FootBall_Gardien gardien in FindObjectsOfType<FootBall_Gardien> ()) {
			gardien.ff = state;
		}
	}

	/// <summary>
	/// Releases the ball along the keeper's facing, as DiskPlayer.Shoot does.
	/// </summary>
	public void Shoot (GameObject who) {
		Ballon ballon = FindObjectOfType<Ballon> ();
		ballon.follow = null;
		ballon.direction = who.transform.forward;
		WhoPlay = who.GetComponent<FootBall_Gardien> ();
	}

	/// <summary>
	/// Releases the ball toward the nearest keeper of the thrower's team.
	/// </summary>
	public void passe (GameObject who) {
		Ballon ballon = FindObjectOfType<Ballon> ();
		FootBall_Gardien me = who.GetComponent<FootBall_Gardien> ();
		FootBall_Gardien mate = null;
		foreach (FootBall_Gardien gardien in FindObjectsOfType<FootBall_Gardien> ()) {
			if (gardien != me && gardien.int_team == me.int_team && (mate == null || Vector3.Distance (gardien.transform.position, who.transform.position) < Vector3.Distance (mate.transform.position, who.transform.position))) {
				mate = gardien;
			}
		}
		ballon.follow = null;
		if (mate != null) {
			ballon.direction = (mate.transform.position - ballon.transform.position).normalized;
		}
		WhoPlay = me;
	}
}
