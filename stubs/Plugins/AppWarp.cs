// Stand-in for the AppWarp (App42 multiplayer) client: WarpClient, its event types and listener interfaces.
using System.Collections.Generic;
using com.shephertz.app42.gaming.multiplayer.client.events;
using com.shephertz.app42.gaming.multiplayer.client.listener;

namespace com.shephertz.app42.gaming.multiplayer.client
{
    public class WarpClient
    {
        static WarpClient instance;
        internal readonly List<ChatRequestListener> chatListeners = new List<ChatRequestListener>();
        internal readonly List<ConnectionRequestListener> connectionListeners = new List<ConnectionRequestListener>();
        internal readonly List<LobbyRequestListener> lobbyListeners = new List<LobbyRequestListener>();
        internal readonly List<NotifyListener> notifyListeners = new List<NotifyListener>();
        internal readonly List<RoomRequestListener> roomListeners = new List<RoomRequestListener>();
        internal readonly List<TurnBasedRoomListener> turnListeners = new List<TurnBasedRoomListener>();
        internal readonly List<ZoneRequestListener> zoneListeners = new List<ZoneRequestListener>();

        public static void initialize(string apiKey, string secretKey) { }
        public static WarpClient GetInstance() => instance ??= new WarpClient();

        public void AddChatRequestListener(ChatRequestListener l) => chatListeners.Add(l);
        public void AddConnectionRequestListener(ConnectionRequestListener l) => connectionListeners.Add(l);
        public void AddLobbyRequestListener(LobbyRequestListener l) => lobbyListeners.Add(l);
        public void AddNotificationListener(NotifyListener l) => notifyListeners.Add(l);
        public void AddRoomRequestListener(RoomRequestListener l) => roomListeners.Add(l);
        public void AddTurnBasedRoomRequestListener(TurnBasedRoomListener l) => turnListeners.Add(l);
        public void AddZoneRequestListener(ZoneRequestListener l) => zoneListeners.Add(l);

        public void Update() { }
        public void Connect(string userName) { }
        public void Disconnect() { }
        public void CreateTurnRoom(string name, string owner, int maxUsers, Dictionary<string, object> tableProperties, int time) { }
        public void GetLiveRoomInfo(string roomId) { }
        public void GetLiveUserInfo(string username) { }
        public void GetOnlineUsers() { }
        public void GetRoomWithProperties(Dictionary<string, object> properties) { }
        public void JoinRoom(string roomId) { }
        public void LeaveRoom(string roomId) { }
        public void SendChat(string msg) { }
        public void SetCustomUserData(string userName, string customData) { }
        public void SubscribeLobby() { }
        public void SubscribeRoom(string roomId) { }
        public void UpdateRoomProperties(string roomID, Dictionary<string, object> tableProperties, List<string> removeArray) { }
        public void sendMove(string moveData) { }
        public void sendPrivateChat(string username, string message) { }
        public void startGame() { }
        public void stopGame() { }
    }
}

namespace com.shephertz.app42.gaming.multiplayer.client.events
{
    public class RoomData
    {
        readonly string id, name;
        internal RoomData(string id, string name) { this.id = id; this.name = name; }
        public string getId() => id;
        public string getName() => name;
    }

    public class LobbyData { }

    public class UpdateEvent { }

    public class ResultEvent
    {
        readonly byte result;
        internal ResultEvent(byte result) { this.result = result; }
        public byte getResult() => result;
    }

    public class AllRoomsEvent : ResultEvent { internal AllRoomsEvent(byte r) : base(r) { } }

    public class ConnectEvent : ResultEvent { internal ConnectEvent(byte r) : base(r) { } }

    public class LobbyEvent : ResultEvent { internal LobbyEvent(byte r) : base(r) { } }

    public class RoomEvent : ResultEvent
    {
        readonly RoomData data;
        internal RoomEvent(byte r, RoomData data) : base(r) { this.data = data; }
        public RoomData getData() => data;
    }

    public class LiveRoomInfoEvent : ResultEvent
    {
        readonly string[] joinedUsers;
        internal LiveRoomInfoEvent(byte r, string[] joinedUsers) : base(r) { this.joinedUsers = joinedUsers; }
        public string[] getJoinedUsers() => joinedUsers;
    }

    public class AllUsersEvent
    {
        readonly string[] userNames;
        internal AllUsersEvent(string[] userNames) { this.userNames = userNames; }
        public string[] getUserNames() => userNames;
    }

