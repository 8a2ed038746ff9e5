/*
 * Holds one achievement's saved state: its counter value, how many tiers have been crossed, how
 * many of those have been claimed, and the data for each tier. AchievementsManager writes it and
 * AchievementItem reads it.
 */
using System;
using UnityEngine;

[Serializable]
public class Achievement
{

    [SerializeField]
    int _achievementID;
    [SerializeField]
    string _achievementName;
    /// <summary>
    /// Number of tiers crossed so far. It is also the index into _upgradeData of the tier now being
    /// worked on, and IsAchievementCrossed raises it by one per crossing.
    /// </summary>
    [SerializeField]
    int _currentUpgradeLevel;
    /// <summary>
    /// Set once the level reaches 5, after which the manager's setters stop checking targets.
    /// </summary>
    [SerializeField]
    bool _isAchievementComplete;
    [SerializeField]
    int _achievementValue;
    /// <summary>
    /// Tiers below this index have been claimed. OnClaimed moves it up to _currentUpgradeLevel, and
    /// the gap between the two is what can still be claimed.
    /// </summary>
    [SerializeField]
    int _levelIdForUI;

    [SerializeField]
    AchievementsData[] _upgradeData;

    public int achievementValue
    {
        get
        {
            return _achievementValue;
        }
        set
        {
            _achievementValue = value;
        }
    }
    public int achievementID
    {
        get
        {
            return _achievementID;
        }
        set
        {
            _achievementID = value;
        }
    }

    public string achievementName
    {
        get
        {
            return _achievementName;
        }
        set
        {
            _achievementName = value;
        }
    }

    public int currentUpgradeLevel
    {
        get
        {
            return _currentUpgradeLevel;
        }
        set
        {
            _currentUpgradeLevel = value;
        }
    }
    public bool isAchievementComplete
    {
        get
        {
            return _isAchievementComplete;
        }
        set
        {
            _isAchievementComplete = value;
        }
    }


    public AchievementsData[] upgradeData
    {
        get
        {
            return _upgradeData;
        }
        set
        {
            _upgradeData = value;
        }
    }

    public int levelIdForUI
    {
        get
        {
            return _levelIdForUI;
        }
        set
        {
            _levelIdForUI = value;
        }
    }

}
