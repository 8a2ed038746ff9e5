/*
 * Picks one snakes-and-ladders layout at random from JSON strings and deserializes it into
 * selectedPattern. It then marks the snake and ladder squares on the board and answers where a
 * snake or ladder on a square leads. Stairs and selectedPattern are both set in Start, so the
 * lookups and board setup depend on Start having run.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class SandLGenration : MonoBehaviour {

    public delegate void SetUpDiceViewSNL(Pattern ptrn);
    public static event SetUpDiceViewSNL setUpSNL;

    public Pattern selectedPattern;
    public List<string> patternJsons;
    public List<Transform> Stairs;
    public Transform stair;
    public static SandLGenration Instance;
    void Awake()
    {
        // Static reference set in Awake, so other scripts can reach it before any Start runs.
        Instance = this;
    }

    public int parttenNo;

    void Start()
    {
        // Slot 0 is left null so that Stairs[n] is board square n, taken from the first 100
        // children of stair in order.
        Stairs.Add(null);
        for (int i = 1; i <= 100; i++)
        {
            Stairs.Add(stair.GetChild(i - 1));
        }
        // The integer overload excludes its upper bound, so any index from 0 to Count minus 1 can
        // be picked.
        parttenNo = Random.Range(0, patternJsons.Count);
        SetRandomPattren();
    }

    public void SetUpSnakeandLadder()
    {
        // Subscribers receive the new pattern before the board markers are redrawn.
        if (setUpSNL != null)
            setUpSNL(selectedPattern);

        for (int i = 1; i <= 100; i++)
        {
            // Child 1 marks snakes and child 3 marks ladders. Both are cleared on all 100 squares,
            // so markers from a previous pattern don't linger.
            Stairs[i].GetChild(1).gameObject.SetActive(false);
            Stairs[i].GetChild(3).gameObject.SetActive(false);
        }

        foreach (KeyValuePair<string, int[]> snakes in selectedPattern.snakData)
        {
            // Value[0] is the snake's start and Value[1] its end. Both squares get the marker, and
            // on the end square its child(1) is hidden.
            Stairs[snakes.Value[0]].GetChild(1).gameObject.SetActive(true);
            Stairs[snakes.Value[1]].GetChild(1).gameObject.SetActive(true);
            Stairs[snakes.Value[1]].GetChild(1).GetChild(1).gameObject.SetActive(false);
        }

        foreach (KeyValuePair<string, int[]> ladders in selectedPattern.laderData)
        {
            // Only a ladder's start square is marked.
            Stairs[ladders.Value[0]].GetChild(3).gameObject.SetActive(true);
        }
    }

    public void SetRandomPattren()
    {
        selectedPattern = JsonReader.Deserialize<Pattern>(patternJsons[parttenNo]);
        SetUpSnakeandLadder();
    }

    public int CheckForSnakePostion(int position)
    {
        // Returns the end square of the first snake that starts at position, or 0 when none does.
        // CheckForLadderPostion works the same way for ladders, so a value above 0 means a hit.
        foreach (KeyValuePair<string, int[]> snakes in selectedPattern.snakData)
        {
            if (snakes.Value[0] == position)
            {
                return snakes.Value[1];
            }
        }
        return 0;
    }
    public int CheckForLadderPostion(int position)
    {
        foreach (KeyValuePair<string, int[]> ladders in selectedPattern.laderData)
        {
            if (ladders.Value[0] == position)
            {
                return ladders.Value[1];
            }
        }
        return 0;
    }
}