    public class ChatEvent
    {
        readonly string message;
        internal ChatEvent(string message) { this.message = message; }
        public string getMessage() => message;
    }

    public class LiveUserInfoEvent
    {
        readonly string customData;
        internal LiveUserInfoEvent(string customData) { this.customData = customData; }
        public string getCustomData() => customData;
    }

    public class MatchedRoomsEvent
    {
        readonly RoomData[] roomsData;
        internal MatchedRoomsEvent(RoomData[] roomsData) { this.roomsData = roomsData; }
        public RoomData[] getRoomsData() => roomsData;
    }

    public class MoveEvent
    {
        readonly string sender, moveData, nextTurn;
        internal MoveEvent(string sender, string moveData, string nextTurn) { this.sender = sender; this.moveData = moveData; this.nextTurn = nextTurn; }
        public string getSender() => sender;
        public string getMoveData() => moveData;
        public string getNextTurn() => nextTurn;
    }
}

namespace com.shephertz.app42.gaming.multiplayer.client.listener
{
    public interface ChatRequestListener
    {
        void onSendChatDone(byte result);
        void onSendPrivateChatDone(byte result);
    }

    public interface ConnectionRequestListener
    {
        void onConnectDone(ConnectEvent eventObj);
        void onDisconnectDone(ConnectEvent eventObj);
        void onInitUDPDone(byte resultCode);
    }

    public interface LobbyRequestListener
    {
        void onGetLiveLobbyInfoDone(LiveRoomInfoEvent eventObj);
        void onJoinLobbyDone(LobbyEvent eventObj);
        void onLeaveLobbyDone(LobbyEvent eventObj);
        void onSubscribeLobbyDone(LobbyEvent eventObj);
        void onUnSubscribeLobbyDone(LobbyEvent eventObj);
    }

    public interface NotifyListener
    {
        void onChatReceived(ChatEvent eventObj);
        void onGameStarted(string sender, string roomId, string nextTurn);
        void onGameStopped(string sender, string roomId);
        void onMoveCompleted(MoveEvent moveEvent);
        void onPrivateChatReceived(string sender, string message);
        void onPrivateUpdateReceived(string sender, byte[] update, bool fromUdp);
        void onRoomCreated(RoomData eventObj);
        void onRoomDestroyed(RoomData eventObj);
        void onUpdatePeersReceived(UpdateEvent eventObj);
        void onUserChangeRoomProperty(RoomData roomData, string sender, Dictionary<string, object> properties, Dictionary<string, string> lockedPropertiesTable);
        void onUserJoinedLobby(LobbyData eventObj, string username);
        void onUserJoinedRoom(RoomData eventObj, string username);
        void onUserLeftLobby(LobbyData eventObj, string username);
        void onUserLeftRoom(RoomData eventObj, string username);
        void onUserPaused(string locid, bool isLobby, string username);
        void onUserResumed(string locid, bool isLobby, string username);
    }

    public interface RoomRequestListener
    {
        void onGetLiveRoomInfoDone(LiveRoomInfoEvent eventObj);
        void onJoinRoomDone(RoomEvent eventObj);
        void onLeaveRoomDone(RoomEvent eventObj);
        void onLockPropertiesDone(byte result);
        void onSetCustomRoomDataDone(LiveRoomInfoEvent eventObj);
        void onSubscribeRoomDone(RoomEvent eventObj);
        void onUnSubscribeRoomDone(RoomEvent eventObj);
        void onUnlockPropertiesDone(byte result);
        void onUpdatePropertyDone(LiveRoomInfoEvent eventObj);
    }

    public interface TurnBasedRoomListener
    {
        void onGetMoveHistoryDone(byte result, MoveEvent[] moves);
        void onSendMoveDone(byte result);
        void onStartGameDone(byte result);
        void onStopGameDone(byte result);
    }

    public interface ZoneRequestListener
    {
        void onCreateRoomDone(RoomEvent eventObj);
        void onDeleteRoomDone(RoomEvent eventObj);
        void onGetAllRoomsDone(AllRoomsEvent eventObj);
        void onGetLiveUserInfoDone(LiveUserInfoEvent eventObj);
        void onGetMatchedRoomsDone(MatchedRoomsEvent eventObj);
        void onGetOnlineUsersDone(AllUsersEvent eventObj);
        void onSetCustomUserDataDone(LiveUserInfoEvent eventObj);
    }
}
