// Stand-in for the Photon LoadBalancing client (LoadBalancingClient, its players, rooms, options and events) and
// for the Photon game server: a plain in-process server that every LoadBalancingClient in the process shares.
// Answers are queued per client and delivered by its Service(). LoadBalancingServer.Reset is a stand-in-only lever.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ExitGames.Client.Photon
{
    public enum ConnectionProtocol { Udp }

    public class Hashtable : Dictionary<object, object> { }

    /// <summary>An event raised in a room: its code, the content sent and the sender's actor number.</summary>
    public class EventData
    {
        public byte Code { get; internal set; }
        public object CustomData { get; internal set; }
        public int Sender { get; internal set; }
    }
}

namespace ExitGames.Client.Photon.LoadBalancing
{
    public enum ClientState { Disconnected, JoinedLobby, Joined }

    public class Player
    {
        public int ID { get; internal set; }
        public string Name { get; internal set; }
        internal Room RoomReference;

        internal Player(string name, int id) { Name = name; ID = id; }

        public Player GetNextFor(int currentPlayerId)
        {
            if (RoomReference == null || RoomReference.Players.Count == 0) return null;
            List<int> ids = RoomReference.Players.Keys.OrderBy(k => k).ToList();
            int next = ids.FirstOrDefault(k => k > currentPlayerId, ids[0]);
            return RoomReference.Players[next];
        }
    }

    public class RoomInfo
    {
        public string Name { get; internal set; }
        public byte MaxPlayers { get; internal set; }
        public int PlayerCount { get; internal set; }

        internal RoomInfo(string name, byte maxPlayers) { Name = name; MaxPlayers = maxPlayers; }
    }

    public class Room : RoomInfo
    {
        public Dictionary<int, Player> Players { get; } = new Dictionary<int, Player>();

        internal Room(string name, byte maxPlayers) : base(name, maxPlayers) { }
    }

    public class RoomOptions
    {
        public byte MaxPlayers;
        public int EmptyRoomTtl;
        public int PlayerTtl;
        public string[] CustomRoomPropertiesForLobby;
    }

    public class RaiseEventOptions
    {
        public int[] TargetActors;
    }

    /// <summary>The game server's rooms in creation order, each with its clients in join order.</summary>
    public static class LoadBalancingServer
    {
        internal class ServerRoom
        {
            public string Name;
            public byte MaxPlayers;
            public int LastActor;
            public readonly List<LoadBalancingClient> Clients = new List<LoadBalancingClient>();
        }

        internal static readonly List<ServerRoom> rooms = new List<ServerRoom>();

        /// <summary>A fresh server with no rooms, as at each boot.</summary>
        public static void Reset() => rooms.Clear();
    }

    public class LoadBalancingClient
    {
        public string AppId { get; set; }
        public string AppVersion { get; set; }
        public string PlayerName { get => LocalPlayer.Name; set => LocalPlayer.Name = value; }
        public ClientState State { get; internal set; } = ClientState.Disconnected;
        public Player LocalPlayer { get; internal set; } = new Player(null, -1);
        public Room CurrentRoom { get; internal set; }
        public Dictionary<string, RoomInfo> RoomInfoList { get; internal set; } = new Dictionary<string, RoomInfo>();
        public Action<ClientState> OnStateChangeAction { get; set; }
        public Action<EventData> OnEventAction { get; set; }

        readonly List<Action> answers = new List<Action>();
        LoadBalancingServer.ServerRoom room;
        int actor;

        public LoadBalancingClient(ConnectionProtocol protocol) { }

        /// <summary>Delivers the answers queued before this call; those queued by its callbacks wait for the next one.</summary>
        public void Service()
        {
            Action[] due = answers.ToArray();
            answers.Clear();
            foreach (Action answer in due) answer();
        }

        public bool ConnectToRegionMaster(string region)
        {
            answers.Add(() =>
            {
                RoomInfoList = LoadBalancingServer.rooms.Where(r => r.Clients.Count < r.MaxPlayers)
                    .ToDictionary(r => r.Name, r => new RoomInfo(r.Name, r.MaxPlayers) { PlayerCount = r.Clients.Count });
                SetState(ClientState.JoinedLobby);
            });
            return true;
        }

        public void Disconnect()
        {
            if (room != null)
            {
                room.Clients.Remove(this);
                foreach (LoadBalancingClient c in room.Clients) c.answers.Add(() => c.RemovePlayer(actor));
                if (room.Clients.Count == 0) LoadBalancingServer.rooms.Remove(room);
                room = null;
            }
            answers.Add(() => { CurrentRoom = null; SetState(ClientState.Disconnected); });
        }

        public bool OpJoinOrCreateRoom(string roomName, int actorNumber, RoomOptions roomOptions) => Join(roomName, roomOptions);

        public bool OpJoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers) =>
            Join(LoadBalancingServer.rooms.FirstOrDefault(r => r.Clients.Count < r.MaxPlayers && (expectedMaxPlayers == 0 || r.MaxPlayers == expectedMaxPlayers))?.Name, null);

        public bool OpJoinRoom(string roomName) => Join(roomName, null);

        /// <summary>Sends the event to every listed actor in the room, the sender too; all get the events in one order.</summary>
        public bool OpRaiseEvent(byte eventCode, object customEventContent, bool sendReliable, RaiseEventOptions raiseEventOptions)
        {
            if (room == null) return false;
            EventData e = new EventData { Code = eventCode, CustomData = customEventContent, Sender = actor };
            foreach (LoadBalancingClient c in room.Clients.Where(c => raiseEventOptions.TargetActors.Contains(c.actor)))
                c.answers.Add(() => c.OnEventAction?.Invoke(e));
            return true;
        }

        // Joins the room, or creates it when options are given and it is not there; a full room or one not there is an error.
        bool Join(string roomName, RoomOptions create)
        {
            if (room != null || roomName == null) return false;
            LoadBalancingServer.ServerRoom r = LoadBalancingServer.rooms.Find(x => x.Name == roomName);
            if (r == null && create != null)
                LoadBalancingServer.rooms.Add(r = new LoadBalancingServer.ServerRoom { Name = roomName, MaxPlayers = create.MaxPlayers });
            if (r == null || r.Clients.Count >= r.MaxPlayers) return false;

            int id = actor = ++r.LastActor;
            string name = PlayerName;
            List<(string, int)> inRoom = r.Clients.Select(c => (c.PlayerName, c.actor)).ToList();
            foreach (LoadBalancingClient c in r.Clients) c.answers.Add(() => c.AddPlayer(new Player(name, id)));
            r.Clients.Add(this);
            room = r;
            answers.Add(() =>
            {
                CurrentRoom = new Room(r.Name, r.MaxPlayers);
                foreach ((string other, int otherId) in inRoom) AddPlayer(new Player(other, otherId));
                LocalPlayer.ID = id;
                AddPlayer(LocalPlayer);
                SetState(ClientState.Joined);
            });
            return true;
        }

        void AddPlayer(Player p)
        {
            p.RoomReference = CurrentRoom;
            CurrentRoom.Players[p.ID] = p;
            CurrentRoom.PlayerCount = CurrentRoom.Players.Count;
        }

        void RemovePlayer(int id)
        {
            CurrentRoom.Players.Remove(id);
            CurrentRoom.PlayerCount = CurrentRoom.Players.Count;
        }

        void SetState(ClientState state)
        {
            State = state;
            OnStateChangeAction?.Invoke(state);
        }
    }
}
