/*
 * Holds snake and ladder entries as string-keyed int arrays, each dictionary created empty.
 */
using JsonFx.Json;
using System.Collections.Generic;
using UnityEngine;

public class Pattern
{
    public Dictionary<string, int[]> snakData = new Dictionary<string, int[]>();
    public Dictionary<string, int[]> laderData = new Dictionary<string, int[]>();
}
