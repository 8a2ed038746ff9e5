/*
 * Wraps the WarpClient multiplayer client in a Unity component. Start initializes the client with
 * the API and secret keys, registers one listener object for connection, lobby, room, zone,
 * notification, turn-based and chat callbacks, and publishes the component as the static Instance.
 * Other code calls the public methods to connect, find or create a turn room, change room status,
 * send chat or moves, and start or stop the game; replies come back through that listener. Update
 * pumps the client each frame, and quitting disconnects, only while UIManager has multiplayer
 * selected.
 */
using UnityEngine;
using System.Collections;
using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.gaming.multiplayer.client.listener;
using com.shephertz.app42.gaming.multiplayer.client.events;
using System.Collections.Generic;
using System;
using AssemblyCSharp;

public class Network : MonoBehaviour
{

	/// <summary>
	/// Assigned at the end of Start, so any use before Start has run sees null.
	/// </summary>
	public static Network Instance;
	private Listners1 listen= new Listners1();
	public bool isStartRequest=false;
	public string username;

	public string parten;

	public static string myFacebookName;
	public static string roomId;
	public static string privateRoomID;
	public List<string> onlineUsers=new List<string>();

	public bool isMoveProper;
	public string nextTurnUserName;
	public UITexture sprite;

	private GameObject obj;

	public bool isPrivateRoomJoinRequst;


	// Use this for initialization
	
	
	public static string apiKey="YOUR_API_KEY";
    public static string secretKey="YOUR_SECRET_KEY";
	void Start () {
		
		
		WarpClient.initialize (apiKey, secretKey);
		WarpClient.GetInstance().AddConnectionRequestListener (listen);
		WarpClient.GetInstance().AddLobbyRequestListener (listen);
		WarpClient.GetInstance().AddRoomRequestListener (listen);
		WarpClient.GetInstance().AddZoneRequestListener (listen);
		WarpClient.GetInstance().AddNotificationListener (listen);
		WarpClient.GetInstance().AddTurnBasedRoomRequestListener(listen);
		WarpClient.GetInstance().AddChatRequestListener (listen);
		
		Instance = this;
		
	}
	public void connectToServer(){
		
		// The int overload of Random.Range excludes its upper bound, so the suffix is 1 to 999;
		// for example, "amy" might become "amy417".
		username=UIManager.Instance.userNamePanel.networkUserName+UnityEngine.Random.Range(1,1000);
		
		WarpClient.GetInstance ().Connect (username);

	}
	
	void OnGUI(){
		GUI.contentColor = Color.red;
		// Shows the listener's debug text in red at the top-left corner on every GUI pass.
		GUI.Label (new Rect (10, 10, 500, 200),listen.getDebug());
		
	}
	public void OnApplicationQuit(){
		
		if( UIManager.Instance.isMultiplayerSelected  ){
			
			WarpClient.GetInstance().Disconnect();
		}
	}
	
	// Update is called once per frame
	void Update () {
     if( UIManager.Instance.isMultiplayerSelected  ){
	    WarpClient.GetInstance().Update();
          }
	}
	public void SubscribeLobby(){
		
		WarpClient.GetInstance().SubscribeLobby ();
	}
	public void findRoom(){
		
		// Matches only rooms whose Status is "Open" and whose noOfUser equals the player count as
		// a string; a count of 4 is sent as "4".
		Dictionary <string, object> proerties = new Dictionary <string, object>();
		proerties.Add ("Status", "Open");
		proerties.Add ("noOfUser", ""+UIManager.Instance.playerCount);
		WarpClient.GetInstance ().GetRoomWithProperties (proerties);	
	}
	
	public void createTurnRoom(){
		
		
		// Uses the same two properties as findRoom, so later searches for this player count can
		// find the room.
		Dictionary <string, object> proerties = new Dictionary <string, object>();
		proerties.Add ("Status", "Open");
		proerties.Add ("noOfUser", ""+UIManager.Instance.playerCount);
		
		// The room name is a random number from 0 to 9999999, the owner is the connected username,
		// and the maximum number of users is playerCount.
		WarpClient.GetInstance().CreateTurnRoom((""+UnityEngine.Random.Range(0,10000000)), username, UIManager.Instance.playerCount,proerties,250);
	}
	
	public void closeRoom(){
		Dictionary <string, object> proerties = new Dictionary <string, object>();
		// Once Status is "Close", findRoom's "Open" query no longer matches the room; openRoom
		// sets it back. Both use the static roomId, which must already be set.
		proerties.Add ("Status", "Close");
		WarpClient.GetInstance().UpdateRoomProperties (roomId,proerties,new List<string>());
	}
	
	public void openRoom(){
		Dictionary <string, object> proerties = new Dictionary <string, object>();
		proerties.Add ("Status", "Open");
		WarpClient.GetInstance().UpdateRoomProperties (roomId,proerties,null);	
	}
	
	
	public void sendData(string msg){
		
		WarpClient.GetInstance().SendChat(msg);
	}
	
	public void sendMove(string moveData){
		
		
		
		WarpClient.GetInstance().sendMove(moveData);
	}
	public void startGame(){
		
		WarpClient.GetInstance().startGame(); 
		
	}
	public void stopGame(){
		
		WarpClient.GetInstance().stopGame(); 
		
	}
	
	public void getOnlineUsers(){
		
		WarpClient.GetInstance().GetOnlineUsers (); 
	}
	
	public void setFriends(){	
		StartCoroutine(LoadImage());
	}
	/// <summary>
	/// The username parameter hides the field, so the message goes to the named user.
	/// </summary>
	public void sendPrivateChat(string username,string msg){
		WarpClient.GetInstance().sendPrivateChat(username,msg);
		Debug.Log(msg);
		
	}
	
	public void connectToPrivateRoom(){
		
		
		// The flag is set before the leave request is sent; this method joins no room itself.
		isPrivateRoomJoinRequst=true;
		WarpClient.GetInstance().LeaveRoom(roomId);
		
		
	}
	
	public IEnumerator  LoadImage ()
	{
		yield return 0;
			
			
	}
	
}
