/*
 * Keeps the running game counters and the achievement array they feed. Game events arrive through
 * static events on GameManager and PlayerControl, and the handlers raise counters through property
 * setters. Each setter copies its value into its Achievement and, when the value reaches the
 * current tier's target, advances that achievement one tier. The array is read from the
 * PlayerPrefs key "data" in Awake, falling back to a bundled JSON asset, and is written back as
 * JSON when a game finishes. AchievementItem rows read the same array by index.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Utilities;
using UnityEngine;
using UnityEngine.UI;

public class AchievementsManager : MonoBehaviour
{


    /// <summary>
    /// Indices into achievements. The JSON must list the achievements in this order, because
    /// LoadData and each setter index the array by these values.
    /// </summary>
    private const int ADVENTURES_WON = 0;
    private const int ADVENTURES_PLAYED = 1;
    private const int CLIMB_LADDER = 2;
    private const int SNAKE_BUSTED = 3;
    private const int ROLL_A_DICE = 4;
    private const int CANDY_COLLECTION = 5;
    private const int SAME_POSITION = 6;
    private const int KEY_USED = 7;
    private const int CLIMB_LADDER_SAME_GAME = 8;
    private const int SNAKE_BUSTED_SAME_GAME = 9;
    private const int PLAYED_TOWER_ONE = 10;
    private const int PLAYED_TOWER_TWO = 11;
    private const int PLAYED_TOWER_THREE = 12;
    private const int TRUE_PREDICTIONS = 13;
    private const int DICE_VALUE_SIX = 14;

    public static AchievementsManager instance;

    /// <summary>
    /// Used only when PlayerPrefs has no "data" key, so it supplies the first-run achievements and
    /// their tiers.
    /// </summary>
    public TextAsset defaultJSONValues;

    /// <summary>
    /// Backing counters. The properties below write through them into achievements, while LoadData
    /// fills them directly.
    /// </summary>
    [SerializeField]
    int _adventuresWon;
    [SerializeField]
    int _adventuresPlayed;
    [SerializeField]
    int _climbLadder;
    [SerializeField]
    int _snakeBusted;
    [SerializeField]
    int _rollADice;
    [SerializeField]
    int _candyCollection;
    [SerializeField]
    int _samePosition;
    [SerializeField]
    int _keyUsed;
    [SerializeField]
    int _climbLadderSameGame;
    [SerializeField]
    int _snakeBustedSameGame;
    [SerializeField]
    int _playedTowerOne;
    [SerializeField]
    int _playedTowerTwo;
    [SerializeField]
    int _playedTowerThree;
    [SerializeField]
    int _truePredictions;
    [SerializeField]
    int _diceValueSix;

    public Achievement[] achievements;

    void Awake()
    {
        instance = this;
        // Must run before any setter, since each setter indexes achievements.
        LoadData();
    }

    void OnEnable()
    {
        // Static events keep their delegates, so each subscription made here is removed in
        // OnDisable; otherwise calls would reach a disabled or destroyed manager.
        GameManager.gameFinish += OnGameFinish;
        PlayerControl.ladderAtThisPos += OnLadder;
        PlayerControl.snakeAtThisPos += OnSnake;
    }

    void OnDisable()
    {
        GameManager.gameFinish -= OnGameFinish;
        PlayerControl.ladderAtThisPos -= OnLadder;
        PlayerControl.snakeAtThisPos -= OnSnake;
    }

    void OnLadder()
    {
        // Raises both the lifetime ladder counter and the per-game one, each through its setter so
        // that targets are checked.
        climbLadder++;
        climbLadderSameGame++;
    }

    void OnSnake()
    {
        snakeBusted++;
        // Mirrors OnLadder, for snakes.
        snakeBustedSameGame++;
    }

    /// <summary>
    /// Counts the game, and the win unless the BOT (player 1 of a BOT game) won, then saves. The
    /// same-game counters start the next game at zero, as they are saved.
    /// </summary>
    void OnGameFinish(PlayerControl winner)
    {
        adventuresPlayed++;
        if (!(UIManager.Instance.isOnePlayerAI && winner.playerId == 1))
        {
            adventuresWon++;
        }
        // Runs after this game's play and win are counted, so the saved copy includes them.
        SaveAchievementData();
        // The backing fields are cleared directly, so no target check runs for the zero.
        _climbLadderSameGame = 0;
        _snakeBustedSameGame = 0;
    }

    void Update()
    {
        // Polls the keyboard shortcuts each frame while enabled.
        OnKeyPressCheck();
    }

    public void SaveAchievementData()
    {
        // Only the array copies are zeroed here, and the backing fields keep their values. A later
        // climbLadderSameGame or snakeBustedSameGame set therefore writes the field's count plus
        // one back into the array.
        achievements[SNAKE_BUSTED_SAME_GAME].achievementValue = 0;
        achievements[CLIMB_LADDER_SAME_GAME].achievementValue = 0;

        // The whole array, including tiers and claim flags, is stored under "data", the key
        // LoadData reads.
        string jsonData = JsonConvert.SerializeObject(achievements);
        PlayerPrefs.SetString("data", jsonData);
    }
    #region Achievement Variable Getter/Setter Methods
    public int adventuresWon
    {
        get
        {
            return _adventuresWon;
        }
        set
        {
            _adventuresWon = value;
            // The Achievement copy is what gets saved and shown, so it is kept equal to the
            // backing field.
            achievements[ADVENTURES_WON].achievementValue = adventuresWon;
            {
                // One set advances at most one tier. With targets 5 and 10, a jump from 0 to 12
                // moves the level from 0 to 1, and the 10 is only checked on the next set. Because
                // the complete flag is tested first, a level of 5 is never used as an index here.
                if (!achievements[ADVENTURES_WON].isAchievementComplete && _adventuresWon >= achievements[ADVENTURES_WON].upgradeData[achievements[ADVENTURES_WON].currentUpgradeLevel].targetValue)
                {
                    IsAchievementCrossed(ADVENTURES_WON);
                }
            }
        }
    }

    /// <summary>
    /// Raised once per finished game by OnGameFinish.
    /// </summary>
    public int adventuresPlayed
    {
        get
        {
            return _adventuresPlayed;
        }
        set
        {
            _adventuresPlayed = value;
            achievements[ADVENTURES_PLAYED].achievementValue = adventuresPlayed;
            {
                if (!achievements[ADVENTURES_PLAYED].isAchievementComplete && _adventuresPlayed >= achievements[ADVENTURES_PLAYED].upgradeData[achievements[ADVENTURES_PLAYED].currentUpgradeLevel].targetValue)
                {
                    IsAchievementCrossed(ADVENTURES_PLAYED);
                }
            }
        }
    }
    /// <summary>
    /// Raised by OnLadder on each ladderAtThisPos event.
    /// </summary>
    public int climbLadder
    {
        get { return _climbLadder; }
        set
        {
            _climbLadder = value;
            achievements[CLIMB_LADDER].achievementValue = climbLadder;

            if (!achievements[CLIMB_LADDER].isAchievementComplete && _climbLadder >= achievements[CLIMB_LADDER].upgradeData[achievements[CLIMB_LADDER].currentUpgradeLevel].targetValue)
            {
                IsAchievementCrossed(CLIMB_LADDER);
            }
        }

    }
    /// <summary>
    /// Raised by OnSnake on each snakeAtThisPos event.
    /// </summary>
    public int snakeBusted
    {
        get { return _snakeBusted; }
        set
        {
            _snakeBusted = value;
            achievements[SNAKE_BUSTED].achievementValue = snakeBusted;
            if (!achievements[SNAKE_BUSTED].isAchievementComplete && snakeBusted >= achievements[SNAKE_BUSTED].upgradeData[achievements[SNAKE_BUSTED].currentUpgradeLevel].targetValue)
            {
                IsAchievementCrossed(SNAKE_BUSTED);
            }

        }
    }
    /// <summary>
    /// Same write-through and one-tier check as adventuresWon.
    /// </summary>
    public int rollADice
    {
        get { return _rollADice; }
        set
        {
            _rollADice = value;
            achievements[ROLL_A_DICE].achievementValue = rollADice;
            if (!achievements[ROLL_A_DICE].isAchievementComplete && rollADice >= achievements[ROLL_A_DICE].upgradeData[achievements[ROLL_A_DICE].currentUpgradeLevel].targetValue)
            {
                IsAchievementCrossed(ROLL_A_DICE);
            }
        }
    }

    public int candyCollection
    {
        get { return _candyCollection; }
        set
        {
            _candyCollection = value;
            achievements[CANDY_COLLECTION].achievementValue = candyCollection;
            if (!achievements[CANDY_COLLECTION].isAchievementComplete && candyCollection >= achievements[CANDY_COLLECTION].upgradeData[achievements[CANDY_COLLECTION].currentUpgradeLevel].targetValue)
            {
                IsAchievementCrossed(CANDY_COLLECTION);
            }
        }
    }


    public int samePosition
    {
        get { return _samePosition; }
        set
        {
            _samePosition = value;
            achievements[SAME_POSITION].achievementValue = samePosition;
            if (!achievements[SAME_POSITION].isAchievementComplete && samePosition >= achievements[SAME_POSITION].upgradeData[achievements[SAME_POSITION].currentUpgradeLevel].targetValue)
            {
                IsAchievementCrossed(SAME_POSITION);
            }
        }
    }

    public int keyUsed
    {
        get { return _keyUsed; }
        set
        {
            _keyUsed = value;
            achievements[KEY_USED].achievementValue = keyUsed;
            if (!achievements[KEY_USED].isAchievementComplete && keyUsed >= achievements[KEY_USED].upgradeData[achievements[KEY_USED].currentUpgradeLevel].targetValue)
            {
                IsAchievementCrossed(KEY_USED);
            }
        }
    }

    /// <summary>
    /// Per-game count. OnGameFinish zeroes the backing field and SaveAchievementData zeroes the
    /// saved value, but a tier crossed during a game stays crossed.
    /// </summary>
    public int climbLadderSameGame
    {
        get { return _climbLadderSameGame; }
        set
        {
            _climbLadderSameGame = value;
            achievements[CLIMB_LADDER_SAME_GAME].achievementValue = climbLadderSameGame;
            if (!achievements[CLIMB_LADDER_SAME_GAME].isAchievementComplete && climbLadderSameGame >= achievements[CLIMB_LADDER_SAME_GAME].upgradeData[achievements[CLIMB_LADDER_SAME_GAME].currentUpgradeLevel].targetValue)
            {
                IsAchievementCrossed(CLIMB_LADDER_SAME_GAME);
            }
        }
    }

    /// <summary>
    /// Reset together with climbLadderSameGame at the end of each game.
    /// </summary>
    public int snakeBustedSameGame
    {
        get { return _snakeBustedSameGame; }
        set
        {
            _snakeBustedSameGame = value;
            achievements[SNAKE_BUSTED_SAME_GAME].achievementValue = snakeBustedSameGame;
            if (!achievements[SNAKE_BUSTED_SAME_GAME].isAchievementComplete && snakeBustedSameGame >= achievements[SNAKE_BUSTED_SAME_GAME].upgradeData[achievements[SNAKE_BUSTED_SAME_GAME].currentUpgradeLevel].targetValue)
            {
                IsAchievementCrossed(SNAKE_BUSTED_SAME_GAME);
            }
        }
    }

    public int playedTowerOne
    {
        get { return _playedTowerOne; }
        set
        {
            _playedTowerOne = value;
            achievements[PLAYED_TOWER_ONE].achievementValue = playedTowerOne;
            if (!achievements[PLAYED_TOWER_ONE].isAchievementComplete && playedTowerOne >= achievements[PLAYED_TOWER_ONE].upgradeData[achievements[PLAYED_TOWER_ONE].currentUpgradeLevel].targetValue)
            {
                IsAchievementCrossed(PLAYED_TOWER_ONE);
            }
        }
    }
    public int playedTowerTwo
    {
        get { return _playedTowerTwo; }
        set
        {
            _playedTowerTwo = value;
            achievements[PLAYED_TOWER_TWO].achievementValue = playedTowerTwo;
            if (!achievements[PLAYED_TOWER_TWO].isAchievementComplete && playedTowerTwo >= achievements[PLAYED_TOWER_TWO].upgradeData[achievements[PLAYED_TOWER_TWO].currentUpgradeLevel].targetValue)
            {
                IsAchievementCrossed(PLAYED_TOWER_TWO);
            }
        }
    }

    /// <summary>
    /// Stores into _playedTowerThree and the PLAYED_TOWER_THREE achievement.
    /// </summary>
    public int playedTowerOThree
    {
        get { return _playedTowerThree; }
        set
        {
            _playedTowerThree = value;
            achievements[PLAYED_TOWER_THREE].achievementValue = playedTowerOThree;
            if (!achievements[PLAYED_TOWER_THREE].isAchievementComplete && playedTowerOThree >= achievements[PLAYED_TOWER_THREE].upgradeData[achievements[PLAYED_TOWER_THREE].currentUpgradeLevel].targetValue)
            {
                IsAchievementCrossed(PLAYED_TOWER_THREE);
            }
        }
    }

    public int truePredictions
    {
        get { return _truePredictions; }
        set
        {
            _truePredictions = value;
            achievements[TRUE_PREDICTIONS].achievementValue = truePredictions;
            if (!achievements[TRUE_PREDICTIONS].isAchievementComplete && truePredictions >= achievements[TRUE_PREDICTIONS].upgradeData[achievements[TRUE_PREDICTIONS].currentUpgradeLevel].targetValue)
            {
                IsAchievementCrossed(TRUE_PREDICTIONS);
            }
        }
    }

    public int diceValueSix
    {
        get { return _diceValueSix; }
        set
        {
            _diceValueSix = value;
            achievements[DICE_VALUE_SIX].achievementValue = diceValueSix;
            if (!achievements[DICE_VALUE_SIX].isAchievementComplete && diceValueSix >= achievements[DICE_VALUE_SIX].upgradeData[achievements[DICE_VALUE_SIX].currentUpgradeLevel].targetValue)
            {
                IsAchievementCrossed(DICE_VALUE_SIX);
            }
        }
    }
    #endregion

    /// <summary>
    /// Keyboard shortcuts that change counters through their setters, so tiers can be crossed from
    /// the keyboard, and that print the new values.
    /// </summary>
    void OnKeyPressCheck()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            // Goes through the setter once, so each press crosses at most one tier, however many
            // targets the added 5 passes.
            adventuresWon += 5;
            print("Coin " + adventuresWon);

        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            // Adds a random 1 to 6, since the int overload of Random.Range excludes the upper
            // bound.
            adventuresPlayed += UnityEngine.Random.Range(1, 7);
            print("Dice Value  " + _adventuresPlayed);
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            climbLadder++;
            print("WinMatch " + climbLadder);
        }
        if (Input.GetKeyDown(KeyCode.G))
        {
            snakeBusted++;
            print("GamePlayed " + snakeBusted);
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            rollADice++;
            print("Roll Dice COUNT " + rollADice);
        }

        if (Input.GetKeyDown(KeyCode.J))
        {

            // Prints the current array as it would be saved.
            string jsonData = JsonConvert.SerializeObject(achievements);
            print(jsonData);
        }
        if (Input.GetKeyDown(KeyCode.B))
        {

            // Replaces the array without refreshing the backing fields, so the next setter call
            // writes its field back over the loaded value.
            achievements = JsonConvert.DeserializeObject<Achievement[]>(PlayerPrefs.GetString("data"));
        }
    }

    /// <summary>
    /// Marks the tier at the current level as claimable, then advances the level, and reaching 5
    /// sets the complete flag. For example, crossing at level 4 makes tier 4 claimable, moves the
    /// level to 5 and marks the achievement complete.
    /// </summary>
    void IsAchievementCrossed(int achievementID)
    {
        if (achievements[achievementID].currentUpgradeLevel <= 5)
        {
            achievements[achievementID].upgradeData[achievements[achievementID].currentUpgradeLevel].isClaimble = true;
            achievements[achievementID].currentUpgradeLevel++;
            if (achievements[achievementID].currentUpgradeLevel == 5)
            {
                achievements[achievementID].isAchievementComplete = true;
            }
        }

    }

    void LoadData()
    {
        // PlayerPrefs.GetString returns the bundled default JSON when "data" has never been saved.
        achievements = JsonConvert.DeserializeObject<Achievement[]>(PlayerPrefs.GetString("data", defaultJSONValues.text));

        // Backing fields are set directly rather than through the properties, so loading runs no
        // target checks and crosses no tiers.
        _adventuresWon = achievements[ADVENTURES_WON].achievementValue;
        _adventuresPlayed = achievements[ADVENTURES_PLAYED].achievementValue;
        _climbLadder = achievements[CLIMB_LADDER].achievementValue;
        _snakeBusted = achievements[SNAKE_BUSTED].achievementValue;
        _rollADice = achievements[ROLL_A_DICE].achievementValue;
        _candyCollection = achievements[CANDY_COLLECTION].achievementValue;
        _samePosition = achievements[SAME_POSITION].achievementValue;
        _keyUsed = achievements[KEY_USED].achievementValue;
        _climbLadderSameGame = achievements[CLIMB_LADDER_SAME_GAME].achievementValue;
        _snakeBustedSameGame = achievements[SNAKE_BUSTED_SAME_GAME].achievementValue;
        _playedTowerOne = achievements[PLAYED_TOWER_ONE].achievementValue;
        _playedTowerTwo = achievements[PLAYED_TOWER_TWO].achievementValue;

        _playedTowerThree = achievements[PLAYED_TOWER_THREE].achievementValue;
        _truePredictions = achievements[TRUE_PREDICTIONS].achievementValue;

        _diceValueSix = achievements[DICE_VALUE_SIX].achievementValue;
    }
}
