/*
 * Each frame stretches a two-point line between two transforms and scrolls its material's main
 * texture horizontally.
 */
using UnityEngine;

public class ShaftProjector : MonoBehaviour
{
    public LineRenderer thisLineRenderer;
    public Transform startVector;
    public Transform endVector;
    public Material thisMaterial; 

    void Start()
    {
        thisLineRenderer.SetPosition(0, startVector.position);
        thisLineRenderer.SetPosition(1, endVector.position);
        thisMaterial = thisLineRenderer.material;
    }

    void Update()
    {
        thisLineRenderer.SetPosition(0, startVector.position);
        thisLineRenderer.SetPosition(1, endVector.position);

        // Offset grows by 0.002 per frame, so it wraps to 0 after about 500 frames, independent of
        // frame time.
        counter += 0.002f;
        thisMaterial.SetTextureOffset("_MainTex", new Vector2(counter, 0));

        if (counter >= 1f)
        {
            counter = 0;
        }
    }

    float counter;
}
