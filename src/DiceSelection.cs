/// <summary>
/// Shows the dice styles as a carousel of child transforms; the die nearest the front slot (local z
/// -1500) counts as the selected one.
/// </summary>
public class DiceSelection : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Each child of this transform becomes one carousel die. InitDices reads them in sibling
    /// order, so that order sets each die's start slot and its index in objectPrevPositions.
    /// </summary>
    public UnityEngine.Transform diceParent;

    public UnityEngine.Color fogColor;

    /// <summary>
    /// Sampled each frame as the interpolation factor of every slide. A die lands exactly on its
    /// target only if the curve reaches 1 by the last step.
    /// </summary>
    public UnityEngine.AnimationCurve moveCurve;

    /// <summary>
    /// SelectDice reads index 0 for the regular die, 1 for the octagonal die and 2 for the
    /// triangular die.
    /// </summary>
    public UnityEngine.GameObject[] dicePrefabs;

    internal System.Collections.Generic.List<UnityEngine.Transform> uiDice;

    internal int totalDice;

    internal int currentSelectedDice;

    /// <summary>
    /// Slot positions indexed like uiDice: entry k is where die k stood after the last slide. Each
    /// finishing SlideDice appends to it during the intro, and SlidePanel rebuilds it after every
    /// slide.
    /// </summary>
    internal System.Collections.Generic.List<UnityEngine.Vector3> objectPrevPositions;

    /// <summary>
    /// Stays set for the whole SlidePanel run, including one frame after the positions are rebuilt.
    /// </summary>
    internal bool isPanelRunning;

    public DiceSelection()
    {
    }

    private void OnEnable()
    {
        // Every enable rebuilds the die list and replays the intro slide, which also replaces
        // objectPrevPositions.
        this.InitDices();
    }

    public void MainMenu()
    {
        // Hands the main view in the first array and this panel in the second to the fade helper,
        // over one second.
        UIManager.Instance.alphaView.DoFadeInOutInTime(new UnityEngine.GameObject[] { UIManager.Instance.mainView.gameObject }, new UnityEngine.GameObject[] { base.gameObject }, null, null, null, 1f, 0f);
        for (int i = 0; i < this.uiDice.Count; i++)
        {
            // Each die flies out to (800, 0, -3000) over 0.7 s. These slides also append their end
            // points to objectPrevPositions, and the next enable replaces that list.
            base.StartCoroutine(this.SlideDice(this.uiDice[i], this.uiDice[i].localPosition, new UnityEngine.Vector3(800f, 0f, -3000f), 0.7f));
        }
    }

    /// <summary>
    /// Runs SlidePanel with isLeft true: the front die arcs to another slot and every other die
    /// takes its neighbour's place.
    /// </summary>
    public void SlideRight()
    {
        // A slide is ignored while another is running, because both would write the same positions
        // and rebuild objectPrevPositions, and until the intro slides have filled the slot list.
        if (!this.isPanelRunning && this.objectPrevPositions.Count >= this.uiDice.Count)
        {
            base.StartCoroutine(this.SlidePanel(1f, true));
        }
    }

    public void SlideLeft()
    {
        // Same guard as SlideRight, but isLeft is false, so the back die arcs to the front slot
        // and the rest shift the other way.
        if (!this.isPanelRunning && this.objectPrevPositions.Count >= this.uiDice.Count)
        {
            base.StartCoroutine(this.SlidePanel(1f, false));
        }
    }

    public void SelectDice()
    {
        // The front die is the one nearest the front slot at z -1500, the smallest z, also while a
        // slide is running.
        UnityEngine.Transform frontDice = null;
        for (int i = 0; i < this.uiDice.Count; i++)
        {
            if (frontDice == null || this.uiDice[i].localPosition.z < frontDice.localPosition.z)
            {
                frontDice = this.uiDice[i];
            }
        }
        // Maps the front die's type to a prefab index and a stored currentDice value of 0, 1 or 2.
        // Only the triangular type turns isTriangularDice on. Any other DiceType value leaves all
        // three settings unchanged.
        switch (frontDice.GetComponent<RandomRotation>().typeOfDice)
        {
            case DiceType.regularDice:
                {
                    DiceSwipeControl.Instance.isTriangularDice = false;
                    DiceSwipeControl.Instance.orignalDice = this.dicePrefabs[0];
                    Singleton<DataManagaer>.Instance.currentDice = 0;
                    break;
                }
            case DiceType.Octagonal:
                {
                    DiceSwipeControl.Instance.isTriangularDice = false;
                    DiceSwipeControl.Instance.orignalDice = this.dicePrefabs[1];
                    Singleton<DataManagaer>.Instance.currentDice = 1;
                    break;
                }
            case DiceType.TriangularDice:
                {
                    DiceSwipeControl.Instance.isTriangularDice = true;
                    DiceSwipeControl.Instance.orignalDice = this.dicePrefabs[2];
                    Singleton<DataManagaer>.Instance.currentDice = 2;
                    break;
                }
        }

        // Once the choice is stored, the panel leaves the same way as in MainMenu.
        UIManager.Instance.alphaView.DoFadeInOutInTime(new UnityEngine.GameObject[] { UIManager.Instance.mainView.gameObject }, new UnityEngine.GameObject[] { base.gameObject }, null, null, null, 1f, 0f);
        for (int j = 0; j < this.uiDice.Count; j++)
        {
            base.StartCoroutine(this.SlideDice(this.uiDice[j], this.uiDice[j].localPosition, new UnityEngine.Vector3(800f, 0f, -3000f), 0.7f));
        }
    }

    public void InitDices()
    {
        // A fresh list each time, so dice removed from diceParent drop out and new children are
        // picked up on the next enable.
        this.uiDice = new System.Collections.Generic.List<UnityEngine.Transform>();
        this.uiDice.Clear();
        for (int i = 0; i < this.diceParent.childCount; i++)
        {
            this.uiDice.Add(this.diceParent.GetChild(i));
        }
        this.SetDicesAtPositions();
    }

    private void SetDicesAtPositions()
    {
        // The slot list is emptied here and refilled only as the intro slides finish, which keeps
        // SlideRight and SlideLeft blocked until every die has landed.
        this.objectPrevPositions = new System.Collections.Generic.List<UnityEngine.Vector3>();
        this.objectPrevPositions.Clear();
        float zpos = -1500f;
        float xpos = 0f;
        for (int i = 0; i < this.uiDice.Count; i++)
        {
            if (i != 0)
            {
                // Each step moves x left by 350*i - 150*(i-1), which is 350, 550 and 750. With
                // four dice starting at (-1100, 0, 1000), die 0 goes to x 0, z -1500 (the front
                // slot), die 1 to x -350, z -500, die 2 to x -900, z 500 and die 3 to x -1650, z
                // 1500.
                xpos -= 350 * i - 150 * (i - 1);
            }
            base.StartCoroutine(this.SlideDice(this.uiDice[i], new UnityEngine.Vector3(-1100f, 0f, 1000f), new UnityEngine.Vector3(xpos, 0f, zpos), 0.7f));
            zpos += 1000f;
        }
    }

    private System.Collections.IEnumerator SlidePanel(float time, bool isLeft)
    {
        this.isPanelRunning = true;
        // rate turns the duration into progress per second, so with time 1 the slide lasts about
        // one second of frames.
        float rate = 1f / time;
        float i = 0f;
        UnityEngine.Transform selectedObject = null;
        if (!isLeft)
        {
            // The back die is the one with the largest z. It moves with Slerp, which follows an
            // arc, while the others move in straight lines with Lerp.
            for (int j = 0; j < this.uiDice.Count; j++)
            {
                if (selectedObject == null)
                {
                    selectedObject = this.uiDice[j];
                }
                if (this.uiDice[j].localPosition.z > selectedObject.localPosition.z)
                {
                    selectedObject = this.uiDice[j];
                }
            }
            while (i < 1f)
            {
                i += UnityEngine.Time.deltaTime * rate;
                for (int k = 0; k < this.uiDice.Count; k++)
                {
                    if (this.uiDice[k] == selectedObject)
                    {
                        // Die k heads for the slot die k+1 held, and the last die wraps to die 0's
                        // slot, so the whole set rotates by one. In a three-die intro layout, die
                        // 2 at the back takes die 0's front slot.
                        selectedObject.localPosition = UnityEngine.Vector3.Slerp(selectedObject.localPosition, (k != this.uiDice.Count - 1) ? this.objectPrevPositions[k + 1] : this.objectPrevPositions[0], this.moveCurve.Evaluate(i));
                    }
                    else
                    {
                        this.uiDice[k].localPosition = UnityEngine.Vector3.Lerp(this.uiDice[k].localPosition, (k != this.uiDice.Count - 1) ? this.objectPrevPositions[k + 1] : this.objectPrevPositions[0], this.moveCurve.Evaluate(i));
                    }
                }
                yield return 0;
            }
        }
        else
        {
            for (int j = 0; j < this.uiDice.Count; j++)
            {
                // The compare is exact, so the front die is found only if its z is still exactly
                // -1500. If no die matches, selectedObject stays null and every die uses Lerp.
                if (this.uiDice[j].localPosition.z == -1500f)
                {
                    selectedObject = this.uiDice[j];
                    break;
                }
            }
            while (i < 1f)
            {
                i += UnityEngine.Time.deltaTime * rate;
                for (int l = 0; l < this.uiDice.Count; l++)
                {
                    if (this.uiDice[l] == selectedObject)
                    {
                        // Die l heads for the slot of die l-1, and die 0 wraps to the last die's
                        // slot. In a three-die intro layout, die 0 leaves the front for die 2's
                        // slot and die 1 takes the front.
                        selectedObject.localPosition = UnityEngine.Vector3.Slerp(selectedObject.localPosition, (l != 0) ? this.objectPrevPositions[l - 1] : this.objectPrevPositions[this.uiDice.Count - 1], this.moveCurve.Evaluate(i));
                    }
                    else
                    {
                        this.uiDice[l].localPosition = UnityEngine.Vector3.Lerp(this.uiDice[l].localPosition, (l != 0) ? this.objectPrevPositions[l - 1] : this.objectPrevPositions[this.uiDice.Count - 1], this.moveCurve.Evaluate(i));
                    }
                }
                yield return 0;
            }
        }
        // Rebuilding from the actual end positions keeps slot k equal to where die k now stands,
        // ready for the next rotation.
        this.objectPrevPositions.Clear();
        for (int j = 0; j < this.uiDice.Count; j++)
        {
            this.objectPrevPositions.Add(this.uiDice[j].localPosition);
        }
        yield return 0;
        this.isPanelRunning = false;
        yield break;
    }

    private System.Collections.IEnumerator SlideDice(UnityEngine.Transform dice, UnityEngine.Vector3 fromPos, UnityEngine.Vector3 toPos, float time)
    {
        float rate = 1f / time;
        float i = 0f;
        // Snaps to fromPos first, then eases from the current position each frame, so the motion
        // slows as it closes in.
        dice.localPosition = fromPos;
        while (i < 1f)
        {
            i += rate * UnityEngine.Time.deltaTime;
            dice.localPosition = UnityEngine.Vector3.Lerp(dice.localPosition, toPos, this.moveCurve.Evaluate(i));
            yield return 0;
        }
        // These appends are how the intro fills objectPrevPositions. The slide buttons wait until
        // it holds one entry per die.
        this.objectPrevPositions.Add(dice.localPosition);
        yield return 0;
        yield break;
    }
}
