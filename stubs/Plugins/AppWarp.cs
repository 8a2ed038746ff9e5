// Stand-in for the AppWarp (App42 multiplayer) client: WarpClient, its event types and listener interfaces, and a plain
// in-process game server that every WarpClient of the process shares. A request changes the server at once; its answers
// are queued per client and delivered by that client's Update, only those queued before it.
// Stand-in-only levers: new WarpClient() opens another user's client, Reset clears the server for a new boot.
using System;
using System.Collections.Generic;
using System.Linq;
using com.shephertz.app42.gaming.multiplayer.client.events;
using com.shephertz.app42.gaming.multiplayer.client.listener;

namespace com.shephertz.app42.gaming.multiplayer.client
{
    public class WarpClient
    {
        const byte Success = 0, NotFound = 2, BadRequest = 4;

        class Room
        {
            public RoomData data;
            public int maxUsers;
            public Dictionary<string, object> properties;
            public readonly List<WarpClient> joined = new List<WarpClient>(), subscribers = new List<WarpClient>();
            public string turn;   // the user whose turn it is; null while no game runs
        }

        static WarpClient instance;
        static readonly List<WarpClient> online = new List<WarpClient>();
        static readonly List<Room> rooms = new List<Room>();
        static int lastRoomId;

        readonly List<Action> answers = new List<Action>();
        string user, customData;
        Room room;
        internal readonly List<ChatRequestListener> chatListeners = new List<ChatRequestListener>();
        internal readonly List<ConnectionRequestListener> connectionListeners = new List<ConnectionRequestListener>();
        internal readonly List<LobbyRequestListener> lobbyListeners = new List<LobbyRequestListener>();
        internal readonly List<NotifyListener> notifyListeners = new List<NotifyListener>();
        internal readonly List<RoomRequestListener> roomListeners = new List<RoomRequestListener>();
        internal readonly List<TurnBasedRoomListener> turnListeners = new List<TurnBasedRoomListener>();
        internal readonly List<ZoneRequestListener> zoneListeners = new List<ZoneRequestListener>();

        /// <summary>
        /// initialize ignores both keys and does nothing in this stub, whereas the real call sets
        /// up the client with the app's API and secret keys; here GetInstance works whether or not
        /// initialize was called first.
        /// </summary>
        public static void initialize(string apiKey, string secretKey) { }
        public static WarpClient GetInstance() => instance ??= new WarpClient();

        public static void Reset()
        {
            instance = null;
            online.Clear();
            rooms.Clear();
            lastRoomId = 0;
        }

        public void AddChatRequestListener(ChatRequestListener l) => chatListeners.Add(l);
        public void AddConnectionRequestListener(ConnectionRequestListener l) => connectionListeners.Add(l);
        public void AddLobbyRequestListener(LobbyRequestListener l) => lobbyListeners.Add(l);
        public void AddNotificationListener(NotifyListener l) => notifyListeners.Add(l);
        public void AddRoomRequestListener(RoomRequestListener l) => roomListeners.Add(l);
        public void AddTurnBasedRoomRequestListener(TurnBasedRoomListener l) => turnListeners.Add(l);
        public void AddZoneRequestListener(ZoneRequestListener l) => zoneListeners.Add(l);

        public void Update()
        {
            Action[] due = answers.ToArray();
            answers.Clear();
            foreach (Action answer in due)
                answer();
        }

        public void Connect(string userName)
        {
            bool taken = online.Exists(c => c.user == userName);
            if (!taken)
            {
                user = userName;
                online.Add(this);
            }
            Answer(connectionListeners, l => l.onConnectDone(new ConnectEvent(taken ? BadRequest : Success)));
        }

        public void Disconnect()
        {
            Leave();
            online.Remove(this);
            Answer(connectionListeners, l => l.onDisconnectDone(new ConnectEvent(Success)));
        }

        /// <summary>
        /// The owner and time arguments are ignored in this stub, so a room has no owner and no
        /// turn timer, whereas the real server records the owner and uses time as the turn time
        /// limit.
        /// </summary>
        public void CreateTurnRoom(string name, string owner, int maxUsers, Dictionary<string, object> tableProperties, int time)
        {
            Room r = new Room { data = new RoomData((++lastRoomId).ToString(), name), maxUsers = maxUsers,
                properties = new Dictionary<string, object>(tableProperties ?? new Dictionary<string, object>()) };
            rooms.Add(r);
            Answer(zoneListeners, l => l.onCreateRoomDone(new RoomEvent(Success, r.data)));
        }

        public void GetLiveRoomInfo(string roomId)
        {
            Room r = Find(roomId);
            string[] users = r == null ? new string[0] : r.joined.Select(c => c.user).ToArray();
            Answer(roomListeners, l => l.onGetLiveRoomInfoDone(new LiveRoomInfoEvent(r == null ? NotFound : Success, users)));
        }

        public void GetLiveUserInfo(string username)
        {
            string data = online.Find(c => c.user == username)?.customData;
            Answer(zoneListeners, l => l.onGetLiveUserInfoDone(new LiveUserInfoEvent(data)));
        }

        public void GetOnlineUsers()
        {
            string[] users = online.Select(c => c.user).ToArray();
            Answer(zoneListeners, l => l.onGetOnlineUsersDone(new AllUsersEvent(users)));
        }

