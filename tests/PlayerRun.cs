using System;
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
            ProcessStartInfo info = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            info.ArgumentList.Add(typeof(Player.Program).Assembly.Location);
            info.ArgumentList.Add("--data");
            info.ArgumentList.Add(data);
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

        /// <summary>Plays the commands on a fresh save.</summary>
        public static string PlayFresh(params string[] commands)
        {
            return Play(NewData(), commands);
        }
    }
}
