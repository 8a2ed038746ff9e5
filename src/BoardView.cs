/*
 * Places the current player's character on the board, rebuilds the snake and ladder pieces, and
 * marks the squares the next roll can reach. A GameManager.configureBoard event drives each turn:
 * PlayerControl_Turn moves the character, then rebuilds the pieces, then places markers drawn from
 * a pool of six that Awake builds. Square numbers from the player are 1-based and index wayPoints
 * as number minus one, with 0 meaning the start position. Each frame, while a dice roll is
 * awaited, it also works out a screen point above each player.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoardView : MonoBehaviour
{
	public static BoardView	instace;
	public Transform		startPos;
	public Transform		character;
	public List<Transform>	wayPoints;
	public Transform		snakeAndLadderPlacements;
	public GameObject		snakeObject;
	public GameObject		ladderObject;

	/// <summary>
	/// 1-based square of the current player; 0 is the start position, so square n sits at
	/// wayPoints[n - 1].
	/// </summary>
	public int				CurrentStairsPos { get { return GameManager.Instance.currentPlayer.currentStairPosition; } }

	public GameObject		snakesAndLaddersMarkerPrefab;
	private List<SNLMarkers> generatedMarkers;

	void Awake ()
	{
		instace = this;
		// The marker pool is built here so it exists before any configureBoard turn arrives.
		GenerateInitialMarkers ();
	}

	void Start ()
	{
		character.position = startPos.position;
		LookPosition (0);
	}

	void Update ()
	{
		SetupPlayersTags ();
	}

	void OnEnable ()
	{
		GameManager.configureBoard += PlayerControl_Turn;
	}

	void OnDisable ()
	{
		GameManager.configureBoard -= PlayerControl_Turn;
	}

	/// <summary>
	/// Takes a 0-based wayPoints index, and any negative index puts the character back on the start
	/// position. For example, square 5 arrives as 4, so the character stands on wayPoints[4].
	/// </summary>
	public void SetMyPosition (int wayPos)
	{
		if(character == null && startPos == null)
			return;
		if (wayPos < 0) {
			character.position = startPos.position;
			LookPosition (0);
			return;
		}
		character.position = wayPoints [wayPos].position;
		// Faces the next square; the last square has none, so it faces itself.
		LookPosition (Mathf.Min (wayPos + 1, wayPoints.Count - 1));
	}

	void LookPosition (int wayPosition)
	{
		character.LookAt (wayPoints [wayPosition].position);
		// Only the yaw from LookAt is kept, so the character stays upright when the target square
		// is higher or lower.
		character.localEulerAngles = new Vector3 (0, character.localEulerAngles.y, 0);
	}

	void SetupPlayersTags ()
	{
		// Runs only while no piece is walking, the game is in DiceMode and there is at least one
		// player. Null entries in Players are skipped.
		if(!GameManager.Instance.isWalking && GameManager.Instance.gameState == GameStatus.DiceMode && GameManager.Instance.Players.Count > 0){
			List<Vector3> ScreenPoints = new List<Vector3> ();
			List<int> positions = new List<int> ();
			for(int i = 0; i < GameManager.Instance.Players.Count; i++){
				if(GameManager.Instance.Players[i]){
					PlayerControl pc = GameManager.Instance.Players[i].GetComponent<PlayerControl>();
					positions.Add(pc.currentStairPosition);
					float offSet = 2.5f;
					float forwardOffSet = 0f;
					int previousPos = 0;
					// Each listed position within two squares of the one before it (starting from
					// 0) raises the point by 0.5 and pulls it back by 0.5. Example: players on 3
					// then 4 get offsets of 2.5 then 3.0, since 4 - 3 = 1.
					for(int j = 0; j < positions.Count;j++){
						if(positions[j] - previousPos <= 2){
							offSet = offSet + 0.5f;
							forwardOffSet = forwardOffSet - 0.5f;
						}
						previousPos = positions[j];
					}
					// Projects the point above the player's square, or above the start on square
					// 0, through the dice camera. z is cleared to keep only screen x and y.
					Vector3 point = DiceSwipeControl.Instance.dicePlayCam.WorldToScreenPoint((pc.currentStairPosition > 0 ? wayPoints[pc.currentStairPosition - 1] : startPos).position + Vector3.up * offSet + Vector3.forward * forwardOffSet);
					point.z = 0;
					ScreenPoints.Add(point);
				}
			}
		}
	}

	/// <summary>
	/// configureBoard handler: it moves the character first, then rebuilds pieces for the current
	/// player, then marks the reachable squares.
	/// </summary>
	void PlayerControl_Turn (PlayerControl player)
	{
		SetMyPosition (player.currentStairPosition - 1);
		SetSnakeAndLadders(SandLGenration.Instance.selectedPattern);
		OnPlayerTurnOver();
	}

	public void SetSnakeAndLadders (Pattern selectedPattern)
	{
		// Destroy is deferred to the end of the frame, so childCount and the GetChild indexes stay
		// stable while every old piece is queued. The pieces made below are added after this loop
		// and survive.
		for (int i = 0; i < snakeAndLadderPlacements.childCount; i++) {
			Destroy (snakeAndLadderPlacements.GetChild (i).gameObject);
		}

		// Each entry holds two 1-based squares. The piece sits on square Value[1] and faces
		// Value[0], and it is built only when Value[0] is ahead of the current player and less
		// than 100 squares ahead.
		foreach (KeyValuePair<string, int[]> snake in selectedPattern.snakData) {
			if(snake.Value[0] < GameManager.Instance.currentPlayer.currentStairPosition + 100 && snake.Value[0] > GameManager.Instance.currentPlayer.currentStairPosition){
				GameObject piece = Instantiate (snakeObject, wayPoints [snake.Value [1] - 1].position, Quaternion.identity);
				piece.transform.LookAt (wayPoints [snake.Value [0] - 1].transform.position);
				piece.transform.parent = snakeAndLadderPlacements;
				float dis = Vector3.Distance (wayPoints [snake.Value [1] - 1].position, wayPoints [snake.Value [0] - 1].position);
				// Length along z equals the distance between the two squares. Width is a tenth of
				// that, clamped to 1..2, so a distance of 15 gives 1.5 and 30 gives 2.
				piece.transform.localScale = new Vector3(Mathf.Clamp(dis * 0.1f,1f,2f),1,dis);
				piece.transform.position += Vector3.up * 0.2f;
			}
		}
		foreach (KeyValuePair<string, int[]> ladder in selectedPattern.laderData) {
			if(ladder.Value[0] < GameManager.Instance.currentPlayer.currentStairPosition + 100 && ladder.Value[0] > GameManager.Instance.currentPlayer.currentStairPosition){
				GameObject piece = Instantiate (ladderObject, wayPoints [ladder.Value [1] - 1].position, Quaternion.identity);
				piece.transform.LookAt (wayPoints [ladder.Value [0] - 1].transform.position);
				piece.transform.parent = snakeAndLadderPlacements;
				float dis = Vector3.Distance (wayPoints [ladder.Value [1] - 1].position, wayPoints [ladder.Value [0] - 1].position);
				piece.transform.localScale = new Vector3(1,1,dis);
				// Tiles the ladder texture 0.2 times per unit of length, so rung spacing holds; a
				// distance of 10 repeats it twice.
				piece.transform.GetChild(0).renderer.material.SetTextureScale("_MainTex",new Vector2(1, 0.2f * dis));
				piece.transform.position += Vector3.up * 0.2f;
			}
		}
	}

	/// <summary>
	/// Builds a pool of six disabled markers under the board, one for each square a single roll can
	/// reach.
	/// </summary>
	void GenerateInitialMarkers()
	{
		generatedMarkers = new List<SNLMarkers>();
		GameObject marker;
		for(int i=0;i<6;i++)
		{
			marker = Instantiate(snakesAndLaddersMarkerPrefab);
			marker.GetComponent<Transform>().SetParent(this.transform);
			marker.GetComponent<Transform>().localPosition = Vector3.zero;
			generatedMarkers.Add(marker.GetComponent<SNLMarkers>());
			//Disable them initially
			generatedMarkers[generatedMarkers.Count-1].Disable();
		}
	}

	/// <summary>
	/// Hides every marker but leaves each under the square it last marked; OnPlayerTurnOver
	/// re-parents the ones it reuses.
	/// </summary>
	void ClearGeneratedMarkers()
	{
		for(int i=0;i<generatedMarkers.Count;i++)
		{
			generatedMarkers[i].Disable();
		}
	}

	void OnPlayerTurnOver()
	{
		ClearGeneratedMarkers();
		int genMarkersPntr = 0; 
		// Checks the next six squares, capped at 100, so from square 97 only squares 98 to 100 are
		// checked. At most one marker is used per square, so the pointer never passes the pool of
		// six.
		int maxSteps = Mathf.Clamp(CurrentStairsPos + 6, 0, 100);
		for(int i=CurrentStairsPos+1;i<=maxSteps;i++)
		{
			// The ladder check runs first and continues, so a square reporting both gets only the
			// green marker.
			if(SandLGenration.Instance.CheckForLadderPostion(i)>0)
			{
				// Each marker goes under the waypoint's parent, at its origin with no local
				// rotation.
				generatedMarkers[genMarkersPntr].transform.SetParent(wayPoints[i-1].transform.parent);
				generatedMarkers[genMarkersPntr].transform.localPosition = Vector3.zero;
				generatedMarkers[genMarkersPntr].transform.localEulerAngles = Vector3.zero;
				generatedMarkers[genMarkersPntr].SetColor(Color.green);
				generatedMarkers[genMarkersPntr].Enable();	
				genMarkersPntr++;
				continue; 
			}
			if(SandLGenration.Instance.CheckForSnakePostion(i)>0)
			{
				generatedMarkers[genMarkersPntr].transform.SetParent(wayPoints[i-1].transform.parent);
				generatedMarkers[genMarkersPntr].transform.localPosition = Vector3.zero;
				generatedMarkers[genMarkersPntr].transform.localEulerAngles = Vector3.zero;
				generatedMarkers[genMarkersPntr].SetColor(Color.red);
				generatedMarkers[genMarkersPntr].Enable();	
				genMarkersPntr++;
			}
		}		
	}
}
