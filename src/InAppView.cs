using UnityEngine;

/// <summary>
/// In app view.
/// </summary>
public class InAppView : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// On purchase candies.
    /// </summary>
    /// <param name="candiesToBuy">Candies to buy.</param>
    public void OnPurchaseCandies( int candiesToBuy )
    {
        // The amount is only logged; no purchase is made here.
        Debug.Log( "Candies To Buy : " + candiesToBuy );
    }
    /// <summary>
    /// On back.
    /// </summary>
    public void OnBack()
    {
        gameObject.SetActive( false );
    }
}
