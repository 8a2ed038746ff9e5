using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.LoadBalancing;

public class PhotonManager : MonoBehaviour {

  
    public LoadBalancingClient GameInstance;
    public string AppId;
    public static PhotonManager Instance;
    public bool isDebugMode = true;
    public bool isMyTurn = false;
    public List<int> playerIDs;
    public int maxPlayers = 2;
    public bool isGameStarted = false;
    public int turnCounter = 0;
    int playerIdToMakeThisTurn;
	// Use this for initialization
	public void Start () 
    {
        Instance = this;
        // Keeps Service() running in the background so the connection is not dropped while
        // unfocused.
        Application.runInBackground = true;

        ConnectToServer();
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Service() must run every frame to send and dispatch Photon traffic and callbacks.
        GameInstance.Service();

        if (Input.GetKeyDown(KeyCode.Space) && GameInstance.CurrentRoom != null)
        {
            // CurrentRoom is null outside a room, so this key press shows the counts only in a room.
            Debug.Log("Max Players  : " + GameInstance.CurrentRoom.MaxPlayers + "\t\tPlayer Count  : " + GameInstance.CurrentRoom.PlayerCount);
        }
    }

    void OnGUI()
    {
        GUILayout.Label("State  : " + GameInstance.State.ToString());

        //For Debugging
        if (!isDebugMode)
        {
            return;
        }

        if (isMyTurn)
        {
            if (GUI.Button(new Rect(Screen.width / 2, Screen.height / 2, 200, 100), "Play My Turn"))
            {
                isMyTurn = false;
            }
        }
        
        GUILayout.Label("name: " + GameInstance.PlayerName+ " state: " + GameInstance.State.ToString());
        GUILayout.Label("Player Id  : " + GameInstance.LocalPlayer.ID);
        switch (GameInstance.State)
        {
            case ClientState.JoinedLobby:
                if (GUILayout.Button("Create Room"))
                {
                    
                    CreateRoom();
                }
                foreach (RoomInfo ri in GameInstance.RoomInfoList.Values)
                {
                    if (GUILayout.Button(ri.Name +" " +ri.PlayerCount+" / "+ri.MaxPlayers))
                    {
                        GameInstance.OpJoinRoom(ri.Name);
                    }
                }
                if (GUILayout.Button("Join Random Room"))
                {
                    JoinRandomRoom();
                }
               
                break;

            case ClientState.Joined:
                GUILayout.Label("Room Joined With Name  : "+GameInstance.CurrentRoom.Name);
                // When the room is full, the turn order is built once (CheckForGameStarted builds it
                // again as it starts the game): each player at offset i from the local player. The
                // turn starts with whoever sits at index 0.
                if(GameInstance.CurrentRoom.Name != null && GameInstance.CurrentRoom.MaxPlayers == GameInstance.CurrentRoom.PlayerCount)
                {
                    if (!isGameStarted)
                    {
                        isGameStarted = true;
                        GUILayout.Label("Game Started");
                        for (int i = 0; i < GameInstance.CurrentRoom.PlayerCount; i++)
                        {
                            playerIDs.Add(GameInstance.LocalPlayer.GetNextFor(i).ID);
                        }

                        if (GameInstance.LocalPlayer.ID == playerIDs[0])
                        {
                            isMyTurn = true;
                        }
                    }
                }
                else
                {
                    GUILayout.Label("Waiting For Player To Join..");
                }
                
                break;

            case ClientState.Disconnected:
                if (GUILayout.Button("Connect"))
                {
                    GameInstance.ConnectToRegionMaster("EU");
                }
                break;
        }


        GUILayout.Label("Turn Counter  : " + turnCounter);
        
    }


    void OnApplicationQuit()
    {
        GameInstance.Disconnect();
    }

