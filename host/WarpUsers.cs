// The other players of an AppWarp game: scripted users on their own clients of the in-process server, pumped every frame.
using System;
using System.Collections.Generic;
using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.gaming.multiplayer.client.events;
using com.shephertz.app42.gaming.multiplayer.client.listener;
using UnityEngine;

namespace Host
{
    public class WarpUsers : MonoBehaviour
    {
        public readonly List<WarpUser> users = new List<WarpUser>();

        /// <summary>
        /// The users of seats 1, 2, ... (the game's client has seat 0) take the character of their seat and an outfit; they
        /// connect once the game's client waits in its room. With invite, the first of them makes a private room and invites
        /// the game's client and the others there; else they all find the game's client's room.
        /// </summary>
        public static WarpUsers Open(IList<string> names, int players, bool invite)
        {
            GameObject go = new GameObject("WarpUsers");
            DontDestroyOnLoad(go);
            WarpUsers warp = (WarpUsers)go.AddComponent(typeof(WarpUsers));
            for (int seat = 1; seat <= names.Count; seat++)
                warp.users.Add(new WarpUser(names[seat - 1], names[seat - 1] + " " + seat + " " + seat % SceneSetup.Outfits, players, invite, seat == 1));
            return warp;
        }

        void Update()
        {
            foreach (WarpUser user in users)
            {
                if (!user.Connected && UIManager.Instance.popUps.instructionsWaitPanel.text == "Waiting For Ohter User To Join")
                    user.Connect(users);
                user.Update();
            }
        }
    }

    /// <summary>One scripted user: joins as the game's own protocol does, and throws only on its turn, when the game's client shows that turn.</summary>
    public class WarpUser : ConnectionRequestListener, ZoneRequestListener, RoomRequestListener, NotifyListener
    {
        public readonly WarpClient client = new WarpClient();
        public readonly string name;
        readonly string customData;
        readonly int players;
        readonly bool invite, inviter;
        List<WarpUser> others;
        string[] joined = new string[0];
        public bool Connected;
        // The room it joined, whose turn the server says it is, and the board pattern: the first chat it received, as the game takes it.
        public string roomId, turn, pattern;

        public WarpUser(string name, string customData, int players, bool invite, bool inviter)
        {
            this.name = name;
            this.customData = customData;
            this.players = players;
            this.invite = invite;
            this.inviter = invite && inviter;
            client.AddConnectionRequestListener(this);
            client.AddZoneRequestListener(this);
            client.AddRoomRequestListener(this);
            client.AddNotificationListener(this);
        }

        public void Connect(List<WarpUser> all)
        {
            others = all;
            Connected = true;
            client.Connect(name);
        }

        public void Update()
        {
            client.Update();
            GameManager gm = GameManager.Instance;
            if (turn == name && gm.Players.Count == players && gm.gameState == GameStatus.DiceMode && !gm.isWalking && !gm.isFinished
                && Array.IndexOf(joined, name) == gm.turnCounter)
            {
                turn = null;
                client.sendMove(UnityEngine.Random.Range(1, 7).ToString());
            }
        }

        public void onConnectDone(ConnectEvent e)
        {
            client.SetCustomUserData(name, customData);
            if (inviter)
                client.CreateTurnRoom(name, name, players, new Dictionary<string, object>(), 250);
            else if (!invite)
                client.GetRoomWithProperties(new Dictionary<string, object> { { "Status", "Open" }, { "noOfUser", "" + players } });
        }

        public void onCreateRoomDone(RoomEvent e) => Subscribe(e.getData().getId());

        public void onGetMatchedRoomsDone(MatchedRoomsEvent e) => Subscribe(e.getRoomsData()[0].getId());

        // An invitation is "inviter|roomId"; it is taken at once.
        public void onPrivateChatReceived(string sender, string message) => Subscribe(message.Split('|')[1]);

        void Subscribe(string id)
        {
            roomId = id;
            client.SubscribeRoom(id);
        }

        public void onSubscribeRoomDone(RoomEvent e) => client.JoinRoom(roomId);

        public void onJoinRoomDone(RoomEvent e)
        {
            if (!inviter || e.getResult() != 0)
                return;
            client.sendPrivateChat(Network.Instance.username, name + "|" + roomId);
            foreach (WarpUser other in others)
                if (other != this)
                    client.sendPrivateChat(other.name, name + "|" + roomId);
        }

        public void onUserJoinedRoom(RoomData d, string u) => client.GetLiveRoomInfo(roomId);

        // The first user in the full room starts the game, as the game's client does.
        public void onGetLiveRoomInfoDone(LiveRoomInfoEvent e)
        {
            joined = e.getJoinedUsers();
            if (joined.Length == players && joined[0] == name)
                client.startGame();
        }

        public void onGameStarted(string sender, string roomId, string nextTurn) => turn = nextTurn;

        public void onMoveCompleted(MoveEvent e) => turn = e.getNextTurn();

        public void onChatReceived(ChatEvent e) => pattern ??= e.getMessage();

        public void onDisconnectDone(ConnectEvent e) { }
        public void onInitUDPDone(byte r) { }
        public void onDeleteRoomDone(RoomEvent e) { }
        public void onGetAllRoomsDone(AllRoomsEvent e) { }
        public void onGetLiveUserInfoDone(LiveUserInfoEvent e) { }
        public void onGetOnlineUsersDone(AllUsersEvent e) { }
        public void onSetCustomUserDataDone(LiveUserInfoEvent e) { }
        public void onLeaveRoomDone(RoomEvent e) { }
        public void onLockPropertiesDone(byte r) { }
        public void onSetCustomRoomDataDone(LiveRoomInfoEvent e) { }
        public void onUnSubscribeRoomDone(RoomEvent e) { }
        public void onUnlockPropertiesDone(byte r) { }
        public void onUpdatePropertyDone(LiveRoomInfoEvent e) { }
        public void onGameStopped(string sender, string roomId) { }
        public void onPrivateUpdateReceived(string sender, byte[] update, bool fromUdp) { }
        public void onRoomCreated(RoomData d) { }
        public void onRoomDestroyed(RoomData d) { }
        public void onUpdatePeersReceived(UpdateEvent e) { }
        public void onUserChangeRoomProperty(RoomData d, string sender, Dictionary<string, object> p, Dictionary<string, string> l) { }
        public void onUserJoinedLobby(LobbyData d, string u) { }
        public void onUserLeftLobby(LobbyData d, string u) { }
        public void onUserLeftRoom(RoomData d, string u) { }
        public void onUserPaused(string locid, bool isLobby, string username) { }
        public void onUserResumed(string locid, bool isLobby, string username) { }
    }
}
