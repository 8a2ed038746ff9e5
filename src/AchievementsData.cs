/*
 * Describes one tier of an achievement: the counter value that crosses it, its candy reward, its
 * text, and whether it is waiting to be claimed.
 */
using UnityEngine;
using System;

[Serializable]
public class AchievementsData
{
    [SerializeField]
    int _upgradeID;
    [SerializeField]
    string _achievementDescription;
    /// <summary>
    /// The tier is crossed when the counter is at or above this value.
    /// </summary>
    [SerializeField]
    int _targetValue;
    /// <summary>
    /// Summed by AchievementItem.GetCandies for each crossed, unclaimed tier.
    /// </summary>
    [SerializeField]
    int _reward;
    /// <summary>
    /// Set by the manager when the tier is crossed, and cleared by AchievementItem.OnClaimed.
    /// </summary>
    [SerializeField]
    bool _isClaimble;

    public int upgradeID
    {
        get
        {
            return _upgradeID;
        }
        set
        {
            _upgradeID = value;
        }
    }

    public string achievementDescription
    {
        get
        {
            return _achievementDescription;
        }
        set
        {
            _achievementDescription = value;
        }
    }

    public int targetValue
    {
        get
        {
            return _targetValue;
        }
        set
        {
            _targetValue = value;
        }
    }

    public int reward
    {
        get
        {
            return _reward;
        }
        set
        {
            _reward = value;
        }
    }

    public bool isClaimble
    {
        get
        {
            return _isClaimble;
        }
        set
        {
            _isClaimble = value;
        }
    }

}
