// The other players of an online Photon game: scripted users, each a LoadBalancingClient on the same in-process server.
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.LoadBalancing;

namespace Host
{
    public class PhotonUser
    {
        public readonly LoadBalancingClient Client = new LoadBalancingClient(ConnectionProtocol.Udp);
        /// <summary>The rolls this user received, with their senders, in the order they came.</summary>
        public readonly List<(int sender, int roll)> Rolls = new List<(int, int)>();
        int sentFor = -1;

        /// <summary>Connects; in the lobby it joins a room sized for the game's players, as PhotonManager.CreateRoom does, or creates one.</summary>
        public PhotonUser(string name, int players)
        {
            Client.PlayerName = name;
            Client.OnStateChangeAction = state =>
            {
                if (state == ClientState.JoinedLobby)
                    Client.OpJoinOrCreateRoom(Client.RoomInfoList.Values.FirstOrDefault(r => r.MaxPlayers == players)?.Name
                        ?? UnityEngine.Random.Range(0, 1000).ToString(), 0, new RoomOptions { MaxPlayers = (byte)players });
            };
            Client.OnEventAction = e =>
            {
                if (e.Code == 177)
                    Rolls.Add((e.Sender, (int)((Hashtable)e.CustomData)["data"]));
            };
            Client.ConnectToRegionMaster("EU");
        }

        int[] Actors => Client.CurrentRoom.Players.Keys.OrderBy(id => id).ToArray();

        /// <summary>Pumps the client; throws on its own turn once the game's client shows that turn in dice mode, with no piece walking.</summary>
        public void Update()
        {
            Client.Service();
            PhotonManager game = PhotonManager.Instance;
            if (Client.State != ClientState.Joined || game == null || !game.isGameStarted || GameManager.Instance.isFinished)
                return;
            bool myTurn = Actors[Rolls.Count % Actors.Length] == Client.LocalPlayer.ID;
            bool shown = game.playerIDs[game.turnCounter] == Client.LocalPlayer.ID && GameManager.Instance.gameState == GameStatus.DiceMode;
            if (!myTurn || !shown || sentFor == Rolls.Count)
                return;
            sentFor = Rolls.Count;
            Hashtable content = new Hashtable { { "data", UnityEngine.Random.Range(1, 7) }, { "playerId", Client.LocalPlayer.ID } };
            Client.OpRaiseEvent(177, content, true, new RaiseEventOptions { TargetActors = Actors });
        }
    }
}
