// The other players of an online Photon game: scripted users, each a LoadBalancingClient on the same in-process server,
// pumped every frame from a GameObject kept across scene loads.
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.LoadBalancing;
using UnityEngine;

namespace Host
{
    public class PhotonUser : MonoBehaviour
    {
        public LoadBalancingClient Client;
        /// <summary>The rolls this user received, with their senders' actor numbers, in the order they came.</summary>
        public readonly List<(int sender, int roll)> Rolls = new List<(int, int)>();
        int sentFor = -1;

        /// <summary>Connects; in the lobby the user joins a room sized for the game's players, as PhotonManager.CreateRoom does, or creates one.</summary>
        public static PhotonUser Join(string name, int players)
        {
            GameObject go = new GameObject("PhotonUser " + name);
            DontDestroyOnLoad(go);
            PhotonUser user = go.AddComponent<PhotonUser>();
            LoadBalancingClient client = user.Client = new LoadBalancingClient(ConnectionProtocol.Udp) { PlayerName = name };
            client.OnStateChangeAction = state =>
            {
                if (state == ClientState.JoinedLobby)
                    client.OpJoinOrCreateRoom(client.RoomInfoList.Values.FirstOrDefault(r => r.MaxPlayers == players)?.Name
                        ?? Random.Range(0, 1000).ToString(), 0, new RoomOptions { MaxPlayers = (byte)players });
            };
            client.OnEventAction = e =>
            {
                if (e.Code == 177)
                    user.Rolls.Add((e.Sender, (int)((Hashtable)e.CustomData)["data"]));
            };
            client.ConnectToRegionMaster("EU");
            return user;
        }

        int[] Actors => Client.CurrentRoom.Players.Keys.OrderBy(id => id).ToArray();

        // Pumps the client; throws on its own turn once the game's client shows that turn in dice mode, with no piece walking.
        void Update()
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
            Hashtable content = new Hashtable { { "data", Random.Range(1, 7) }, { "playerId", Client.LocalPlayer.ID } };
            Client.OpRaiseEvent(177, content, true, new RaiseEventOptions { TargetActors = Actors });
        }
    }
}
