// The Player: the console host that plays Unity's part for the game (see ../README.md).
using System;
using System.IO;

namespace Player
{
    public static class Program
    {
        /// <summary>
        /// Starts the game on a data folder (--data DIR, default ./PlayerData) and runs the commands read
        /// from standard input, one a line, printing what each shows. The other options stand in for what the
        /// build or the device would set: --admob NETWORK (the ad network the hot-fix build is made with).
        /// --update-server DIR: resources update from that folder, standing in for the update server (the build is
        /// then made without editor resource mode); --network wifi|carrier|none: the device's network.
        /// </summary>
        public static int Main(string[] args)
        {
            string data = "PlayerData";
            for (int i = 0; i + 1 < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--data":
                        data = args[i + 1];
                        break;
                    case "--admob":
                        HotFix.HotFixEntry.m_admobType = (GameMain.CurrentAdmobType)Enum.Parse(typeof(GameMain.CurrentAdmobType), args[i + 1]);
                        break;
                    case "--update-server":
                        Scenes.UpdateServer = Path.GetFullPath(args[i + 1]);
                        break;
                    case "--network":
                        UnityEngine.EngineHost.SetInternetReachability(args[i + 1] == "none" ? UnityEngine.NetworkReachability.NotReachable
                            : args[i + 1] == "carrier" ? UnityEngine.NetworkReachability.ReachableViaCarrierDataNetwork
                            : UnityEngine.NetworkReachability.ReachableViaLocalAreaNetwork);
                        break;
                }
            }
            Game.Start(Path.GetFullPath(data));
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string output = Game.Run(line);
                if (output.Length > 0)
                {
                    Console.WriteLine(output);
                }
                if (Game.Quitted)
                {
                    return 0;
                }
            }
            Game.Run("quit");
            return 0;
        }
    }
}
