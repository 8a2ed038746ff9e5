/*
 * Drives a character and pet picker built from two vertical lists that slide one 750-unit step per
 * arrow press. After each slide, the child resting on the selected point is copied onto a display
 * point and its name is shown. OpenThisScreen activates the object and slides four panels in from
 * offset positions. CloseThisScreen removes the copies, slides the panels back out and deactivates
 * the object, which fires OnDisable and saves the chosen character ID and pet index to
 * PlayerManager for its current player.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CharacterSelectionScreen : MonoBehaviour, IScreenTransition
{
    #region Singleton
    public static CharacterSelectionScreen instance;
    #endregion

    #region Private Variables
    //Variables Characters.
    int characterCount;
    Vector3 initialCharacterListPosition;
    /// <summary>
    /// One slot of the character list; a press moves the list by this amount times the direction,
    /// so 1 moves it up 750 and -1 moves it down 750.
    /// </summary>
    Vector3 displacementAmount = new Vector3(0, 750f, 0);


    //Variabled Pets.
    int petCount;
    Vector3 initialPetListPosition;
    /// <summary>
    /// Same step for pets, but AnimatePetList negates the direction, so the left pet button moves
    /// the list down 750.
    /// </summary>
    Vector3 petDisplacementAmount = new Vector3(0, 750f, 0);
    /// <summary>
    /// Resting positions of the four panels, captured in Awake; the open and close animations are
    /// offsets from them.
    /// </summary>
    Vector2 initialTopPanelPosition;
    Vector2 initialBottomPanelPosition;
    Vector2 initialMiddleLeftPanelPosition;
    Vector2 initialMiddleRightPanelPosition;
   
    #endregion

    #region PublicVariables
    public Transform charactersList;
    public AnimationCurve animationCurve;
    public Transform currentSelectedCharacter;
    public Transform topCharacterPoint;
    public Transform bottomCharacterPoint;
    public Transform selectedCharacterPoint;
    public Button[] characterButtons;
    
    public Transform petList;
    public Transform currentPetSelected;
    public Transform topPetPoint;
    public Transform bottomPetPoint;
    public Transform selectedPetPoint;
    public Button[] petButtons;
    public Transform characterSetPoint;
    public Transform petSetPoint;
    public Text characterName;
    public Text petName;
    public Text petAndCharacterName;


    public RectTransform topPanel;
    public RectTransform bottomPanel;
    public RectTransform middleLeftPanel;
    public RectTransform middleRightPanel;
    #endregion

    #region InterFaceImplementation
    public void OpenThisScreen(float animationTime)
    {
        // Activation has to come first, because coroutines cannot start on an inactive object. It
        // also runs OnEnable, which rebuilds the previews before the panels slide in.
        gameObject.SetActive(true);
        HandleOpenAnimation(animationTime);
    }

    public void CloseThisScreen(float animationTime)
    {
        HandleCloseAnimation(animationTime);
    }
    #endregion




    void Awake()
    {
        // Positions are captured once, before any animation moves these transforms, so opening and
        // closing return to the exact layout.
        instance = this;
        //storing all the initial values.
        initialCharacterListPosition = charactersList.localPosition;
        initialPetListPosition = petList.localPosition;
        initialTopPanelPosition = topPanel.anchoredPosition;
        initialBottomPanelPosition = bottomPanel.anchoredPosition;
        initialMiddleLeftPanelPosition = middleLeftPanel.anchoredPosition;
        initialMiddleRightPanelPosition = middleRightPanel.anchoredPosition;
    }


    /// <summary>
    /// Runs each time the screen is shown, rebuilding the previews of whichever character and pet
    /// sit on the selected points.
    /// </summary>
    void OnEnable()
    {
        CheckCharacterPoints();
        CheckPetPoints();
    }


    void OnDisable()
    {
        SetPlayerSelectedSettingsOnDisable();
    }


    //All Character Related Functions.
    public void OnCharacterLeftButtonPressed()
    {
        // Both arrow buttons stay off until the slide ends. The coroutine takes the list's current
        // position as its start, so an overlapping press would leave the list between slots.
        StartCoroutine(AnimateCharacterList(0.2f, 1));
        characterButtons[0].enabled = false;
        characterButtons[1].enabled = false;
    }

    public void OnCharacterRightButtonPressed()
    {
        StartCoroutine(AnimateCharacterList(0.2f, -1));
        characterButtons[0].enabled = false;
        characterButtons[1].enabled = false;
    }

    public Transform GetCurrentCharacter()
    {
        return currentSelectedCharacter;
    }




    //All Pet Realted Functions.
    public void OnPetLeftButtonPressed()
    {
        // Pets slide over 0.3 seconds against 0.2 for characters; the buttons are locked for the
        // same reason.
        StartCoroutine(AnimatePetList(0.3f, 1));
        petButtons[0].enabled = false;
        petButtons[1].enabled = false;
    }

    public void OnPetRightButtonPressed()
    {
        StartCoroutine(AnimatePetList(0.3f, -1));
        petButtons[0].enabled = false;
        petButtons[1].enabled = false;
    }

    public Transform GetCurrentPet()
    {
        return currentPetSelected;
    }


    //Helper To Player Manager.
    void SetPlayerSelectedSettingsOnDisable()
    {
        // The character is saved by its UICharacterConfig ID, but the pet by its sibling order
        // within petList, so reordering the pet children changes which pet is saved.
        PlayerManager.instance.playerCharacters[PlayerManager.instance.currentPlayer] = currentSelectedCharacter.GetComponent<UICharacterConfig>().characterID;
        PlayerManager.instance.playerpets[PlayerManager.instance.currentPlayer] = currentPetSelected.GetSiblingIndex(); 
		Debug.Log(currentSelectedCharacter.GetComponent<UICharacterConfig>().characterID); 
    }


    void HandleOpenAnimation(float animationTime)
    {//Characters and Pets.
        // The top panel starts 300 units above its resting spot, since subtracting (0, -300) adds
        // 300 to y. The bottom panel starts 300 below, middle-left 600 to the left and
        // middle-right 600 to the right.
        StartCoroutine(PerformAnimation(topPanel, initialTopPanelPosition - new Vector2(0, -300), initialTopPanelPosition, animationTime));
        StartCoroutine(PerformAnimation(bottomPanel, initialBottomPanelPosition - new Vector2(0, 300), initialBottomPanelPosition, animationTime));
        StartCoroutine(PerformAnimation(middleLeftPanel, initialMiddleLeftPanelPosition - new Vector2(600, 0), initialMiddleLeftPanelPosition, animationTime));
        StartCoroutine(PerformAnimation(middleRightPanel, initialMiddleRightPanelPosition - new Vector2(-600, 0), initialMiddleRightPanelPosition, animationTime));
    }



    void HandleCloseAnimation(float animationTime)
    {
        // The preview copies are removed before the slide-out starts.
        DestroyChild(characterSetPoint);
        DestroyChild(petSetPoint);
        StartCoroutine(PerformAnimation(topPanel, initialTopPanelPosition, initialTopPanelPosition - new Vector2(0, -300), animationTime));
        StartCoroutine(PerformAnimation(bottomPanel, initialBottomPanelPosition, initialBottomPanelPosition - new Vector2(0, 300), animationTime));
        StartCoroutine(PerformAnimation(middleLeftPanel, initialMiddleLeftPanelPosition, initialMiddleLeftPanelPosition - new Vector2(600, 0), animationTime));
        StartCoroutine(PerformAnimation(middleRightPanel, initialMiddleRightPanelPosition, initialMiddleRightPanelPosition - new Vector2(-600, 0), animationTime));
        // Deactivation waits the same animationTime, so the panels finish leaving before OnDisable
        // saves the choice.
        StartCoroutine(CloseAfter(animationTime));
    }

    void SetCurrentSelectedCharacter(Transform t)
    {
        currentSelectedCharacter = t;
       
        DestroyChild(characterSetPoint);
        // The copy is created at the root and scaled to 3 before it is parented. Assigning
        // transform.parent keeps world position, rotation and scale, so the copy stays at that
        // size whatever characterSetPoint's scale is.
        GameObject go = Instantiate(currentSelectedCharacter.gameObject, characterSetPoint.position, characterSetPoint.rotation);
        go.transform.localScale = new Vector3(3, 3, 3);
        go.transform.parent = characterSetPoint;
        characterName.text = currentSelectedCharacter.GetComponent<UICharacterConfig>().characterName;
        petAndCharacterName.text = currentSelectedCharacter.GetComponent<UICharacterConfig>().characterName;
    }

    void SetCurrentSelectedPet(Transform t)
    {
        currentPetSelected = t;
        Debug.Log("YES");
        DestroyChild(petSetPoint);
        GameObject go = Instantiate(currentPetSelected.gameObject, petSetPoint.position, petSetPoint.rotation);
        go.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        go.transform.parent = petSetPoint;
        petName.text = currentPetSelected.GetComponent<UIPetConfig>().petName;
    }

    
    /// <summary>
    /// Removes only the first child, if there is one. Destroy completes at the end of the frame, so
    /// childCount still counts that child until then.
    /// </summary>
    void DestroyChild(Transform t)
    {
            if (t.childCount > 0)
                Destroy(t.GetChild(0).gameObject);
    }

    void CheckCharacterPoints()
    {
        // A child within 1 unit of the bottom point moves up 6000 units, and one within 1 unit of
        // the top point moves down 6000, which is eight 750-unit steps. The child on the selected
        // point becomes current; if none is there, the previous selection and preview remain.
        for (int i = 0; i < charactersList.childCount; i++)
        {
            Transform child = charactersList.GetChild(i);
            if (Vector3.Distance(child.position, bottomCharacterPoint.position) < 1f)
            {
                child.localPosition += new Vector3(0, 6000f, 0);
            }
            if (Vector3.Distance(child.position, topCharacterPoint.position) < 1f)
            {
                child.localPosition += new Vector3(0, -6000f, 0);
            }
            if (Vector3.Distance(child.position, selectedCharacterPoint.position) < 1f)
            {
                SetCurrentSelectedCharacter(child);
            }
        }
    }

    void CheckPetPoints()
    {
        // Same wrapping as for characters, with a 3000-unit jump, which is four 750-unit steps.
        for (int i = 0; i < petList.childCount; i++)
        {
            Transform child = petList.GetChild(i);
            if (Vector3.Distance(child.position, bottomPetPoint.position) < 1f)
            {
                child.localPosition += new Vector3(0, 3000f, 0);
            }
            if (Vector3.Distance(child.position, topPetPoint.position) < 1f)
            {
                child.localPosition += new Vector3(0, -3000f, 0);
            }
            if (Vector3.Distance(child.position, selectedPetPoint.position) < 1f)
            {
                SetCurrentSelectedPet(child);
            }
        }
    }

    IEnumerator AnimateCharacterList(float animationTime, float direction)
    {
        float i = 0;
        // For 0.2 seconds the rate is 5, so i passes 1 after about 0.2 seconds of frames.
        // Vector3.Lerp clamps its factor to 0..1, so a curve value above 1 on the last frame still
        // lands on toPosition.
        float rate = 1 / animationTime;
        Vector3 initialPosition = charactersList.localPosition;
        Vector3 toPosition = charactersList.localPosition + displacementAmount * direction;

        while (i < 1)
        {
            i += rate * Time.deltaTime;
            charactersList.localPosition = Vector3.Lerp(initialPosition, toPosition, animationCurve.Evaluate(i));
            yield return 0;
        }
        // The wrap check runs only once the list has settled, and the buttons come back after it.
        CheckCharacterPoints();
        characterButtons[0].enabled = true;
        characterButtons[1].enabled = true;
    }
    
    IEnumerator AnimatePetList(float animationTime, float direction)
    {
        float i = 0;
        float rate = 1 / animationTime;
        Vector3 initialPosition = petList.localPosition;
        // The direction is negated here: direction 1 gives toPosition = start + (0, -750, 0).
        Vector3 toPosition = petList.localPosition + petDisplacementAmount * -direction;

        while (i < 1)
        {
            i += rate * Time.deltaTime;
            petList.localPosition = Vector3.Lerp(initialPosition, toPosition, animationCurve.Evaluate(i));
            yield return 0;
        }
        CheckPetPoints();
        petButtons[0].enabled = true;
        petButtons[1].enabled = true;
    }

    IEnumerator ResetCharacterRotation(Transform character, float time)
    {
        yield return new WaitForSeconds(time);
    }

    /// <summary>
    /// Shared by open and close; each of the four panel coroutines runs on its own over the same
    /// duration.
    /// </summary>
    IEnumerator PerformAnimation(RectTransform target, Vector2 moveFrom, Vector2 moveTo, float animationTime)
    {
        float i = 0;
        float rate = 1 / animationTime;

        while (i < 1)
        {
            i += Time.deltaTime * rate;
            target.anchoredPosition = Vector2.Lerp(moveFrom, moveTo, animationCurve.Evaluate(i));
            yield return 0;
        }
    }

    IEnumerator CloseAfter(float animationTime)
    {
        yield return new WaitForSeconds(animationTime);
        gameObject.SetActive(false);
    }

}