    public void ConnectToServer()
    {
        GameInstance = new LoadBalancingClient(ExitGames.Client.Photon.ConnectionProtocol.Udp);
        GameInstance.OnStateChangeAction += OnStateChanged;
        GameInstance.OnEventAction += OnEvent;

        GameInstance.AppId = AppId;
        GameInstance.AppVersion = "1.0";

        // A random 1–999 suffix reduces, but does not prevent, name clashes between players.
        string name = UIManager2.instance.userNamePanel.networkUserName + Random.Range(1, 1000);

        GameInstance.PlayerName = name;
        GameInstance.ConnectToRegionMaster("EU");

    }
    public void CreateRoom()
    {
        // Looks for a room sized for the same player count. If none matches, a new room is
        // created.
        int totalRooms = GameInstance.RoomInfoList.Values.Count;
        List<RoomInfo> matchingRooms = new List<RoomInfo>();
        if(totalRooms > 0)
        {
            foreach(RoomInfo room in GameInstance.RoomInfoList.Values)
            {
                if(UIManager.Instance.playerCount == room.MaxPlayers)
                {
                    matchingRooms.Add(room);
                }
            }
        }

        if (matchingRooms.Count > 0)
        {
            CreateOrJoinRoomWithName(matchingRooms[Random.Range(0, matchingRooms.Count)].Name);
        }
        else
        {
            // The room name is the current millisecond, 0–999. SetBoardPattern later reads its
            // last digit as the board pattern.
            int roomnNumber = System.DateTime.UtcNow.Millisecond;
            CreateOrJoinRoomWithName(roomnNumber.ToString());
        }

      
    }

    void CreateOrJoinRoomWithName(string roomName)
    {
        // MaxPlayers is cast to byte, so it takes the local player count. Empty rooms persist for
        // 1000 ms, and absent players keep their slot for 5000 ms.
        RoomOptions options = new RoomOptions() { MaxPlayers = (byte)UIManager.Instance.playerCount,
                CustomRoomPropertiesForLobby = new string[] { "t#" } , EmptyRoomTtl = 1000 , PlayerTtl = 5000 
        };
        GameInstance.OpJoinOrCreateRoom(roomName, 0 , options);
    }

    public void GetNextTurn()
    {
        // The turn index wraps, so with three players it runs 0,1,2,0.
        turnCounter++;
        if (turnCounter >= playerIDs.Count)
        {
            turnCounter = 0;
        }

        if (GameInstance.LocalPlayer.ID == playerIDs[turnCounter])
        {
            DiceSwipeControl.Instance.isDiceThrowable = true;
            isMyTurn = true;
        }
        else
        {
            isMyTurn = false;
            // The waiting player predicts the coming roll, once the turn has passed to the roller.
            Invoke("OpenPrediction", 0f);
        }
    }

    public void UpdatePlayerIDList(int playerIdToRemove)
    {
        Debug.Log("Total Players  : " + GameInstance.CurrentRoom.PlayerCount);
        // If the leaving player holds the turn, the turn is passed first. The index then steps
        // back when the leaving player sits before it, because removing the player shifts the
        // list left, and it is kept at zero or above.
        if (playerIDs[turnCounter] == playerIdToRemove)
        {
            GetNextTurn();
        }
        if (playerIDs.IndexOf(playerIdToRemove) < turnCounter)
            turnCounter--;

        if (turnCounter < 0)
            turnCounter = 0;

        playerIDs.Remove(playerIdToRemove);
    }

    public void TurnChanged()
    {        
    }

    #region coroutines

    IEnumerator CheckForGameStarted()
    {
        UIManager2.instance.popUpPanel.ShowLoaderPanel("Waiting For Player To Join..");
        // Polls once a second until the room is full. There is no timeout, so it waits
        // indefinitely if nobody joins.
        while (GameInstance.CurrentRoom.MaxPlayers != GameInstance.CurrentRoom.PlayerCount)
        {
            Debug.Log("Wait");
            yield return new WaitForSeconds(1);
        }


        if (GameInstance.CurrentRoom.Name != null && GameInstance.CurrentRoom.MaxPlayers == GameInstance.CurrentRoom.PlayerCount)
        {
            // The debug GUI may have set the flag and the turn order without starting the game;
            // then the game is started here all the same, its turn order built afresh.
            if (!isGameStarted || GameManager.Instance.Players.Count == 0)
            {
                isGameStarted = true;
                playerIDs.Clear();
                Debug.Log("Game Started");
                // Turn order and display names are taken relative to the local player, so every
                // client builds its own ordering.
                for (int i = 0; i < GameInstance.CurrentRoom.PlayerCount; i++)
                {
                    playerIDs.Add(GameInstance.LocalPlayer.GetNextFor(i).ID);
                    UIManager2.instance.userNamePanel.names.Add(GameInstance.LocalPlayer.GetNextFor(i).Name);
                    UIManager2.instance.gamePlayPanel.totalPlayers[i].playerName.text = GameInstance.LocalPlayer.GetNextFor(i).Name;
                }

                if (GameInstance.LocalPlayer.ID == playerIDs[0])
                {
                    isMyTurn = true;
                    DiceSwipeControl.Instance.isDiceThrowable = true;
                }

                // The board pattern is set from the room name and the players are created before
                // the panel opens, as the panel reads the current player when it opens.
                SetBoardPattern();
                GameManager.Instance.CreatePlayers(UIManager.Instance.playerCount);
                OnGameStarted();
            }
        }
    }

