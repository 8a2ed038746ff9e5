/*
 * Runs a character and outfit picker. The children of characterParent are 3D models set along a
 * diagonal carousel, and two label strips, one of names and one of outfits, scroll by SpringPanel
 * targets to follow the selection. Awake builds the model list and name labels once. OnEnable
 * resets to the first character and slides every model into its slot. Start, which on first
 * activation runs after OnEnable, fetches the spring panels and builds the outfit labels.
 * objectPrevPositions holds the slot positions, and isPanelRunning blocks overlapping carousel
 * moves. The back and done buttons both hand the screen switch to AlphaView.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CharacterSelection : MonoBehaviour
{
    public Transform characterParent;
    public AnimationCurve moveCurve;
    public GameObject characterSelectionPrefab, clothSelectionPrefab;
    public Transform characterSelectionPanelParent, clothSelectionPanelParent;

    [HideInInspector]
    internal List<Transform> uiCharacters;
    [HideInInspector]
    internal List<Vector3> objectPrevPositions;
    [HideInInspector]
    internal bool isPanelRunning;
    [HideInInspector]
    internal SpringPanel characterSelectionSpringPanel, clothSelectionSpringPanel; 
    
    internal int currentSelectedCharacter = 0;
    internal int currentSelectedCloth = 0;


    void Awake()
    {
        InitAllCharacters();
    }

    void Start()
    {
        // Both spring panels sit on the parents of the label grids; until this line runs,
        // SwitchCharacterSlider and SwitchCloth return early.
        characterSelectionSpringPanel = characterSelectionPanelParent.parent.GetComponent<SpringPanel>();
        clothSelectionSpringPanel = clothSelectionPanelParent.parent.GetComponent<SpringPanel>();

        InitializeCharacters();

        SetCharactersAtPositions();
        SwitchCloth();
    }
    /// <summary>
    /// Each opening starts again at the first character, its outfit labels and its first outfit. On
    /// first activation this runs before Start, while the spring panels are still null.
    /// </summary>
    void OnEnable()
    {
        currentSelectedCharacter = 0;
        SwitchSelectedCharacterCloth();
        currentSelectedCloth = 0;

        SetCharactersAtPositions();
        SwitchCharacterSlider();
        SwitchCloth();
    }

    /// <summary>
    /// Advances the selection with wrap-around: with 3 characters, index 2 goes to 0. The outfit
    /// labels are rebuilt for the new character before the models move, and the move takes
    /// SlidePanel's isLeft branch.
    /// </summary>
    public void SlideRight()
    {
        // The slots are known once every character has slid in, which takes 0.7 s after opening.
        if (!isPanelRunning && objectPrevPositions.Count >= uiCharacters.Count)
        {
            if (currentSelectedCharacter >= uiCharacters.Count - 1)
            {
                currentSelectedCharacter = 0;
            }
            else
            {
                currentSelectedCharacter++;
            }
            SwitchSelectedCharacterCloth();
            StartCoroutine(SlidePanel(1f, true));
        }
        
    }

    /// <summary>
    /// Steps the selection back, wrapping 0 to the last index, and takes SlidePanel's other branch.
    /// </summary>
    public void SlideLeft()
    {
        if (!isPanelRunning && objectPrevPositions.Count >= uiCharacters.Count)
        {
            if (currentSelectedCharacter <= 0)
            {
                currentSelectedCharacter = uiCharacters.Count - 1;
            }
            else
            {
                currentSelectedCharacter--;
            }
            SwitchSelectedCharacterCloth();

            StartCoroutine(SlidePanel(1f, false));
        }
    }

    /// <summary>
    /// Cycles backward through the current character's outfits: with 3 outfits, 0 goes to 2.
    /// </summary>
    public void ClothSlideLeft()
    {
        if (currentSelectedCloth <= 0)
        {
            currentSelectedCloth = uiCharacters[currentSelectedCharacter].GetComponent<CharacterConfig>().clothes.Count - 1;
        }
        else
        {
            currentSelectedCloth--;
        }
        SwitchCloth();
    }

    /// <summary>
    /// Cycles forward, so with 3 outfits 2 goes back to 0. SwitchCloth both scrolls the strip and
    /// dresses the model.
    /// </summary>
    public void ClothSlideRight()
    {
        if (currentSelectedCloth >= uiCharacters[currentSelectedCharacter].GetComponent<CharacterConfig>().clothes.Count - 1)
        {
            currentSelectedCloth = 0;
        }
        else
        {
            currentSelectedCloth++;
        }
        SwitchCloth();
    }

    /// <summary>
    /// Fades back to the main view with no wait while the models slide toward (800, 0, -3000). The
    /// fade deactivates this object once the overlay is opaque, half a second in, which halts those
    /// 0.7 s slides.
    /// </summary>
    public void OnBackButton()
    {
        UIManager.Instance.alphaView.DoFadeInOutInTime(new GameObject[] { UIManager.Instance.mainView.gameObject },
                                                       new GameObject[] { gameObject },
                                                       null, null, null, 1f, 0f);

        for (int i = 0; i < uiCharacters.Count; i++)
        {
            StartCoroutine(SlideCharacter(uiCharacters[i], uiCharacters[i].localPosition, new Vector3(800, 0, -3000), 0.7f));
        }
    }

    /// <summary>
    /// Stores the chosen indexes in DataManagaer and gives GameManager the chosen model's
    /// thisCharacter as Boy, then leaves the same way OnBackButton does.
    /// </summary>
    public void OnSelectionDone()
    {
        Singleton<DataManagaer>.Instance.currentCharacter = currentSelectedCharacter;
        Singleton<DataManagaer>.Instance.currentCloth = currentSelectedCloth;
        GameManager.Instance.Boy = uiCharacters[currentSelectedCharacter].GetComponent<CharacterConfig>().thisCharacter;
        UIManager.Instance.alphaView.DoFadeInOutInTime(new GameObject[] { UIManager.Instance.mainView.gameObject },
                                                       new GameObject[] { gameObject },
                                                       null, null, null, 1f, 0f);
        for (int i = 0; i < uiCharacters.Count; i++)
        {
            StartCoroutine(SlideCharacter(uiCharacters[i], uiCharacters[i].localPosition, new Vector3(800, 0, -3000), 0.7f));
        }
    }

    /// <summary>
    /// Rebuilds the outfit label strip for the selected character and moves the name strip. It then
    /// reselects the outfit last shown on that character, since each CharacterConfig keeps its own
    /// currentCloth.
    /// </summary>
    public void SwitchSelectedCharacterCloth()
    {
        CharacterConfig newSelectedCharacter = uiCharacters[currentSelectedCharacter].GetComponent<CharacterConfig>();

        // Destroy takes effect at the end of the frame, so childCount stays fixed during this loop
        // and every old label is removed.
        for (int i = 0; i < clothSelectionPanelParent.childCount; i++)
            Destroy(clothSelectionPanelParent.GetChild(i).gameObject);

        for (int i = 0; i < newSelectedCharacter.clothes.Count; i++)
        {
            GameObject newselectionPanel = Instantiate(clothSelectionPrefab, clothSelectionPanelParent.position, Quaternion.identity);
            newselectionPanel.transform.parent = clothSelectionPanelParent;
            newselectionPanel.name = "" + i;
            newselectionPanel.GetComponent<UILabel>().text = newSelectedCharacter.clothes[i].name;
            // Reset after parenting, because assigning a parent keeps the world position and
            // scale.
            newselectionPanel.transform.localScale = Vector3.one;
            newselectionPanel.transform.localPosition = Vector3.zero;
        }

        clothSelectionPanelParent.GetComponent<UIGrid>().sorting = UIGrid.Sorting.Alphabetic;
        clothSelectionPanelParent.GetComponent<UIGrid>().repositionNow = true;
        SwitchCharacterSlider();
        currentSelectedCloth = uiCharacters[currentSelectedCharacter].GetComponent<CharacterConfig>().currentCloth;
        SwitchCloth();
    }

    /// <summary>
    /// Scrolls the name strip 400 units per step: the target x is 400 − 400·index, so index 0 gives
    /// 400, 1 gives 0 and 2 gives −400.
    /// </summary>
    public void SwitchCharacterSlider()
    {
        if(characterSelectionSpringPanel == null)
        {
            return;
        }

        float movePosX = (400) - (400 * currentSelectedCharacter);
        characterSelectionSpringPanel.target = new Vector3(movePosX, -158f, 0);
        characterSelectionSpringPanel.strength = 15;
        characterSelectionSpringPanel.enabled = true;
    }
    public void SwitchCloth()
    {
        if (clothSelectionSpringPanel == null)
        {
            return;
        }

        // Same 400-unit step as the name strip; for example, outfit 2 targets x −400.
        float movePosX = (400) - (400 * currentSelectedCloth);
        clothSelectionSpringPanel.target = new Vector3(movePosX, -341.74f, 0);
        clothSelectionSpringPanel.strength = 15;
        clothSelectionSpringPanel.enabled = true;

        // The model is dressed here as well, so dressing is skipped along with the strip before
        // Start has run.
        uiCharacters[currentSelectedCharacter].GetComponent<CharacterConfig>().ChangeCloth(currentSelectedCloth);

    }

    /// <summary>
    /// Runs once per component: the null check stops repeat calls from duplicating labels. Each
    /// child of characterParent must carry a CharacterConfig, whose nameCharacter becomes its
    /// label.
    /// </summary>
    public void InitAllCharacters()
    {
        if (uiCharacters != null)
            return;


        uiCharacters = new List<Transform>();
        uiCharacters.Clear();
        for (int i = 0; i < characterParent.childCount; i++)
        {
            uiCharacters.Add(characterParent.GetChild(i));
            GameObject newselectionPanel = Instantiate(characterSelectionPrefab, characterSelectionPanelParent.position, Quaternion.identity);
            newselectionPanel.transform.localScale = Vector3.one;
            newselectionPanel.transform.parent = characterSelectionPanelParent;

            newselectionPanel.name = "" + i;
            newselectionPanel.GetComponent<UILabel>().text = characterParent.GetChild(i).transform.GetComponent<CharacterConfig>().nameCharacter;
            
            newselectionPanel.transform.localScale = Vector3.one;

        }
    }

    /// <summary>
    /// Sorts and repositions the name grid, then builds the outfit strip for the current character.
    /// </summary>
    private void InitializeCharacters()
    {
        characterSelectionPanelParent.GetComponent<UIGrid>().sorting = UIGrid.Sorting.Alphabetic;
        characterSelectionPanelParent.GetComponent<UIGrid>().repositionNow = true;
        SwitchSelectedCharacterCloth();
    }


    /// <summary>
    /// Starts a 0.7 s slide for every model from (0, -100, 1000) into its slot. For slot n, counted
    /// from 1, x is 100n + 1200(n−1) and z is −1500 + 1000(n−1), so slots 1, 2 and 3 are (100, 50,
    /// −1500), (1400, 50, −500) and (2700, 50, 500). The slot list is replaced here and refilled by
    /// the slides as they end.
    /// </summary>
    private void SetCharactersAtPositions()
    {
        if (uiCharacters == null)
            return;

        objectPrevPositions = new List<Vector3>();
        objectPrevPositions.Clear();

        float zpos = -1500;
        float xpos = 0;
        for (int i = 1; i <= uiCharacters.Count; i++)
        {

            if (i != 0)
            {
                xpos = (100) * i + (1200 * (i - 1));
            }

            StartCoroutine(SlideCharacter(uiCharacters[i - 1], new Vector3(0, -100, 1000), new Vector3(xpos, 50, zpos), 0.7f));
            zpos += 1000f;
        }
    }

    /// <summary>
    /// Moves every model one slot along the carousel over time seconds. With isLeft false, model j
    /// goes to slot j+1 and the last model goes to slot 0. With isLeft true, j goes to j−1 and the
    /// first model goes to the last slot.
    /// </summary>
    IEnumerator SlidePanel(float time, bool isLeft)
    {
        isPanelRunning = true;

        float rate = 1 / time;
        float i = 0;
        Transform selectedObject = null;
        
        // The model with the largest z is the one that wraps around.
        if (!isLeft)
        {
            for (int j = 0; j < uiCharacters.Count; j++)
            {
                
                if (selectedObject == null)
                {
                    selectedObject = uiCharacters[j];
                }

                if (uiCharacters[j].localPosition.z > selectedObject.localPosition.z)
                {
                    selectedObject = uiCharacters[j];
                }
            }

            while (i < 1)
            {
                i += Time.deltaTime * rate;

                for (int j = 0; j < uiCharacters.Count; j++)
                {
                    if (uiCharacters[j] == selectedObject)
                    {
                        // The wrapping model uses Slerp, which interpolates around the origin, so
                        // it swings along an arc rather than cutting straight through the others;
                        // the rest use Lerp.
                        selectedObject.localPosition = Vector3.Slerp(selectedObject.localPosition, j == uiCharacters.Count - 1 ? objectPrevPositions[0] : objectPrevPositions[j + 1], moveCurve.Evaluate(i));
                    }
                    else
                    {
                        // Each frame lerps from the current position by the eased fraction, so the
                        // motion compounds and lands on the slot once the curve reaches 1.
                        uiCharacters[j].localPosition = Vector3.Lerp(uiCharacters[j].localPosition,
                                                                     j == uiCharacters.Count - 1 ? objectPrevPositions[0] : objectPrevPositions[j + 1], moveCurve.Evaluate(i));
                    }
                }
                yield return 0;
            }
        }
        else
        {
            for (int j = 0; j < uiCharacters.Count; j++)
            {
                // Here the wrapping model is the one whose z is exactly −1500, the first slot from
                // SetCharactersAtPositions. If none matches, every model uses Lerp.
                if (uiCharacters[j].localPosition.z == -1500)
                {
                    selectedObject = uiCharacters[j];
                    break;
                }
            }
            while (i < 1)
            {

                i += Time.deltaTime * rate;
                for (int j = 0; j < uiCharacters.Count; j++)
                {
                    if (uiCharacters[j] == selectedObject)
                    {
                        selectedObject.localPosition = Vector3.Slerp(selectedObject.localPosition, j == 0 ? objectPrevPositions[uiCharacters.Count - 1] : objectPrevPositions[j - 1], moveCurve.Evaluate(i));
                    }
                    else
                    {
                        uiCharacters[j].localPosition = Vector3.Lerp(uiCharacters[j].localPosition,
                                                                     j == 0 ? objectPrevPositions[uiCharacters.Count - 1] : objectPrevPositions[j - 1], moveCurve.Evaluate(i));
                    }
                }
                yield return 0;
            }
        }

        // Slots are re-recorded from where the models stopped, indexed by list position.
        objectPrevPositions.Clear();
        for (int j = 0; j < uiCharacters.Count; j++)
        {
            objectPrevPositions.Add(uiCharacters[j].localPosition);
        }

        // Waits one frame before allowing the next move.
        yield return 0;

        isPanelRunning = false;
    }



    /// <summary>
    /// Snaps the model to fromPos and eases it toward toPos over time seconds. It then appends the
    /// final position to the slot list and reapplies the current outfit.
    /// </summary>
    IEnumerator SlideCharacter(Transform character, Vector3 fromPos, Vector3 toPos, float time)
    {

        float rate = 1 / time;
        float i = 0;

        character.localPosition = fromPos;

        while (i < 1)
        {
            i += rate * Time.deltaTime;
            character.localPosition = Vector3.Lerp(character.localPosition, toPos, moveCurve.Evaluate(i));
            yield return 0;
        }
        objectPrevPositions.Add(character.localPosition);
        SwitchCloth();

        yield return 0;
    }
}
