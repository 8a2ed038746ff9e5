/*
 * Ripples a mesh by moving each vertex back and forth between its rest point and a shifted point.
 * One coroutine per vertex is started, 0.1 seconds apart, from the last vertex to the first. All
 * of them write into one shared vertices array, which Update copies onto the mesh each frame.
 */
using UnityEngine;
using System.Collections;

public class MagicCarpetDeform : MonoBehaviour 
{
    public MeshFilter thisMeshFilter;
    private Mesh thisMesh;
    private Vector3[] vertices;
    public AnimationCurve curve;

	void Start () 
    {
        thisMesh = thisMeshFilter.mesh;
        // StartCoroutine runs KnowPos up to its first yield straight away, so vertices is filled
        // before the first Update.
        StartCoroutine(KnowPos());
	}
	void Update () 
    {
        thisMesh.vertices = vertices;
	}

    IEnumerator KnowPos()
    {
        vertices = thisMesh.vertices;
        for (int i = vertices.Length - 1; i >= 0; i-- )
        {
            StartCoroutine(AnimateVertices(i, vertices[i], new Vector3(vertices[i].x+0.2f, vertices[i].y-0.1f, vertices[i].z - 0.2f)));
            yield return new WaitForSeconds(0.1f);
        }
    }

    IEnumerator AnimateVertices(int verticeIndex,Vector3 from, Vector3 to)
    {
        // One leg takes about 0.7 seconds, eased by curve. At the end the coroutine restarts with
        // from and to swapped, so it loops with no end condition.
        float rate = 1.0f / 0.7f;
        float i = 0.0f;
        while(i < 1.0f)
        {
            i += rate * Time.deltaTime;
            vertices[verticeIndex] = Vector3.Lerp(from, to, curve.Evaluate(i));
            yield return 0;
        }
        StartCoroutine(AnimateVertices(verticeIndex, to, from));
    }
}
