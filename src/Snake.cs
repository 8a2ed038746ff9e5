/*
 * Swaps allSnakes textures onto the mesh, one every two end-of-frame waits, restarting the cycle
 * endlessly from Start.
 */
using UnityEngine;
using System.Collections;

public class Snake : MonoBehaviour {
    public Texture2D[] allSnakes;
    public MeshRenderer mesh;
    public float diff;
    private float off;

    void Start()
    {
        StartCoroutine(TextureAnim());
    }

    /// <summary>
    /// use to play the texture animation by cycling through the snake textures repeatedly
    /// </summary>
    IEnumerator TextureAnim()
    {
        for(int i=0; i<allSnakes.Length; i++)
        {
            yield return new WaitForEndOfFrame();
            mesh.renderer.material.SetTexture("_MainTex",allSnakes[i]);
            yield return new WaitForEndOfFrame();
        }
        // A new coroutine restarts the cycle from the first texture.
        StartCoroutine(TextureAnim());
    }

    IEnumerator Anim()
    {
        yield return new WaitForSeconds(0.15f);
        // off wraps only when it lands exactly on 1f: diff 0.25 reaches it in four steps.
        off += diff;
        if(off == 1f)
        {
            off = 0;
        }
        mesh.renderer.material.SetTextureOffset("_MainTex",new Vector2(off,0));
        StartCoroutine(Anim());
    }
}
