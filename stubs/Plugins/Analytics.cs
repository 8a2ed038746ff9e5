// Stand-in for the analytics service: AnalyticsManager records each timing hit.
using System.Collections.Generic;
using UnityEngine;

public class AnalyticsManager : MonoBehaviour
{
    public static List<string> Hits = new List<string>();

    public void LogTiming(string category, long interval, string name, string label)
    {
        Hits.Add(category + "|" + interval + "|" + name + "|" + label);
    }
}
