// The Player: the console host that plays Unity's part for the game (see ../README.md).
using System;
using System.IO;

namespace Player
{
    public static class Program
    {
        /// <summary>
        /// Starts the game on a data folder (--data DIR, default ./PlayerData) with the other options (see
        /// Game.Start) and runs the commands read from standard input, one a line, printing what each shows.
        /// </summary>
        public static int Main(string[] args)
        {
            string data = "PlayerData";
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--data")
                {
                    data = args[i + 1];
                }
            }
            Game.Start(Path.GetFullPath(data), args);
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
