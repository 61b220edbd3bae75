/*
 * Each physics step, predicts a path from this transform along the ball's direction as
 * segmentCount points spaced about segmentScale apart. The path bends with gravity when
 * use_gravity is set and reflects off colliders on layer. Only points produced after Max_Collide
 * hits are drawn into sightLine, fading from opaque green to transparent blue, and hitObject keeps
 * the last collider hit.
 */
using UnityEngine;
using System.Collections.Generic;

public class Calcul_trajectoire : MonoBehaviour
{   
	public LineRenderer sightLine; 
	public int segmentCount = 20;
	public float segmentScale = 1f;
	public Vector3[] segments = new Vector3[0];
	public float Strength;
	public bool use_gravity;
	public Ballon ball;
	public int Max_Collide; 
	Collider _hitObject;
	public LayerMask layer;


	public Collider hitObject { 
		get { 
			return _hitObject; 
		} 
	}

	void  FixedUpdate () { 
		simulatePath(); 
	} 
    
	void simulatePath() {   
		segments = new Vector3[segmentCount]; 
		segments[0] = transform.position; 
		Vector3 segVelocity = ball.direction * Strength * Time.deltaTime; 

		_hitObject = null; 
		int collide = 0;
		List<Vector3> old = new List<Vector3>();
		for (int i=1; i<segmentCount; i++) { 

			// The step time makes each segment cover about segmentScale: at speed 5 and scale 1,
			// segTime is 0.2.
			float segTime = (segVelocity.sqrMagnitude != 0) ? segmentScale / segVelocity.magnitude : 0; 
			Vector3 gra = Physics.gravity;

			if (!use_gravity) {
				gra = Vector3.zero;
			}
			segVelocity = segVelocity + gra * segTime; 

			RaycastHit hit;  
			if (Physics.Raycast(segments[i-1], segVelocity, out hit, segmentScale,layer)) { 
				_hitObject = hit.collider; 
				collide++;

				segments[i] = segments[i-1] + segVelocity.normalized * hit.distance; 
				// With Max_Collide 0, every point from the second on is kept; segments[0] is never
				// drawn.
				if (collide >= Max_Collide) {
					
					old.Add(segments[i]);
				}

				// Removes the gravity for the part of the step not travelled, then mirrors the
				// velocity about the surface normal.
				segVelocity = segVelocity - gra * (segmentScale - hit.distance) / segVelocity.magnitude; 
				segVelocity = Vector3.Reflect(segVelocity, hit.normal);   
			} else { 
				segments[i] = segments[i-1] + segVelocity * segTime; 
				if (collide >= Max_Collide) {
					old.Add(segments[i]);
				}
			}
		} 
		if (sightLine != null){ 
			Color c1 = Color.green; 
			Color c2 = Color.blue; 
			c1.a = 1; 
			c2.a = 0; 
			sightLine.SetColors(c1,c2); 
			sightLine.SetVertexCount(old.Count); 
			for (int i=0; i<old.Count; i++) { 
				sightLine.SetPosition(i, old[i]); 
			} 
		} 
	} 
} 
