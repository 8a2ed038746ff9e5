/// <summary>
/// Drives the in-game HUD: two sets of player labels, the pause button and a numbered stair list.
/// playerTag and playerDisplayTag are indexed by player, and createTagLabel and setTextToLabel
/// update both together. Each frame while a token walks in dice mode, playerDisplayTag is moved to
/// float above each player. SetStairVerticleView fills grid with 100 numbered cells, showing a
/// snake or ladder icon wherever the board generator reports one.
/// </summary>
public class InGame : UnityEngine.MonoBehaviour {
    public System.Collections.Generic.List<UILabel> playerTag = new System.Collections.Generic.List<UILabel>();

    public UnityEngine.GameObject numberPrefab;

    public UnityEngine.GameObject sideStairPanel;

    public UnityEngine.Transform grid;

    public UnityEngine.Color defaultTop;

    public UnityEngine.Color defaultBottom;

    public System.Collections.Generic.List<UILabel> playerDisplayTag;

    internal System.Collections.Generic.List<UnityEngine.GameObject> numberObjects;

    internal SpringPanel thisSpring;

    private void Start()
    {
        // Only when grid's parent has a SpringPanel: its target becomes y -5000 with strength 15
        // and it is enabled, so the list springs to that offset on start.
        if (grid.parent.GetComponent<SpringPanel>() != null)
        {
            grid.parent.GetComponent<SpringPanel>().target = new UnityEngine.Vector3(0f, -5000f, 0f);
            grid.parent.GetComponent<SpringPanel>().enabled = true;
            grid.parent.GetComponent<SpringPanel>().strength = 15f;
        }
    }

    private void OnEnable()
    {
    }

    private void Update()
    {
        // Labels follow the players only while a token walks in dice mode. Otherwise they stay
        // where they were last placed.
        if (GameManager.Instance.isWalking && GameManager.Instance.gameState == GameStatus.DiceMode)
        {
            this.MaintainPositionDIsplayLabel();
        }
    }

    public void OnPause()
    {
        // Pausing is allowed only when no fade view is active and the camera is in one of the four
        // listed modes.
        if (!GameManager.Instance.isFadeViewActivated && (CameraScenematic.instance.cameraMode == CameraScenematic.CameraMode.Tracking || CameraScenematic.instance.cameraMode == CameraScenematic.CameraMode.None || CameraScenematic.instance.cameraMode == CameraScenematic.CameraMode.DiceTray || CameraScenematic.instance.cameraMode == CameraScenematic.CameraMode.WiningMode))
        {
            // Time is frozen only in local games. In a network game the pause panel opens while
            // play keeps running.
            if (!UIManager.Instance.isMultiplayerSelected)
            {
                UnityEngine.Time.timeScale = 0f;
            }
            if (!UIManager.Instance.pausePanel.gameObject.activeSelf)
            {
                UIManager.Instance.pausePanel.gameObject.SetActive(true);
            }
        }
    }

    public void MaintainPositionDIsplayLabel()
    {
        // playerDisplayTag needs at least Players.Count entries, matched by index.
        for (int i = 0; i < GameManager.Instance.Players.Count; i++)
        {
            // A point 2.5 units above the player is projected to screen space with the dice
            // camera.
            UnityEngine.Vector3 labelPosition = DiceSwipeControl.Instance.dicePlayCam.WorldToScreenPoint(GameManager.Instance.Players[i].transform.position + UnityEngine.Vector3.up * 2.5f);
            // Depth is dropped so the point is turned back into world space at depth 0 from the UI
            // camera.
            labelPosition.z = 0f;
            labelPosition = UIManager.Instance.scoreEffect.thisUiCamera.ScreenToWorldPoint(labelPosition);
            // Moves deltaTime*15 of the remaining distance each frame, about a quarter at 60 fps,
            // which smooths the follow.
            this.playerDisplayTag[i].transform.position = UnityEngine.Vector3.Lerp(this.playerDisplayTag[i].transform.position, labelPosition, UnityEngine.Time.deltaTime * 15f);
        }
    }

    public void SetPositionOfDisplayLabel(System.Collections.Generic.List<UnityEngine.Vector3> positionLabel)
    {
        // positionLabel decides how many labels move, so it must not hold more entries than
        // playerDisplayTag.
        for (int i = 0; i < positionLabel.Count; i++)
        {
            this.playerDisplayTag[i].transform.position = positionLabel[i];
        }
    }

    public void SetCurrentStair(int currentStair)
    {
        UIManager2.instance.gamePlayPanel.SetCurrentStairStatus(currentStair);
    }

    public void createTagLabel(int number)
    {
        // Hides all four seats, then shows the first number of them. So number must be 0 to 4, and
        // both lists need four entries.
        for (int i = 0; i < 4; i++)
        {
            this.playerTag[i].gameObject.SetActive(false);
            this.playerDisplayTag[i].gameObject.SetActive(false);
        }
        for (int j = 0; j < number; j++)
        {
            this.playerTag[j].gameObject.SetActive(true);
            this.playerDisplayTag[j].gameObject.SetActive(true);
        }
    }

    public void setTextToLabel(int playerIndex, string name, int postion)
    {
        // Both labels get the same text: name Player1 with position 12 gives Player1 : 12.
        this.playerTag[playerIndex].text = name + " : " + postion;
        this.playerDisplayTag[playerIndex].text = name + " : " + postion;
    }

    public void SetStairVerticleView()
    {
        this.numberObjects = new System.Collections.Generic.List<UnityEngine.GameObject>();
        // Cells are numbered 1 to 100 in creation order, and the grid lays them out.
        for (int i = 0; i < 100; i++)
        {
            UnityEngine.GameObject numberObject = UnityEngine.Object.Instantiate(this.numberPrefab, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
            numberObject.transform.parent = this.grid;
            numberObject.transform.localScale = UnityEngine.Vector3.one;
            numberObject.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty + (i + 1);
            // The snake check runs first, so a square reported by both checks shows the snake
            // icon. Child 0 is the number, child 1 the snake icon and child 2 the ladder icon, and
            // an icon replaces the number.
            if (SandLGenration.Instance.CheckForSnakePostion(i + 1) > 0)
            {
                numberObject.transform.GetChild(1).gameObject.SetActive(true);
                numberObject.transform.GetChild(0).gameObject.SetActive(false);
            }
            else if (SandLGenration.Instance.CheckForLadderPostion(i + 1) > 0)
            {
                numberObject.transform.GetChild(2).gameObject.SetActive(true);
                numberObject.transform.GetChild(0).gameObject.SetActive(false);
            }
            this.numberObjects.Add(numberObject);
        }
        // Asks the UIGrid to reposition its children, which places the new cells.
        this.grid.GetComponent<UIGrid>().repositionNow = true;
    }

    public void inviteFacebookFriends()
    {
        // Same request as the invite button in NetworkPanel.
        Network.Instance.getOnlineUsers();
    }
}
