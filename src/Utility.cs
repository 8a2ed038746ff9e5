using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Utility : MonoBehaviour {
    /// <summary>
    /// Get unique Random Number
    /// </summary>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <param name="iteration"></param>
    /// <returns></returns>
    public static List<int> GetUniqueNumbers(int min, int max, int iteration) {
        List<int> usedArray = new List<int>();
        for(int i=0; i<iteration; i++) {
            int eachRandomNum = Random.Range(min, max);
            if(!IsNumberExist(usedArray, eachRandomNum)) {
                usedArray.Add(eachRandomNum);
            }
            else {
                // A duplicate draw is retried by stepping the counter back, so the result always
                // has exactly iteration entries.
                i--;
                continue;
            }
        }
        return (usedArray);
    }

    /// <summary>
    /// Get Ladder pattern Int Array
    /// </summary>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <param name="usedArray"></param>
    /// <returns></returns>
    public static int[] GetIntArray(int min, int max, ref List<int> usedArray) {
        List<int> tempArray = new List<int>();
        for(int i=0; i<2; i++) {
            int eachRandomNum = Random.Range(min, max);
            if(!IsNumberExist(usedArray, eachRandomNum)) {
                if(tempArray.Count == 1 && eachRandomNum < tempArray[0]) {
                    tempArray.Add(eachRandomNum);
                    usedArray.Add(eachRandomNum);
                }
                else if(tempArray.Count == 0) {
                    tempArray.Add(eachRandomNum);
                    usedArray.Add(eachRandomNum);
                }
                else {
                    // A second value above the first goes in front, so the pair still falls and a
                    // first draw with no lower unused value cannot stall the loop.
                    tempArray.Insert(0, eachRandomNum);
                    usedArray.Add(eachRandomNum);
                }
            }
            else {
                i--;
                continue;
            }
        }
        return (tempArray.ToArray());
    }

    /// <summary>
    /// Get Snake pattern Int Array
    /// </summary>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <param name="usedArray"></param>
    /// <returns></returns>
    public static int[] GetIntArray1(int min, int max, ref List<int> usedArray) {
        List<int> tempArray = new List<int>();
        for(int i=0; i<2; i++) {
            int eachRandomNum = Random.Range(min, max);
            if(!IsNumberExist(usedArray, eachRandomNum)) {
                if (tempArray.Count == 1 && eachRandomNum > tempArray [0]) {
                    tempArray.Add(eachRandomNum);
                    usedArray.Add(eachRandomNum);
                }
                else if (tempArray.Count == 0) {
                    tempArray.Add(eachRandomNum);
                    usedArray.Add(eachRandomNum);
                }
                else {
                    // A second value below the first goes in front, so the pair still rises and a
                    // first draw with no higher unused value cannot stall the loop.
                    tempArray.Insert(0, eachRandomNum);
                    usedArray.Add(eachRandomNum);
                }
            }
            else {
                i--;
                continue;
            }
        }
        return (tempArray.ToArray());
    }

    /// <summary>
    /// Checking number is exist in given list
    /// </summary>
    /// <param name="numArray"></param>
    /// <param name="numberToCheck"></param>
    /// <returns></returns>
    public static bool IsNumberExist(List<int> numArray, int numberToCheck) {
        foreach(int eachSlot in numArray) {
            if(eachSlot == numberToCheck) {
                return true;
            }
        }
        return false;
    }
}
