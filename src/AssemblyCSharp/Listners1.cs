/*
 * Handles the callbacks of the WarpClient multiplayer library and uses them to run matchmaking and
 * turns for a networked board game. After a connect succeeds, the code finds or creates a room,
 * then subscribes to it and joins it. Each join asks for live room info, and once the joined count
 * equals the expected player count, every client fetches each player's custom data and sends the
 * pattern number. The client listed first also starts the game. Moves come back through
 * onMoveCompleted, which checks the dice count against the isMoveProper flag that onSendMoveDone
 * sets, passes it to the game and re-enables dice throwing for the user whose turn is next. Player
 * lists fill in as user-info replies arrive, and the first chat message received sets the board
 * pattern.
 */
using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.gaming.multiplayer.client.events;
using com.shephertz.app42.gaming.multiplayer.client.listener;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
    /// <summary>
    /// Implements seven listener interfaces, so one object can receive connection, lobby, room,
    /// zone, notification, turn-based and chat callbacks.
    /// </summary>
    public class Listners1 : ConnectionRequestListener, LobbyRequestListener, RoomRequestListener, ZoneRequestListener, NotifyListener, TurnBasedRoomListener, ChatRequestListener
    {
		/// <summary>
		/// Players, PlayerCharcter and PlayerCloth are parallel lists filled together in
		/// onGetLiveUserInfoDone, so index i refers to the same user in all three, in reply arrival
		/// order.
		/// </summary>
		public List<string> Players = new List<string>();
        public List<int> PlayerCharcter =new List<int>();
        public List<int> PlayerCloth = new List<int>();
        /// <summary>
        /// Set from the joined-user count in OnAllJoinUsers and decremented in onUserLeftRoom;
        /// onGetLiveUserInfoDone compares PlayerCloth.Count against it to know when every player's
        /// data has arrived.
        /// </summary>
        public int totalJoinedPlayerCount;
        /// <summary>
        /// Dice count from the last completed move, forced to 0 when the move data is rejected.
        /// </summary>
        private int diceCount;
        private int turnCounter;
        /// <summary>
        /// Counts every chat message received; only the message seen while this is 0 is read as the
        /// pattern number.
        /// </summary>
        private int receivedChatCount = 0;
        private int tempPlayerCount = 0;
        /// <summary>
        /// Gates onLog; while false, library log messages are dropped.
        /// </summary>
        private bool isDebuging  = false;
        public string debug = string.Empty;
        /// <summary>
        /// Result of this client's last move send; starts true and is rewritten by each
        /// onSendMoveDone before onMoveCompleted reads it.
        /// </summary>
        public bool isMoveProper = true;

        /// <summary>
        /// The body is empty, so every Log call in this class has no effect; only the UnityEngine
        /// Debug.Log calls produce output.
        /// </summary>
        public void Log(string msg)
        {
        }

        public string getDebug()
        {
            return this.debug;
        }

        public void onLog(string message)
        {

            if (isDebuging)
            {
                this.Log(message);
            }


        }

        /// <summary>
        /// A result of 0 is success. The Facebook path creates a turn room directly, and the other
        /// path searches for a matching room first; either way the custom user data is set after
        /// that request.
        /// </summary>
        public void onConnectDone(ConnectEvent eventObj)
        {
            if (eventObj.getResult() == 0)
            {
                this.Log(Network.Instance.username + "Connected ....");
                UIManager.Instance.popUps.SetTextToWaitPanel("Connecting To Room...");
                if (!UIManager.Instance.isFacebookSelected)
                    Network.Instance.findRoom();
                else
                    Network.Instance.createTurnRoom();



                // The non-Facebook custom data is "name character cloth" separated by spaces,
                // which onGetLiveUserInfoDone splits on ' ' and reads at indexes 0, 1 and 2, so
                // both sides must keep the same order and separator.
                if(UIManager.Instance.isFacebookSelected)
                    WarpClient.GetInstance().SetCustomUserData(Network.Instance.username,Network.myFacebookName);
                else
                    WarpClient.GetInstance().SetCustomUserData(Network.Instance.username, UIManager.Instance.userNamePanel.networkUserName + " " + Singleton<DataManagaer>.Instance.currentCharacter + " " + Singleton<DataManagaer>.Instance.currentCloth);
            }
            else
            {

                // On failure the error text is written and then the wait popup is closed at once.
                UIManager.Instance.popUps.SetTextToWaitPanel("Connection Erorr !!!!");
                UIManager.Instance.popUps.DeactivatePopUpWait();
            }
            Log("onConnectDone : " + eventObj.getResult());
        }
        public void onDisconnectDone(ConnectEvent eventObj)
        {
            this.Log("onDisconnectDone : " + eventObj.getResult());
        }

        public void onInitUDPDone(byte resultCode)
        {
        }

        public void onSubscribeLobbyDone(LobbyEvent eventObj)
        {
            this.Log("onSubscribeLobbyDone : " + eventObj.getResult());
        }

        public void onUnSubscribeLobbyDone(LobbyEvent eventObj)
        {
            this.Log("onUnSubscribeLobbyDone : " + eventObj.getResult());
        }

        public void onGetLiveLobbyInfoDone(LiveRoomInfoEvent eventObj)
        {
            this.Log("onGetLiveLobbyInfoDone : " + eventObj.getResult());
        }

        public void onJoinLobbyDone(LobbyEvent eventObj)
        {
            this.Log("onJoinLobbyDone : " + eventObj.getResult());
        }

        public void onLeaveLobbyDone(LobbyEvent eventObj)
        {
            this.Log("onLeaveLobbyDone : " + eventObj.getResult());

        }

        /// <summary>
        /// Joining follows subscribing. A pending private invitation joins the stored private room
        /// id instead of the room that was just subscribed.
        /// </summary>
        public void onSubscribeRoomDone(RoomEvent eventObj)
        {
            Log("onSubscribeRoomDone : " + eventObj.getResult());
            if (Network.Instance.isPrivateRoomJoinRequst)
                WarpClient.GetInstance().JoinRoom(Network.privateRoomID);
            else
                WarpClient.GetInstance().JoinRoom(eventObj.getData().getId());

        }

        public void onUnSubscribeRoomDone(RoomEvent eventObj)
        {
            this.Log("onUnSubscribeRoomDone");
        }

        public void GetAllRooms()
		{
			
				this.Log("Got The Room");
			
		}


		/// <summary>
		/// An empty match list leads to creating a turn room. Otherwise only the first match is
		/// used: it is subscribed, which continues in onSubscribeRoomDone, and its id is kept as
		/// Network.roomId.
		/// </summary>
		public void onGetMatchedRoomsDone(MatchedRoomsEvent eventObj)
        {
            if (eventObj.getRoomsData().Length == 0)
            {
                this.Log("No Such Room Found");
                Network.Instance.createTurnRoom();
            }
            else
            {
                this.Log("Matched Room Found");
                WarpClient.GetInstance().SubscribeRoom(eventObj.getRoomsData()[0].getId());
                Network.roomId = eventObj.getRoomsData()[0].getId();
            }
        }

        public void onJoinRoomDone(RoomEvent eventObj)
        {
            Log("Player Joined Room" + eventObj.getResult());


        }

        public void onLockPropertiesDone(byte result)
        {
            this.Log("onLockPropertiesDone : " + result);
        }

        public void onUnlockPropertiesDone(byte result)
        {
            this.Log("onUnlockPropertiesDone : " + result);
        }

        /// <summary>
        /// With a private invitation pending, leaving the current room subscribes to the private
        /// room, and onSubscribeRoomDone then joins it.
        /// </summary>
        public void onLeaveRoomDone(RoomEvent eventObj)
        {
            this.Log("onLeaveRoomDone : " + eventObj.getResult());
            if (Network.Instance.isPrivateRoomJoinRequst)
                WarpClient.GetInstance().SubscribeRoom(Network.privateRoomID);
        }

        /// <summary>
        /// Runs after every join and after private-room departures. A room with a single user stops
        /// the game and clears isStartRequest, and the full-room step runs only when the joined
        /// count exactly equals UIManager.Instance.playerCount. For example, with a playerCount of
        /// 2, the second join reports 2 users and triggers OnAllJoinUsers.
        /// </summary>
        public void onGetLiveRoomInfoDone(LiveRoomInfoEvent eventObj)
        {
			this.Log("onGetLiveRoomInfoDone : " + eventObj.getResult());

			if(eventObj.getJoinedUsers().Length ==1)
			{
				Network.Instance.isStartRequest = false;
				WarpClient.GetInstance().stopGame();
			}
            UIManager.Instance.popUps.SetTextToWaitPanel("Waiting For Ohter User To Join");

            UIManager.Instance.alphaView.DoFadeInOutInTime(new GameObject[] { UIManager.Instance.mainView.gameObject }, new GameObject[] { UIManager.Instance.mainView.gameObject }, null, null, null, 0.5f, 0);
            if (UIManager.Instance.isFacebookSelected)
            {
                UIManager.Instance.popUps.DeactivatePopUpWait();
             
            }
			
			

            if (eventObj.getJoinedUsers().Length == UIManager.Instance.playerCount)
            {

                OnAllJoinUsers(eventObj);
            }
        }


        /// <summary>
        /// Requests live info for each of the first playerCount joined users; each reply lands in
        /// onGetLiveUserInfoDone, which builds the player lists.
        /// </summary>
        void OnAllJoinUsers(LiveRoomInfoEvent eventObj)
        {
            for (int i = 0; i < UIManager.Instance.playerCount; i++)
            {
                WarpClient.GetInstance().GetLiveUserInfo(eventObj.getJoinedUsers()[i].ToString());
            }

            Debug.Log("total players : " + UIManager.Instance.playerCount);

            Network.Instance.sendData(SandLGenration.Instance.parttenNo.ToString());
            UIManager.Instance.popUps.DeactivatePopUpWait();

            // Every client runs this method, but only the one whose username is first in the
            // joined list starts the game, closes the room and may throw the dice first.
            if (eventObj.getJoinedUsers()[0] == Network.Instance.username)
            {
                DiceSwipeControl.Instance.isDiceThrowable = true;
                UIManager.Instance.popUps.DeactivatePopUpWait();
                Network.Instance.startGame();
                Network.Instance.isStartRequest = true;
                Network.Instance.closeRoom();

             
            }

            // This count is the target that onGetLiveUserInfoDone waits for before creating the
            // network players.
            totalJoinedPlayerCount = eventObj.getJoinedUsers().Length;
        }
        public void onSetCustomRoomDataDone(LiveRoomInfoEvent eventObj)
        {
            this.Log("onSetCustomRoomDataDone : " + eventObj.getResult());
        }

        public void onUpdatePropertyDone(LiveRoomInfoEvent eventObj)
        {
            // A result of 0 means the property update succeeded; any other value is only logged.
            if (eventObj.getResult() == 0)
            {
                this.Log("UpdateProperty event received with success status");
            }
            else
            {
                this.Log("Update Propert event received with fail status. Status is :" +
              eventObj.getResult().ToString());
            }
        }

        public void onSendChatDone(byte result)
        {
            Log("onSendChatDone result : " + result);
        }

        public void onSendPrivateChatDone(byte result)
        {
            this.Log("onSendPrivateChatDone : " + result);
        }

        public void onSendUpdateDone(byte result)
        {
        }


        public void onRoomCreated(RoomData eventObj)
        {
            this.Log("onRoomCreated" + eventObj.getName());
        }

        public void onRoomDestroyed(RoomData eventObj)
        {
            this.Log("onRoomDestroyed");
        }

        /// <summary>
        /// Each departure lowers the joined count, and reaching exactly 1 stops the game. For
        /// example, with 3 players, the first leave gives 2 and the game continues; the second
        /// gives 1 and stops it.
        /// </summary>
        public void onUserLeftRoom(RoomData eventObj, string username)
        {
            this.Log("onUserLeftRoom : " + username);
            totalJoinedPlayerCount--;
            if (totalJoinedPlayerCount > 0)
                Log(Network.roomId);

            if (totalJoinedPlayerCount == 1)
            {
                Log(username + "Is Winner");
                Network.Instance.stopGame();

            }
			// For a private room, fresh live room info goes through onGetLiveRoomInfoDone, which
			// also stops the game when only one user is left.
			if(Network.Instance.isPrivateRoomJoinRequst)
			{
				Log("Private Room Id is " + Network.privateRoomID);
				WarpClient.GetInstance().GetLiveRoomInfo(Network.privateRoomID);
			}
        }

        /// <summary>
        /// Asks for live room info so onGetLiveRoomInfoDone can check whether the room is full, and
        /// records this room as Network.roomId.
        /// </summary>
        public void onUserJoinedRoom(RoomData eventObj, string username)
        {
            WarpClient.GetInstance().GetLiveRoomInfo(eventObj.getId());
            Network.roomId = eventObj.getId();
            if (UIManager.Instance.isFacebookSelected)
                UIManager.Instance.nwPanel.gameObject.SetActive(true);

        }
        /// <summary>
        /// Hides the turn timer and blocks dice throwing until SetDataOnMoveCompleted re-enables it
        /// for the next-turn user. For example, move data "4" from another player gives a dice
        /// count of 4, while "abc", "-1" or this client's own move after a failed send gives 0.
        /// </summary>
        public void onMoveCompleted(MoveEvent moveEvent)
        {
            UIManager.Instance.inGameTimer.gameObject.SetActive(false);
            Log("Move Sender Is : " + moveEvent.getSender() + " Next Turn Is" + moveEvent.getNextTurn());
            UIManager.Instance.popUps.DeactivatePopUpWait();
            Log("On Move Complete ");
            DiceSwipeControl.Instance.isDiceThrowable = false;
           
            int receivedDiceCount;
            // A move counts only if its data is a non-negative integer and, for this client's own
            // move, its send succeeded. Otherwise the turn still continues with a dice count of 0.
            if ((isMoveProper || moveEvent.getSender() != Network.Instance.username) && int.TryParse(moveEvent.getMoveData(), out receivedDiceCount) && receivedDiceCount >= 0)
                diceCount = receivedDiceCount;
            else
            {
                Log("Move Erorrrrrrr");
                diceCount = 0;
            }
            SetDataOnMoveCompleted(moveEvent);
        }

        /// <summary>
        /// Marks the game as walking and passes the dice count through DiceSwipeControl to
        /// GameManager. It then sets nextTurnUserName to the local username when the turn is this
        /// client's, and to empty otherwise.
        /// </summary>
        void SetDataOnMoveCompleted(MoveEvent moveEvent)
        {
            GameManager.Instance.isWalking = true;
            DiceSwipeControl.Instance.diceCount = diceCount;
            GameManager.Instance.SetDiceCount(DiceSwipeControl.Instance.diceCount);
            Log("Next Turn user : " + moveEvent.getNextTurn().ToString() + "Stoping the Game");
            
                // The two checks below only log; the branch after them is the one that changes
                // state.
                if (moveEvent.getSender() != Network.Instance.username)
                {
                    Log("Move is " + moveEvent.getMoveData());
                    
                }
                if (moveEvent.getNextTurn() != Network.Instance.username)
                {
                    Log("Please Wait For Other Player To Complete the Move");
                   
                }
                if (moveEvent.getNextTurn().ToString() == Network.Instance.username)
                {

                    DiceSwipeControl.Instance.isDiceThrowable = true;
                    Network.Instance.nextTurnUserName = moveEvent.getNextTurn().ToString();
                    
                }
                else
                {
                    Network.Instance.nextTurnUserName = string.Empty;
                }
        }



        public void onGetAllRoomsDone(AllRoomsEvent eventObj)
        {
            this.Log("onGetAllRoomsDone : " + eventObj.getResult());
        }

        public void onGetMoveHistoryDone(byte result, MoveEvent[] moves)
        {
        }





        public void onStartGameDone(byte result)
        {
            Log("On Game Started");

        }

        public void onStopGameDone(byte result)
        {
            Log("Game Stopped");
        }

        /// <summary>
        /// Without Facebook, the new room is reached by searching again through
        /// onGetMatchedRoomsDone. With Facebook, the created room is subscribed directly and its id
        /// is stored.
        /// </summary>
        public void onCreateRoomDone(RoomEvent eventObj)
        {

            Log("New Room Created");
            if (!UIManager.Instance.isFacebookSelected)
                Network.Instance.findRoom();
            else
            {
                WarpClient.GetInstance().SubscribeRoom(eventObj.getData().getId());
                Network.roomId = eventObj.getData().getId();
            }
        }

        public void onChatReceived(ChatEvent eventObj)
        {

            int receivedPattern;
            // Only the very first chat message can set the pattern. If that first message is not
            // an integer, it is still counted and no later message is parsed.
            if (receivedChatCount == 0 && eventObj.getMessage() != null && int.TryParse(eventObj.getMessage().ToString(), out receivedPattern))
            {
                SandLGenration.Instance.parttenNo = receivedPattern;
                SandLGenration.Instance.SetRandomPattren();
                Log("Snake And Ladder Setup is Done");
            }
            receivedChatCount++;

        }
        public void onDeleteRoomDone(RoomEvent eventObj)
        {
        }
        /// <summary>
        /// Custom data is split on spaces into name, character and cloth. A character or cloth
        /// field that fails to parse is stored as 0.
        /// </summary>
        public void onGetLiveUserInfoDone(LiveUserInfoEvent eventObj)
        {
            string[] userData = eventObj.getCustomData().Split(' ');
            Players.Add(userData[0]);
            int playerChar;
            int.TryParse(userData[1], out playerChar);
            PlayerCharcter.Add(playerChar);
            int playerClth;
            int.TryParse(userData[2], out playerClth);
            PlayerCloth.Add(playerClth);
            // The check is for equality, so players are created once, when the reply count first
            // matches the joined count. For example, with two joined players, the second reply
            // brings the lists to 2 and calls CreateNetworkPlayers.
            if (PlayerCloth.Count == totalJoinedPlayerCount)
            {
                GameManager.Instance.CreateNetworkPlayers(PlayerCharcter, PlayerCloth, Players);
            }
            tempPlayerCount++;
        }
        public void onGetOnlineUsersDone(AllUsersEvent eventObj)
        {

            for (int i = 0; i < eventObj.getUserNames().Length; i++)
            {
                this.Log(eventObj.getUserNames()[i]);
            }
        }

        public void onSetCustomUserDataDone(LiveUserInfoEvent eventObj)
        {
            Log("Custom Info Done" + eventObj.getCustomData().ToString());

        }
        public void onGameStarted(string sender, string roomId, string nextTurn)
        {
            Log("Game Started " + nextTurn);
            UIManager.Instance.nwPanel.gameObject.SetActive(false);
            // The turn timer is shown only on the client whose username matches the first turn.
            if (nextTurn == Network.Instance.username)
            {
                Log("Its Your Turn");
                UIManager.Instance.inGameTimer.gameObject.SetActive(true);
            }
        }

        public void onGameStopped(string sender, string roomId)
        {
            Log("Game Stoopped  ..........");
        }



        /// <summary>
        /// An invitation is expected as "inviter|roomId". The client's own messages are ignored,
        /// and the room id is stored in Network.privateRoomID for the subscribe and join steps that
        /// follow acceptance.
        /// </summary>
        public void onPrivateChatReceived(string sender, string message)
        {
			if(sender != Network.Instance.username)
			{
			string[] invitation= message.Split('|');
				Log(invitation[0] + "Has Invidetd To play to room  " + invitation[1]);
                UIManager.Instance.popUps.setTextToAcceptRequstPanel(invitation[0] + "has invited to Play");
                Network.privateRoomID = invitation[1];
                UIManager.Instance.popUps.activeAcceptRequst();
				
			}
        }
        public void onPrivateUpdateReceived(string sender, byte[] update, bool fromUdp)
        {
        }

        public void onUpdatePeersReceived(UpdateEvent eventObj)
        {
        }

        public void onUserChangeRoomProperty(RoomData roomData, string sender, Dictionary<string, object> properties, Dictionary<string, string> lockedPropertiesTable)
        {
        }

        public void onUserJoinedLobby(LobbyData eventObj, string username)
        {

            this.Log("Player Joined Lobby" + username);
        }

        public void onUserLeftLobby(LobbyData eventObj, string username)
        {
        }

        public void onUserPaused(string locid, bool isLobby, string username)
        {
            UnityEngine.Debug.Log("Game Pause" + username);
        }

        public void onUserResumed(string locid, bool isLobby, string username)
        {
            UnityEngine.Debug.Log("Game Resume" + username);
        }

        /// <summary>
        /// Any non-zero send result marks the move as improper, so onMoveCompleted uses a dice
        /// count of 0 for this client's own move.
        /// </summary>
        public void onSendMoveDone(byte result)
        {
            Log("Move " + result);
            isMoveProper = true;
            if (result.ToString() != "0")
            {
                isMoveProper = false;
            }

        }
    }
}
