/*
 * Multiplies every vertex colour of this mesh by one random gradient sample at start, so each
 * object gets its own tint.
 */
using UnityEngine;

public class Vertex_Random_Color : MonoBehaviour
{
	public Gradient grad;

	void Start()
	{
		Mesh mesh = gameObject.GetComponent<MeshFilter>().mesh;
		Vector3[] vertices = mesh.vertices;
		Color[] colors = mesh.colors;
		var color = grad.Evaluate(Random.Range(0f, 1f));
		for( int i = 0; i < vertices.Length; i++ )
		{
			colors[ i ] *= color;
		}
		mesh.colors = colors;
	}
    void Update()
	{
	}
}
