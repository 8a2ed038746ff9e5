/*
 * Runs the turn loop of a board game for human, AI and networked players, reachable through the
 * static Instance. Creation methods spawn character prefabs into Players and raise configureBoard
 * and initializeWaypointToAllCharacter so listeners can set up the board and stair waypoints. A
 * die result enters through SetDiceCount, which after one second switches to the walk state and
 * raises movePlayerTowards. On PlayerControl.myTurnOver, TurnOver checks for stair 100, either
 * ends the game through gameFinish or returns the camera to dice mode, and then advances
 * turnCounter and currentPlayer. Time.timeScale cycles through gameSpeeds, and elapsed play time
 * is logged on a win.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GameManager : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Awake, so it points at the most recently awakened GameManager; methods here also
	/// read their own state through it.
	/// </summary>
	public static GameManager Instance;
	
	public GameObject Boy;
	public List<GameObject> Players;
	public bool isWalking;

	public delegate void ConfigureDiceBoard(PlayerControl player);
	public static event ConfigureDiceBoard configureBoard;
	public delegate void InitializeWayPoint(Transform stair);
	public static event InitializeWayPoint initializeWaypointToAllCharacter;
	public delegate void OnGameFinish(PlayerControl player);
	/// <summary>
	/// These events are static, so a listener stays attached until it unsubscribes; FireCrackers
	/// adds its handler in OnEnable and removes it in OnDisable.
	/// </summary>
	public static event OnGameFinish gameFinish;
	public static void RaiseOnGameFinish(PlayerControl player)
	{
		// The null check skips the call when no listener is subscribed, which would otherwise
		// throw a NullReferenceException.
		if (gameFinish != null)
			gameFinish(player);
	}

    public delegate void MovePlayerTowards(int movementThresh, int playerId);
    public static event MovePlayerTowards movePlayerTowards;
	public GameObject stairs;
	public GameObject temporaryParent;
	public SandLGenration sAndLObject;
	public Transform winingPosEntry, winingPos;
    /// <summary>
    /// Set to DiceMode in DicePlayCameraPosition and to Running in SwitchToWalkCycle.
    /// </summary>
    public GameStatus gameState = GameStatus.UIMode;
	/// <summary>
	/// Once true, turnGenrator and AfterTargetCamMovment stop changing the turn, so turnCounter and
	/// currentPlayer stay on the winner.
	/// </summary>
	public bool isFinished = false;
    
	/// <summary>
	/// Holds the last value given to SetDiceCount; MovePlayer passes it to movePlayerTowards.
	/// </summary>
	internal int  currentDiceCount;
	internal bool isFadeViewActivated = false;

	internal PlayerControl currentPlayer;
	
	/// <summary>
	/// Index into Players of the player whose turn it is; turnGenrator wraps it to 0 after the last
	/// player.
	/// </summary>
	public int turnCounter;
	public bool shake;
	public Transform dust;
	public Transform characterPlacement,
	leftFootIkTarget,
	rightFootIKTarget;
	public bool gameStart = false;
    
    public GameObject DicePlayEnviorment;
    public GamePlayEnvironments currentSelectedEnvironmnt;

	public Camera diceViewCamera;
    
    public float[] gameSpeeds;
	internal int currentGameSpeedIndex;

	/// <summary>
	/// Holds the start time in whole seconds from SetUpForGamePlay until SendTimingHit replaces it
	/// with the elapsed time.
	/// </summary>
	internal long gameTime;

	void Awake () { Instance = this; 

	}
	// Use this for initialization
	void Start () {

		SoundManager.soundInstance.PlayGamePlayMusic ();
        gameStart = true;
		shake = Singleton<DataManagaer>.Instance.shake;
		// Keeps the screen awake and the player loop running while the app is unfocused.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.runInBackground = true;
	}
	
	void OnEnable()
	{
		// TurnOver runs on every PlayerControl.myTurnOver; removing it in OnDisable keeps a
		// disabled manager from being called.
		PlayerControl.myTurnOver += TurnOver;
	}
	
	void OnDisable()
	{
		PlayerControl.myTurnOver -= TurnOver;
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void StartTheGame()
    {
        gameStart = true;
    }


    public void InstantiateDice()
    {
        // Stores into DiceSwipeControl the prefab at the index of the die chosen in DataManagaer.
        DiceSwipeControl.Instance.orignalDice = UIManager.Instance.diceSelectionPanel.dicePrefabs[Singleton<DataManagaer>.Instance.currentDice];
    }

	
	/// <summary>
	/// Order matters: the win check reads currentPlayer before it changes, turnGenrator then
	/// advances turnCounter, and AfterTargetCamMovment loads the new currentPlayer before
	/// configureBoard is raised for it. The dice camera set up by SwtichCameraToDiceMode runs half
	/// a second later, after all of these steps.
	/// </summary>
	public void TurnOver()
	{
		UIManager2.instance.predictionResultPanel.gameObject.SetActive (false);
		UIManager2.instance.gamePlayPanel.SetPlayerStatus(currentPlayer.playerId);

		this.isWalking = false;
	    
	    // A player on stair 100 has won: the game is flagged finished, the game over panel opens,
	    // gameFinish fires with the winner and the camera enters its winning mode.
	    if(Instance.currentPlayer.currentStairPosition == 100)
	    {
	        print("Winning Mode");
            isFinished = true;
	                
	        MainUIManager.instance.OpenGameOverPanel();
	        RaiseOnGameFinish(currentPlayer);

	        CameraScenematic.instance.cameraMode = CameraScenematic.CameraMode.WiningMode;

			SendTimingHit();
	    }
	    else
	    {
	        SwtichCameraToDiceMode();
	    }

		// In a Photon game, the next turn is also requested over Photon.
		if (UIManager.Instance.isMultiplayerSelected && PhotonManager.Instance != null)
			PhotonManager.Instance.GetNextTurn();


		// go to next player turn
        this.turnGenrator();
        
		// start dice for next player
		StartGameRequest();
		// Reads Players at the new turnCounter, so it must follow turnGenrator; after a win
		// neither call changes anything.
		AfterTargetCamMovment();

        // congiure the board for current player
		if(configureBoard != null)
			configureBoard.Invoke(currentPlayer);
	}
	
	public void AfterTargetCamMovment()
	{
		if(!Instance.isFinished)
		{
			currentPlayer = Players[this.turnCounter].GetComponent<PlayerControl>();
		}
	}

    public void StartGameRequest()
    {


    }
    
	public void DicePlayCameraPosition()
	{
		CameraScenematic.instance.thisTransform.localPosition  = Vector3.zero;
		CameraScenematic.instance.thisTransform.localRotation = Quaternion.identity;
		Camera.main.fieldOfView = 43.0f;

		CameraScenematic.instance.cameraMode = CameraScenematic.CameraMode.None;
		
		this.gameState = GameStatus.DiceMode;

		CameraScenematic.instance.prevCamPosition = CameraScenematic.instance.thisTransform.position;
		
		// In single-player the throw flag ends up equal to gameStart; in multiplayer it is left as
		// it was.
		if (!UIManager.Instance.isMultiplayerSelected) {
			DiceSwipeControl.Instance.isDiceThrowable = false;
		}
        
		if (gameStart && !UIManager.Instance.isMultiplayerSelected) {
			DiceSwipeControl.Instance.isDiceThrowable = true;
		}
	}
	
	public void SwitchToWalkCycle()
	{
		this.gameState = GameStatus.Running;
		Camera.main.fieldOfView = 60.0f;
		CameraScenematic.instance.isTowerScenematics = false;
		CameraScenematic.instance.prevCamPosition = CameraScenematic.instance.thisTransform.position;
	}

	public void FadeViewActivated()
	{
		isFadeViewActivated = true;
	}

	public void FadeViewDeactivated()
	{
		isFadeViewActivated = false;
	}

	/// <summary>
	/// Rebuilds Players from scratch. The Boy field is overwritten with each chosen character
	/// prefab, and each copy is spawned 3 units further along negative x from that prefab's
	/// position, so i = 2 lands 6 units left of it.
	/// </summary>
	public void CreatePlayers(int number)
	{
		Players.Clear ();
		UIManager.Instance.isOnePlayerAI =false;
		for (int i = 0; i < number; i++)
		{
			Boy = PlayerManager.instance.inGameCharacters[PlayerManager.instance.playerCharacters[i]];
			
			GameObject go = Instantiate(Boy, this.Boy.transform.position + new Vector3(-i * 3.0f, 0.0f, 0.0f), this.Boy.transform.rotation);
			Debug.Log ("player created..." + number);
			
			go.SetActive (true);		
			
			// Names come from the game play panel's entries at the same index, so that panel needs
			// at least number entries.
			go.GetComponent<PlayerControl> ().SetPlayerInfo (i, UIManager2.instance.gamePlayPanel.totalPlayers [i].playerName.text.ToString ());
			go.GetComponent<PlayerControl> ().SetupCloth ();
			go.name = UIManager2.instance.gamePlayPanel.totalPlayers [i].playerName.text.ToString ();

			go.tag = "Player";
			
			Players.Add(go);
			go.transform.parent = characterPlacement;
		}
		// Raises the board and waypoint events once all players exist, then records the start
		// time, shows turn 0 information and generates the dice.
		SetDefaultDataForPlayer ();
		SetUpForGamePlay ();
		
	}

	/// <summary>
	/// Adds one player per entry of PlayerCharcter, reading character, cloth and name from the
	/// three lists at the same position, so PlayerCloth and PlayerName must be at least as long as
	/// PlayerCharcter.
	/// </summary>
	public void CreateNetworkPlayers(List<int> PlayerCharcter,List<int> PlayerCloth,List<string> PlayerName)
	{
		int playerCount = PlayerCharcter.Count;

		Debug.Log ("Network Players "+playerCount);

		UIManager.Instance.inGameView.createTagLabel (playerCount);
		for (int i = 0; i < playerCount; i++)
		{
			GameObject tmpBoy = UIManager.Instance.characterSelectionPanel.uiCharacters[PlayerCharcter[i]].GetComponent<CharacterConfig>().thisCharacter;
			GameObject go = Instantiate(tmpBoy, tmpBoy.transform.position + new Vector3(-i * 3.0f, 0.0f, 0.0f), tmpBoy.transform.rotation);
			Debug.Log ("player created..." + playerCount);
			
			go.SetActive (true);		
			
			go.GetComponent<PlayerControl> ().SetPlayerInfo (i, PlayerName[i]);
			go.GetComponent<PlayerControl> ().SetNetworkCloth (PlayerCloth [i]);	
			
			go.name = PlayerName[i];
			go.tag = "Player";
			
			Players.Add(go);

			// Every player's label starts at position 0.
			UIManager.Instance.inGameView.setTextToLabel(i, go.name, 0);
		}
		
		// Raises the same events as SetDefaultDataForPlayer and generates the dice, but leaves
		// gameTime unchanged.
		SetDataForPlayers();

	}

	/// <summary>
	/// Always builds two players: index 0 from the first chosen character and index 1 a bot named
	/// BOT.
	/// </summary>
	public void CreateAI() {
		Players.Clear ();
		UIManager.Instance.isOnePlayerAI = true;
		for (int i = 0; i < 2; i++) {
            
            if (i == 0)
            {
                Boy = PlayerManager.instance.inGameCharacters[PlayerManager.instance.playerCharacters[i]];
				
				GameObject go = Instantiate (Boy, this.Boy.transform.position + new Vector3 (-i * 3.0f, 0.0f, 0.0f), this.Boy.transform.rotation);
				
				go.SetActive (true);		
				go.name = UIManager2.instance.gamePlayPanel.totalPlayers [i].playerName.text.ToString ();
				go.GetComponent<PlayerControl> ().SetPlayerInfo (i, go.name);
				go.GetComponent<PlayerControl> ().SetupCloth ();
				
				go.tag = "Player";
				
				Players.Add (go);
				Debug.Log (Players.Count);
				
				go.transform.parent = characterPlacement;
				SetDefaultDataForPlayer ();
            }
            else
            {
                // The int overload of Random.Range excludes its upper bound, so the bot uses one
                // of inGameCharacters 0 to 7 and that list needs at least eight entries.
                Boy = PlayerManager.instance.inGameCharacters[UnityEngine.Random.Range(0, 8)];

                GameObject go = Instantiate(Boy, this.Boy.transform.position + new Vector3(-i * 3.0f, 0.0f, 0.0f), this.Boy.transform.rotation);

                go.SetActive(true);
                go.name = "BOT";
                go.GetComponent<PlayerControl>().SetPlayerInfo(i, "BOT");


                go.tag = "Player";

                Players.Add(go);
                Debug.Log(Players.Count);

                go.transform.parent = characterPlacement;
                // Runs after each player is added, so the board and waypoint events fire twice in
                // this method.
                SetDefaultDataForPlayer();
            }
		}
		SetUpForGamePlay ();
	}

	public void SetDiceCount(int diceCount)
	{
		currentDiceCount = diceCount;
		// Counts every roll and every six for the achievements.
		AchievementsManager.instance.rollADice++;
		if (diceCount == 6)
			AchievementsManager.instance.diceValueSix++;
		UIManager2.instance.scoreEffectPanel.ActivateThePanel (diceCount);
	    // The move starts only after the one-second wait in WaitForSomeTimeToMove, while the score
	    // effect is shown.
	    StartCoroutine(WaitForSomeTimeToMove());
	}
    
	IEnumerator WaitForSomeTimeToMove()
	{
		yield return new WaitForSeconds (1.0f);

		UIManager2.instance.scoreEffectPanel.gameObject.SetActive (false);

		UIManager2.instance.gamePlayPanel.SetInformationText (-1);
		UIManager2.instance.gamePlayPanel.DisableInfo ();

		Instance.SwitchToWalkCycle();
		MovePlayer();
	}

	public void MovePlayer ()
	{	
		if(movePlayerTowards != null)
			movePlayerTowards(currentDiceCount, turnCounter);
        
        CameraScenematic.instance.prevCamPosition = CameraScenematic.instance.thisTransform.position;
	}

	public void SwtichCameraToDiceMode()
	{
        CameraScenematic.instance.cameraMode = CameraScenematic.CameraMode.None;
		StartCoroutine(WaitForSomeTime());
	}
	
	IEnumerator WaitForSomeTime()
	{
		yield return new WaitForSeconds(.5f);
		Instance.DicePlayCameraPosition();
	}

	/// <summary>
	/// With three players turnCounter goes 0, 1, 2 and then wraps from 3 back to 0; after a win it
	/// stays on the winner.
	/// </summary>
	public void turnGenrator() {			
		if(!isFinished) {	
			turnCounter++;
			if (turnCounter >= Players.Count) {
				turnCounter = 0;
			}
			UIManager2.instance.gamePlayPanel.SetInformationText (turnCounter);
		}
	}

	public void setTagLabel(int currentPos)
	{
		 // Updates the current player's label with that player's name and currentPos.
		 UIManager.Instance.inGameView.setTextToLabel(turnCounter, Players[turnCounter].name, currentPos);
	}

	/// <summary>
	/// Steps to the next entry of gameSpeeds and applies it to Time.timeScale; with three speeds
	/// the index goes 1, 2 and then wraps to 0, and the new index is returned.
	/// </summary>
	public int SetGameSpeed()
	{
		currentGameSpeedIndex += 1;
		if(currentGameSpeedIndex >= gameSpeeds.Length)
			currentGameSpeedIndex = 0;

		Time.timeScale = Instance.gameSpeeds[Instance.currentGameSpeedIndex];
		return currentGameSpeedIndex;

	}

	public void ResetGameSpeed()
	{
		currentGameSpeedIndex = 0;
		// Puts Time.timeScale back to gameSpeeds[0], so gameSpeeds needs at least one entry.
		Time.timeScale = Instance.gameSpeeds[Instance.currentGameSpeedIndex];
	}

	void SetDefaultDataForPlayer ()
	{
		if(configureBoard != null)
			configureBoard.Invoke(currentPlayer);

		if(initializeWaypointToAllCharacter != null)
			initializeWaypointToAllCharacter.Invoke(stairs.transform);
	}

	void SetUpForGamePlay ()
	{
		// The cast stores whole seconds; SendTimingHit subtracts this value at the end of the
		// game.
		gameTime = (long)Time.time;
		UIManager2.instance.gamePlayPanel.SetInformationText (0);
		if (!UIManager.Instance.isMultiplayerSelected) {
						DiceSwipeControl.Instance.isDiceThrowable = true;
				}
		DiceSwipeControl.Instance.GenerateDice ();
	}
	void SetDataForPlayers()
	{
		if(configureBoard != null)
			configureBoard.Invoke(currentPlayer);

		if(initializeWaypointToAllCharacter != null)
			initializeWaypointToAllCharacter.Invoke(stairs.transform);

		if (!UIManager.Instance.isMultiplayerSelected) {
			DiceSwipeControl.Instance.isDiceThrowable = true;
		}
		DiceSwipeControl.Instance.GenerateDice ();
	}

	private void CollectGC()
	{
		System.GC.Collect ();
	}

	private void ActiveNetworkPanel()
	{
		UIManager.Instance.inGameTimer.gameObject.SetActive (true);
	}

	
	private void SendTimingHit()
	{
		// Elapsed play time in whole seconds: a start at 12 and a win at 250 log 238, after which
		// gameTime is reset to 0.
		gameTime = (long)Time.time - this.gameTime;
		Singleton<AnalyticsManager>.Instance.LogTiming ("Levels", this.gameTime, "DarkGameplay", "DarkGameplay");
		gameTime = 0;
	}
}
