/*
 * Builds a bare board in code and checks that SandLGenration reads patterns from JSON and answers
 * snake and ladder lookups for each square. It also checks that only the markers of the pattern in
 * play are shown. CreateBoard resets the engine, makes 100 stairs with four marker children each,
 * gives the component its fields and steps one frame. The tests then query CheckForSnakePostion
 * and CheckForLadderPostion square by square.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SandLGenrationTests
{
    // The board as the scene holds it: 100 stairs, each with the snake marker as child 1 (its child 1
    // hidden at a tail) and the ladder marker as child 3. The first frame runs Awake and Start.
    static SandLGenration CreateBoard(List<string> patternJsons)
    {
        Engine.Reset();
        Transform stairs = new GameObject("Stairs").transform;
        for (int i = 1; i <= 100; i++)
        {
            Transform stair = new GameObject(i.ToString()).transform;
            stair.SetParent(stairs);
            for (int c = 0; c < 4; c++)
                new GameObject("Marker" + c).transform.SetParent(stair);
            for (int c = 0; c < 2; c++)
                new GameObject("Part" + c).transform.SetParent(stair.GetChild(1));
        }
        // The fields are set before Engine.Step, so Awake and Start see the stairs and the
        // patterns.
        SandLGenration board = (SandLGenration)new GameObject("SandLGenration").AddComponent(typeof(SandLGenration));
        board.stair = stairs;
        board.Stairs = new List<Transform>();
        board.patternJsons = patternJsons;
        Engine.Step();
        return board;
    }

    [Fact]
    public void SnakeHeadLeadsToItsTailLadderBottomToItsTopOtherSquaresToZero()
    {
        // One pattern in the JSON shape the loader reads, with snakes as head and tail pairs and
        // ladders as bottom and top pairs.
        SandLGenration board = CreateBoard(new List<string> { "{\"snakData\":{\"s1\":[47,12],\"s2\":[99,2]},\"laderData\":{\"l1\":[3,60],\"l2\":[48,98]}}" });
        Dictionary<int, int> snakes = new Dictionary<int, int> { { 47, 12 }, { 99, 2 } };
        Dictionary<int, int> ladders = new Dictionary<int, int> { { 3, 60 }, { 48, 98 } };

        Assert.Same(board, SandLGenration.Instance);
        for (int i = 1; i <= 100; i++)
        {
            // GetValueOrDefault gives 0 where no snake or ladder starts, which the lookups must
            // match; for example, square 47 yields 12 and square 5 yields 0.
            Assert.Equal(snakes.GetValueOrDefault(i), board.CheckForSnakePostion(i));
            Assert.Equal(ladders.GetValueOrDefault(i), board.CheckForLadderPostion(i));
        }
    }

    [Fact]
    public void EveryShippedPatternLoadsByItsNumberObeysTheRulesAndShowsOnlyItsMarkers()
    {
        List<string> jsons = new List<string>();
        for (int n = 0; n < 10; n++)
            jsons.Add(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "patterns", "pattern" + n + ".json")));
        SandLGenration board = CreateBoard(jsons);

        for (int n = 0; n < 10; n++)
        {
            // As an online game picks the board from the room name.
            board.parttenNo = n;
            board.SetRandomPattren();
            HashSet<int> used = new HashSet<int>();
            HashSet<int> tails = new HashSet<int>();
            int snakes = 0, ladders = 0;
            for (int i = 1; i <= 100; i++)
            {
                int tail = board.CheckForSnakePostion(i), top = board.CheckForLadderPostion(i);
                if (tail > 0)
                {
                    snakes++;
                    Assert.InRange(i, 2, 99);
                    // A snake drops at least one square and never reaches 1, a ladder below must
                    // climb and never reach 100, and no square serves two ends.
                    Assert.InRange(tail, 2, i - 1);
                    Assert.True(used.Add(i) && used.Add(tail), "pattern " + n + ": square used twice at snake " + i);
                    tails.Add(tail);
                }
                if (top > 0)
                {
                    ladders++;
                    Assert.InRange(i, 2, 98);
                    Assert.InRange(top, i + 1, 99);
                    Assert.True(used.Add(i) && used.Add(top), "pattern " + n + ": square used twice at ladder " + i);
                }
            }
            // Each pattern holds six to nine snakes and six to nine ladders.
            Assert.InRange(snakes, 6, 9);
            Assert.InRange(ladders, 6, 9);

            for (int i = 1; i <= 100; i++)
            {
                bool head = board.CheckForSnakePostion(i) > 0;
                // The snake marker shows at both head and tail, with the tail's second part
                // hidden; the ladder marker shows only at a ladder's foot.
                Assert.Equal(head || tails.Contains(i), board.Stairs[i].GetChild(1).gameObject.activeSelf);
                if (tails.Contains(i))
                    Assert.False(board.Stairs[i].GetChild(1).GetChild(1).gameObject.activeSelf);
                Assert.Equal(board.CheckForLadderPostion(i) > 0, board.Stairs[i].GetChild(3).gameObject.activeSelf);
            }
        }
    }
}
