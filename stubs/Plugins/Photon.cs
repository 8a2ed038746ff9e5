// Stand-in for the Photon LoadBalancing client: LoadBalancingClient, its players, rooms and options.
using System.Collections.Generic;
using System.Linq;

namespace ExitGames.Client.Photon
{
    public enum ConnectionProtocol { Udp }

    public class Hashtable : Dictionary<object, object> { }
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
        internal readonly Dictionary<int, Player> Players = new Dictionary<int, Player>();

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

    public class LoadBalancingClient
    {
        public string AppId { get; set; }
        public string AppVersion { get; set; }
        public string PlayerName { get => LocalPlayer.Name; set => LocalPlayer.Name = value; }
        public ClientState State { get; internal set; } = ClientState.Disconnected;
        public Player LocalPlayer { get; internal set; } = new Player(null, -1);
        public Room CurrentRoom { get; internal set; }
        public Dictionary<string, RoomInfo> RoomInfoList { get; internal set; } = new Dictionary<string, RoomInfo>();

        public LoadBalancingClient(ConnectionProtocol protocol) { }

        public bool ConnectToRegionMaster(string region) => false;
        public void Disconnect() { }
        public void Service() { }
        public bool OpJoinOrCreateRoom(string roomName, int actorNumber, RoomOptions roomOptions) => false;
        public bool OpJoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers) => false;
        public bool OpJoinRoom(string roomName) => false;
        public bool OpRaiseEvent(byte eventCode, object customEventContent, bool sendReliable, RaiseEventOptions raiseEventOptions) => false;
    }
}