    #endregion

    public void OnRoomJoined()
    {
        StartCoroutine(CheckForGameStarted());
    }

    // The client's answers arrive on Service(): in the lobby a room is created or joined.
    void OnStateChanged(ClientState state)
    {
        if (state == ClientState.JoinedLobby)
            CreateRoom();
        else if (state == ClientState.Joined)
            OnRoomJoined();
    }

    void OnGameStarted()
    {
        UIManager2.instance.popUpPanel.panelLoader.gameObject.SetActive(false);
        UIManager2.instance.gamePlayPanel.gameObject.SetActive(true);
        GameManager.Instance.gameState = GameStatus.DiceMode;
        if (isMyTurn)
        {
            DiceSwipeControl.Instance.isDiceThrowable = true;
        }
    }

    #region diceStuff

    public void SendDiceNumber(int diceNum)
    {
        // A custom event code. Receivers must match 177 to read the dice payload.
        byte opCode = 177;

        ExitGames.Client.Photon.Hashtable eventContent = new ExitGames.Client.Photon.Hashtable();
        eventContent.Add("data", diceNum);
        eventContent.Add("playerId", GameInstance.LocalPlayer.ID);

        bool reliable = true;

        RaiseEventOptions ropts = new RaiseEventOptions();

        // Targets every id in the turn list, including the sender's own.
        ropts.TargetActors = GetPlayerIDsArray();

        GameInstance.OpRaiseEvent(opCode, eventContent, reliable, ropts);
    }

    // Every client, the sender too, moves the player whose turn it is by the roll that came.
    void OnEvent(EventData photonEvent)
    {
        if (photonEvent.Code != 177)
            return;
        int data = (int)((ExitGames.Client.Photon.Hashtable)photonEvent.CustomData)["data"];
        DiceSwipeControl.Instance.diceCount = data;
        GameManager.Instance.SetDiceCount(data);
        HandlePrediction(data);
    }
    
    #endregion

    #region Prediction

    public void HandlePrediction(int diceCount)
    {
        StartCoroutine(ManagePrediction(diceCount));
    }

    IEnumerator ManagePrediction(int diceCount)
    {
        // Only the waiting player stores the incoming roll, hides its prediction panel and, when
        // it answered, shows the result while the roll's turn lasts (TurnOver closes it). The
        // roller does nothing here.
        if (!isMyTurn)
        {
            int turn = turnCounter;
            PredictionManager.Instance.lastGeneratedDiceNumber = diceCount;
            UIManager2.instance.predictionPanel.gameObject.SetActive(false);
            yield return new WaitForSeconds(2.0f);
            if (PredictionManager.Instance.isAnswerGiven && turn == turnCounter)
                UIManager2.instance.predictionResultPanel.gameObject.SetActive(true);
        }
        yield return 0;
    }

    void OpenPrediction()
    {
        UIManager2.instance.predictionPanel.gameObject.SetActive(!GameManager.Instance.isFinished);
    }
    #endregion


    void JoinRandomRoom()
    {
        GameInstance.OpJoinRandomRoom(null, 0);
    }

    int[] GetPlayerIDsArray()
    {
        int[] playerIDsArray = new int[playerIDs.Count];

        for (int i = 0; i < playerIDs.Count; i++)
        {
            playerIDsArray[i] = playerIDs[i];
        }

        return playerIDsArray;
    }

    void SetBoardPattern()
    {
        string roomName = GameInstance.CurrentRoom.Name;
        // The last character of the room name must be a digit, otherwise int.Parse throws. For
        // example, room "537" gives pattern 7.
        int patternNum = int.Parse(roomName.Substring(roomName.Length - 1));

        Debug.Log("Room Name  : " + roomName + "\t\tPattern Num  : " + patternNum);

        SandLGenration.Instance.parttenNo = patternNum;
        SandLGenration.Instance.SetRandomPattren();
    }
}
