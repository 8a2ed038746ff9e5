using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Mode selection view.
/// </summary>
public class ModeSelectionView2 : MonoBehaviour
{
    public GameObject singlePlayer;
    public GameObject multiPlayer;
    public GameObject networkMultiPlayer;
    public CanvasGroup playerSelection;

    private bool isPlayerSelectionActivated;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnSinglePlayer()
    {

    }
    /// <summary>
    /// On the back.
    /// </summary>
    public void OnBack()
    {
        if ( isPlayerSelectionActivated )
        {
            isPlayerSelectionActivated = false;
            // Restores both buttons to their resting Y positions; all three buttons are shown
            // again once the move ends.
            StartCoroutine( MoveObject( multiPlayer.transform, -120, true ) );
            StartCoroutine( MoveObject( networkMultiPlayer.transform, -322, true ) );
        }
    }
    /// <summary>
    /// On multi player clicked.
    /// </summary>
    public void OnMultiPlayer()
    {
        activeOrDeactiveObject( singlePlayer, false );
        activeOrDeactiveObject( networkMultiPlayer, false );
        // Moves the chosen button to Y 82 while the player selection group fades in.
        StartCoroutine( MoveObject( multiPlayer.transform, 82, false ) );
        isPlayerSelectionActivated = true;
    }
    /// <summary>
    /// On the network multi player clicked.
    /// </summary>
    public void OnNetworkMultiPlayer()
    {
        activeOrDeactiveObject( singlePlayer, false );
        activeOrDeactiveObject( multiPlayer, false );
        StartCoroutine( MoveObject( networkMultiPlayer.transform, 82, false ) );
        isPlayerSelectionActivated = true;
    }
    /// <summary>
    /// Actives the or deactive object.
    /// </summary>
    /// <param name="objectToActiveOrDeactive">Object to active or deactive.</param>
    /// <param name="canActive">If set to <c>true</c> can active.</param>
    private void activeOrDeactiveObject( GameObject objectToActiveOrDeactive, bool canActive )
    {
        objectToActiveOrDeactive.SetActive( canActive );
    }
    /// <summary>
    /// Moves the object and alpha.
    /// </summary>
    /// <returns>The object.</returns>
    /// <param name="objectToMove">Object to move.</param>
    /// <param name="targetYPos">Target y position.</param>
    /// <param name="isFromBack">If set to <c>true</c> is from back.</param>
    /// <param name="time">Time.</param>
    private IEnumerator MoveObject( Transform objectToMove, float targetYPos, bool isFromBack, float time = 0.3f )
    {
        float targetAlpha;
        if ( isFromBack )
        {
            targetAlpha = 0;
        }
        else
        {
            targetAlpha = 1;
        }
        float i           = 0.0f;
        Vector3 tempPos   = objectToMove.localPosition;
        float tempYPos    = tempPos.y;
        // Every move also fades the shared playerSelection group, so two moves started together
        // both drive the same alpha.
        float tempAlpha   = playerSelection.alpha;
        while ( i < 1 )
        {
            // i goes from 0 to 1 over the given time; it can overshoot 1 a little, and Lerp clamps
            // it.
            i += Time.deltaTime / time;
            playerSelection.alpha = Mathf.Lerp( tempAlpha, targetAlpha, i );
            tempPos.y = Mathf.Lerp( tempYPos, targetYPos, i );
            objectToMove.localPosition = tempPos;
            yield return 0;
        }
        // Only the return move shows all buttons again; the forward move leaves the others hidden.
        if ( isFromBack )
        {
            activeOrDeactiveObject( singlePlayer, true );
            activeOrDeactiveObject( multiPlayer, true );
            activeOrDeactiveObject( networkMultiPlayer, true );
        }
    }
}
