// Start of the game on .NET: dotnet run --project host -- [--menu 3d|ugui|ngui | --online appwarp [--invite] | --online photon] --players N --names A B ... [--max-frames F] [--log]
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    static class Program
    {
        const string Usage = "usage: [--menu 3d|ugui|ngui | --online appwarp [--invite] | --online photon] --players N (1-4, 1 plays the BOT; online 2-4) --names A B ... [--max-frames F] [--log]";

        /// <summary>
        /// Parses the arguments, rejects bad ones with exit code 2, starts an offline or online
        /// game, then plays it. It returns 1 if no game over comes within the frame limit and 0
        /// when one does.
        /// </summary>
        static int Main(string[] args)
        {
            // Defaults when the flags are absent: two players, 200000 frames, the 3D menu,
            // offline, no names.
            int players = 2, maxFrames = 200000;
            bool log = false, invite = false;
            string menu = "3d", online = null;
            List<string> names = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    // The when guard needs a following integer. A missing or non-numeric value
                    // fails the guard, so the argument falls through to default and the usage
                    // error.
                    case "--players" when i + 1 < args.Length && int.TryParse(args[i + 1], out players):
                        i++;
                        break;
                    case "--max-frames" when i + 1 < args.Length && int.TryParse(args[i + 1], out maxFrames):
                        i++;
                        break;
                    case "--names":
                        // Collects every following argument until one starts with "--". A name
                        // beginning with "--" therefore cannot be given, and "--names" alone
                        // leaves the list empty.
                        while (i + 1 < args.Length && !args[i + 1].StartsWith("--"))
                            names.Add(args[++i]);
                        break;
                    // Only the three known menus match; any other value, or none, falls through to
                    // the usage error.
                    case "--menu" when i + 1 < args.Length && (args[i + 1] == "3d" || args[i + 1] == "ugui" || args[i + 1] == "ngui"):
                        menu = args[++i];
                        break;
                    case "--online" when i + 1 < args.Length && (args[i + 1] == "appwarp" || args[i + 1] == "photon"):
                        online = args[++i];
                        break;
                    case "--invite":
                        invite = true;
                        break;
                    case "--log":
                        log = true;
                        break;
                    // Any unknown flag, or a known flag whose value failed its guard, prints usage
                    // and exits with 2.
                    default:
                        Console.Error.WriteLine(Usage);
                        return 2;
                }
            }
            // Offline allows 1 to 4 players and online 2 to 4. For example, "--online photon
            // --players 1" fails because 1 < 2.
            if (players < (online == null ? 1 : 2) || players > 4)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }

            Debug.LogToConsole = log;
            Player player = new Player(Console.WriteLine);
            // An online choice ignores --menu, since each online path registers its own menu.
            // --invite only has an effect with appwarp.
            if (online != null)
                if (online == "appwarp")
                    StartAppWarp(player, players, names, invite);
                else
                    StartPhoton(player, players, names);
            else
            {
                // The scene must be registered with the same menu that StartGame then drives.
                SceneSetup.Register(menu);
                player.StartGame(menu, players, names);
                // Names is enumerated here, after the game has started, so it reads the names the
                // game panel shows.
                Console.WriteLine(players == 1 ? $"{Name(0)} plays against the BOT" : "Players: " + string.Join(", ", Names(players)));
            }
            bool done = player.PlayToEnd(maxFrames);
            // Preferences are saved whether or not the game reached its end, before the exit code
            // is chosen.
            PlayerPrefs.Save();
            if (!done)
            {
                Console.Error.WriteLine($"error: no game over within {maxFrames} frames ({Player.State()})");
                return 1;
            }
            return 0;
        }

        // --online appwarp: the game's client (the first name) goes through the NGUI menu, over the game scene; the players in turn order.
        static void StartAppWarp(Player player, int players, List<string> names, bool invite)
        {
            // AppWarp always goes through the NGUI menu, whatever --menu said.
            SceneSetup.Register("ngui");
            player.StartAppWarp(players, names, invite);
            Console.WriteLine($"AppWarp room {Network.roomId}" + (invite ? " (invited)" : "") + ": " + string.Join(", ", GameManager.Instance.Players.ConvertAll(p => p.name)));
        }

        // The game's client is the first name, through the uGUI menu; the other names are the host's scripted users.
        static void StartPhoton(Player player, int players, List<string> names)
        {
            // Photon always goes through the uGUI menu.
            SceneSetup.Register("ugui");
            player.StartPhoton(players, names);
            Console.WriteLine($"Photon room {PhotonManager.Instance.GameInstance.CurrentRoom.Name}, players in turn order: "
                + string.Join(", ", GameManager.Instance.Players.ConvertAll(p => p.name)));
        }

        /// <summary>
        /// Reads the i-th player's name label on the game panel. An i past its totalPlayers throws.
        /// </summary>
        static string Name(int i) => UIManager2.instance.gamePlayPanel.totalPlayers[i].playerName.text;

        /// <summary>
        /// Lazy: each name is read only when the sequence is enumerated.
        /// </summary>
        static IEnumerable<string> Names(int n)
        {
            for (int i = 0; i < n; i++)
                yield return Name(i);
        }
    }
}
