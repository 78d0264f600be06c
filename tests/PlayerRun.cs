using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Tests
{
    /// <summary>
    /// Runs the Player as its own process on a data folder, pipes commands into it and returns what it printed.
    /// Every test plays the game as it is joined, through the same host that `dotnet run --project Player` starts.
    /// </summary>
    public static class PlayerRun
    {
        /// <summary>A new, empty data folder: a fresh save.</summary>
        public static string NewData()
        {
            string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Play(string data, params string[] commands)
        {
            return Play(new string[0], data, commands);
        }

        /// <summary>Plays the commands with the Player started with these options (e.g. "--admob", "GoogleAdmob").</summary>
        public static string Play(string[] options, string data, params string[] commands)
        {
            ProcessStartInfo info = new ProcessStartInfo("dotnet")
            {
                WorkingDirectory = Player.Game.ProjectRoot,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            info.ArgumentList.Add(typeof(Player.Program).Assembly.Location);
            info.ArgumentList.Add("--data");
            info.ArgumentList.Add(data);
            foreach (string option in options)
            {
                info.ArgumentList.Add(option);
            }
            using (Process process = Process.Start(info))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEndAsync();
                foreach (string command in commands)
                {
                    process.StandardInput.WriteLine(command);
                }
                process.StandardInput.WriteLine("quit");
                process.StandardInput.Close();
                if (!process.WaitForExit(240000))
                {
                    process.Kill(true);
                }
                return output.Result + error.Result;
            }
        }

        private static readonly List<object> s_Games = new List<object>();

        /// <summary>
        /// Starts the game in this process (for a test that sets a field the Player has no setting for) and runs
        /// the commands. Each game's hot-fix component is kept alive: the hot-fix's ad helpers unsubscribe in
        /// their finalizers, which would otherwise run against the next game's events and throw on the finalizer
        /// thread, ending the test process (Unity's runtime only logs such an exception).
        /// </summary>
        public static void PlayHere(string data, params string[] commands)
        {
            PlayHere(new string[0], data, commands);
        }

        /// <summary>Plays the commands in this process with the Player's start options.</summary>
        public static void PlayHere(string[] options, string data, params string[] commands)
        {
            Player.Game.Start(data, options);
            s_Games.Add(GameMain.GameEntry.MyHotFixComponent);
            foreach (string command in commands)
            {
                Player.Game.Run(command);
            }
        }

        /// <summary>Plays the commands on a fresh save.</summary>
        public static string PlayFresh(params string[] commands)
        {
            return Play(NewData(), commands);
        }
    }
}
