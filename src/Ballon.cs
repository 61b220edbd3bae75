using UnityEngine;

public class Ballon : MonoBehaviour {

	public GameObject follow;
	public Vector3 direction;
	public float speed;
	public float boost = 1;
	public bool ready;

	/// <summary>
	/// The path that the scene's Calcul_trajectoire computed on its last fixed step.
	/// </summary>
	public Vector3[] segments {
		get { return FindObjectOfType<Calcul_trajectoire> ().segments; }
	}

	// Update is called once per frame
	void Update () {
		// While something holds the ball it sits at it; otherwise it moves along its direction.
		if (follow != null) {
			transform.position = follow.transform.position;
		} else {
			transform.position += direction * speed * boost * Time.deltaTime;
		}
	}
}