        public void GetRoomWithProperties(Dictionary<string, object> properties)
        {
            RoomData[] found = rooms.Where(r => properties.All(p => r.properties.TryGetValue(p.Key, out object v) && Equals(v, p.Value)))
                .Select(r => r.data).ToArray();
            Answer(zoneListeners, l => l.onGetMatchedRoomsDone(new MatchedRoomsEvent(found)));
        }

        public void JoinRoom(string roomId)
        {
            Room r = Find(roomId);
            byte result = r == null ? NotFound : r.joined.Count >= r.maxUsers || r.joined.Contains(this) ? BadRequest : Success;
            if (result == Success)
            {
                Leave();
                room = r;
                r.joined.Add(this);
            }
            Answer(roomListeners, l => l.onJoinRoomDone(new RoomEvent(result, Data(roomId))));
            string joiner = user;
            if (result == Success)
                Notify(r, l => l.onUserJoinedRoom(r.data, joiner));
        }

        public void LeaveRoom(string roomId)
        {
            bool inRoom = room != null && room.data.getId() == roomId;
            Answer(roomListeners, l => l.onLeaveRoomDone(new RoomEvent(inRoom ? Success : BadRequest, Data(roomId))));
            if (inRoom)
                Leave();
        }

        public void SendChat(string msg)
        {
            Room r = room;
            Answer(chatListeners, l => l.onSendChatDone(r == null ? BadRequest : Success));
            if (r != null)
                Notify(r, l => l.onChatReceived(new ChatEvent(msg)));
        }

        public void SetCustomUserData(string userName, string customData)
        {
            WarpClient c = online.Find(o => o.user == userName);
            if (c != null)
                c.customData = customData;
            Answer(zoneListeners, l => l.onSetCustomUserDataDone(new LiveUserInfoEvent(customData)));
        }

        public void SubscribeLobby() => Answer(lobbyListeners, l => l.onSubscribeLobbyDone(new LobbyEvent(Success)));

        public void SubscribeRoom(string roomId)
        {
            Room r = Find(roomId);
            if (r != null && !r.subscribers.Contains(this))
                r.subscribers.Add(this);
            Answer(roomListeners, l => l.onSubscribeRoomDone(new RoomEvent(r == null ? NotFound : Success, Data(roomId))));
        }

        public void UpdateRoomProperties(string roomID, Dictionary<string, object> tableProperties, List<string> removeArray)
        {
            Room r = Find(roomID);
            if (r != null)
            {
                foreach (KeyValuePair<string, object> p in tableProperties ?? new Dictionary<string, object>())
                    r.properties[p.Key] = p.Value;
                foreach (string key in removeArray ?? new List<string>())
                    r.properties.Remove(key);
            }
            string[] users = r == null ? new string[0] : r.joined.Select(c => c.user).ToArray();
            Answer(roomListeners, l => l.onUpdatePropertyDone(new LiveRoomInfoEvent(r == null ? NotFound : Success, users)));
            string sender = user;
            if (r != null)
                Notify(r, l => l.onUserChangeRoomProperty(r.data, sender, tableProperties, new Dictionary<string, string>()));
        }

        /// <summary>Only the user whose turn it is may move; the turn then passes to the next user in join order.</summary>
        public void sendMove(string moveData)
        {
            Room r = room;
            bool mine = r != null && r.turn == user;
            Answer(turnListeners, l => l.onSendMoveDone(mine ? Success : BadRequest));
            if (!mine)
                return;
            string sender = user, next = r.joined[(r.joined.IndexOf(this) + 1) % r.joined.Count].user;
            r.turn = next;
            Notify(r, l => l.onMoveCompleted(new MoveEvent(sender, moveData, next)));
        }

        public void sendPrivateChat(string username, string message)
        {
            WarpClient to = online.Find(c => c.user == username);
            Answer(chatListeners, l => l.onSendPrivateChatDone(to == null ? NotFound : Success));
            string sender = user;
            to?.Answer(to.notifyListeners, l => l.onPrivateChatReceived(sender, message));
        }

        /// <summary>The starter takes the first turn.</summary>
        public void startGame()
        {
            Room r = room;
            bool ok = r != null && r.turn == null;
            Answer(turnListeners, l => l.onStartGameDone(ok ? Success : BadRequest));
            string sender = user;
            if (!ok)
                return;
            r.turn = sender;
            Notify(r, l => l.onGameStarted(sender, r.data.getId(), sender));
        }

        public void stopGame()
        {
            Room r = room;
            bool ok = r != null && r.turn != null;
            Answer(turnListeners, l => l.onStopGameDone(ok ? Success : BadRequest));
            string sender = user;
            if (!ok)
                return;
            r.turn = null;
            Notify(r, l => l.onGameStopped(sender, r.data.getId()));
        }

        static Room Find(string roomId) => rooms.Find(r => r.data.getId() == roomId);

        static RoomData Data(string roomId) => Find(roomId)?.data ?? new RoomData(roomId, "");

        // Queues a call to every listener of one kind, for this client's next Update.
        void Answer<T>(List<T> listeners, Action<T> call) => answers.Add(() =>
        {
            foreach (T l in listeners.ToArray())
                call(l);
        });

        static void Notify(Room r, Action<NotifyListener> call)
        {
            foreach (WarpClient c in r.subscribers)
                c.Answer(c.notifyListeners, call);
        }

        // The user leaves its room, if any; the room's subscribers hear of it (leaving does not unsubscribe).
        void Leave()
        {
            Room r = room;
            if (r == null)
                return;
            room = null;
            r.joined.Remove(this);
            string leaver = user;
            Notify(r, l => l.onUserLeftRoom(r.data, leaver));
        }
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
