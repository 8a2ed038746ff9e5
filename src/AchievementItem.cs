/*
 * Drives one achievement's row in the UI: when enabled, it takes the Achievement at index acID
 * from the manager and fills in the name, stars, description and claim button. Claiming happens in
 * two steps. GetCandies sums the rewards of tiers that are crossed but not yet claimed, and
 * OnClaimed marks those tiers claimed and advances levelIdForUI. The sum must therefore be read
 * before OnClaimed runs, because afterwards it is zero.
 */
using UnityEngine.UI;
using UnityEngine;

public class AchievementItem : MonoBehaviour
{

    public int acID;

    public Text achievementName;
    public Text achievementDescription;
    public GameObject claimButton;

    public Image[] stars;

    public AchievementsManager achievementManager;

    Achievement achievement;

    private void OnEnable()
    {

        // Read from the manager's array, so the manager must have loaded its data before this row
        // is enabled.
        achievement = achievementManager.achievements[acID];
        SetAchievementName();
        CheckIfRewardClaimable();
        CheckStar();
        // Runs after CheckIfRewardClaimable, so its text replaces the one set there.
        CheckLevelDescriptionText();
    }

    public void OnClaimed()
    {
        // The loop variable and levelIdForUI rise together. With levelIdForUI 1 and level 3, tiers
        // 1 and 2 are cleared and levelIdForUI ends at 3.
        for (int a = achievement.levelIdForUI; a < achievement.currentUpgradeLevel; a++)
        {
            achievement.upgradeData[achievement.levelIdForUI].isClaimble = false;

            achievement.levelIdForUI++;
        }

        claimButton.SetActive(false);

        CheckLevelDescriptionText();
    }

    public int GetCandies()
    {
        int reward = 0;
        // Re-read from the manager so the sum reflects the current array. With levelIdForUI 1,
        // level 3 and rewards 10 and 20, it returns 30.
        achievement = achievementManager.achievements[acID];
        for (int a = achievement.levelIdForUI; a < achievement.currentUpgradeLevel; a++)
        {
            reward += achievement.upgradeData[a].reward;
        }
        return reward;
    }


    void SetAchievementName()
    {
        achievementName.text = achievement.achievementName;
    }

    void CheckStar()
    {
        int a;
        int currentUpgrade = achievement.currentUpgradeLevel;
        for (a = 0; a < currentUpgrade; a++)
        {
            stars[a].enabled = true;
            stars[a].fillAmount = 1;
        }

        // Draws a partial star for the tier in progress, at index a, which equals currentUpgrade
        // after the loop. Targets 10 and 25 with value 16 give (16-10)/(25-10) = 0.4. Equal
        // targets give 0 instead of dividing by zero.
        if (currentUpgrade < 5)
        {
            float target = achievement.upgradeData[currentUpgrade].targetValue;
            float current;
            if (currentUpgrade - 1 < 0)
            {
                current = 0;
            }
            else
            {
                current = achievement.upgradeData[currentUpgrade - 1].targetValue;
            }

            float fillamount = 0;
            if ((target - current) != 0)
            {
                fillamount = (achievement.achievementValue - current) / (target - current);
            }
            else
            {
                fillamount = 0;
            }
            stars[a].enabled = true;
            stars[a].fillAmount = fillamount;
        }
    }

    void CheckIfRewardClaimable()
    {
        // Only switches the button on; OnClaimed is what switches it off.
        if (achievement.levelIdForUI < achievement.currentUpgradeLevel)
        {
            achievementDescription.text = achievement.upgradeData[achievement.levelIdForUI].achievementDescription;

            for (int i = 0; i <= achievement.currentUpgradeLevel; i++)
            {
                if (achievement.upgradeData[i].isClaimble)
                {

                    claimButton.SetActive(true);
                    break;
                }
            }

        }
    }

    void CheckLevelDescriptionText()
    {
        // Clamped to 4 so that an achievement at level 5 still shows its last tier, formatted as
        // description (value/target).
        int target = achievement.upgradeData[Mathf.Clamp(achievement.currentUpgradeLevel, 0, 4)].targetValue;
        int current = achievement.achievementValue;
        achievementDescription.text = achievement.upgradeData[Mathf.Clamp(achievement.currentUpgradeLevel, 0, 4)].achievementDescription + " (" + current + "/" + target + ")";
    }
}
