/*
 * Makes a mesh wobble. Each frame, every vertex drifts toward its rest position plus a fresh
 * random offset, which keeps it jittering near where it started.
 */
using UnityEngine;

public class SnakeDeformation : MonoBehaviour 
{
    public MeshFilter thisMeshFilter;
    public float multiplier;
    private Mesh thisMesh;
    private Vector3[] initVertices;
    private Vector3[] vertices;
    private Vector2[] uvs;
    private int i;
	void Start ()
    {
        thisMesh = thisMeshFilter.mesh;
        initVertices = thisMesh.vertices;
        uvs = thisMesh.uv;
	}
	void Update () 
    {
        vertices = thisMesh.vertices;
        uvs = thisMesh.uv;
        for (i = 0; i < vertices.Length; i++)
        {
            // Integer Random.Range excludes its max, so x offsets run from -10 to 9 and y from -2
            // to 1, times multiplier. With a multiplier of 0.01, x shifts by at most 0.1.
            Vector3 offset = new Vector3(Random.Range(-10, 10) * multiplier, Random.Range(-2, 2) * multiplier, 0);
            // The lerp factor is deltaTime times 0.1, about 0.0017 of the remaining gap per frame
            // at 60 fps, so the motion stays slow and smooth.
            vertices[i] = Vector3.Lerp(vertices[i], new Vector3(initVertices[i].x+ offset.x, initVertices[i].y+ offset.y, initVertices[i].z+offset.z), Time.deltaTime * 0.1f);
        }
        thisMesh.vertices = vertices;
	}
}
