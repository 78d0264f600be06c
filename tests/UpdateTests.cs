/*
 * Each test writes a server folder with Server, runs the Player through PlayerRun.Play with a data
 * folder and a script of wait, show and click steps, then checks the printed output with TextOf or
 * the data folder's files. The first test reuses its data folder across two runs, so the second
 * start sees what the first downloaded.
 */
using System.IO;
using Xunit;
using static Tests.MainScreenTests;

namespace Tests
{
    /// <summary>
    /// The resource update, played in the Player on a folder standing in for the update server (--update-server)
    /// and on the device's network (--network).
    /// </summary>
    public class UpdateTests
    {
        private const string Box = "GameFramework/LauncherUI/MessageBoxUIForm/MaskMaster/Mask/";
        /// <summary>
        /// A version line is a file name, its byte length and a third field; 6 and 3000 match the
        /// contents Server writes.
        /// </summary>
        internal const string A = "a.txt 6 5891b5b5";
        internal const string B = "b.bytes 3000 c81ca5ed";

        /// <summary>A server folder holding a.txt and b.bytes and a version list of these lines.</summary>
        internal static string Server(params string[] versions)
        {
            string server = PlayerRun.NewData();
            File.WriteAllText(Path.Combine(server, "a.txt"), "hello\n");
            File.WriteAllText(Path.Combine(server, "b.bytes"), new string('0', 3000));
            // Each argument becomes one line, so a name listed here but never written to the
            // folder is absent from the server.
            File.WriteAllLines(Path.Combine(server, "version.txt"), versions);
            return server;
        }

        [Fact]
        public void UpdateShowsProgressThenMainScreenAndTheNextStartUpdatesNothing()
        {
            string server = Server(A, B);
            string data = Seed.Save(("OpenGuide", 0));
            // The 0.23 second wait catches the update screen after a.txt but before b.bytes has
            // arrived.
            string output = PlayerRun.Play(new[] { "--update-server", server }, data, "wait 0.23",
                "show GameFramework/LauncherUI/UpdateResourcesUIForm", "wait 5", "show " + Main + "/Top/Mineral");
            // The total is 6 + 3000 = 3006 bytes, and 3006 / 1024 ≈ 2.94 KB; 6 / 3006 ≈ 0.2 %
            // done.
            Assert.Equal("6.00 B / 2.94 KB", TextOf(output, "Size"));
            Assert.Equal("0.2 %", TextOf(output, "Updated"));
            Assert.Equal("500", TextOf(output, "Text"));
            Assert.Equal(new string('0', 3000), File.ReadAllText(Path.Combine(data, "b.bytes")));

            // The server no longer lists b.bytes: the next start removes it and updates nothing.
            File.WriteAllLines(Path.Combine(server, "version.txt"), new[] { A });
            output = PlayerRun.Play(new[] { "--update-server", server }, data, "wait 5", "show " + Main + "/Top/Mineral");
            Assert.Contains("是否需要更新？False，移除旧资源数量1，需要更新资源数量0", output);
            Assert.False(File.Exists(Path.Combine(data, "b.bytes")));
            Assert.Equal("500", TextOf(output, "Text"));
        }

        [Fact]
        public void OnMobileDataTheGameAsksFirstCancelQuitsAndOkUpdates()
        {
            string[] options = { "--update-server", Server(A, B), "--network", "carrier" };
            // A fresh data folder makes every resource new, so on the carrier network the box asks
            // before downloading.
            string output = PlayerRun.Play(options, PlayerRun.NewData(), "wait 1", "show " + Box + "Title",
                "click " + Box + "Mode2/CancleButton", "wait 1", "show GameFramework");
            Assert.Equal("Update", TextOf(output, "Title"));
            Assert.Contains("Application.Quit()", output);
            // After cancelling, no GameFramework object is left active besides the quit call.
            Assert.Contains("no active object at GameFramework", output);

            output = PlayerRun.Play(options, PlayerRun.NewData(), "wait 1", "click " + Box + "Mode2/ConfigButton2", "wait 5",
                "show " + Main + "/Top/Mineral");
            Assert.Contains("更新资源成功：b.bytes", output);
            Assert.Equal("500", TextOf(output, "Text"));
        }

        [Fact]
        public void AResourceMissingFromTheServerEndsInTheFailureBoxWhoseOkQuits()
        {
            // c.txt is listed but never written, so its download cannot succeed.
            string output = PlayerRun.Play(new[] { "--update-server", Server(A, "c.txt 4 0123abcd") }, PlayerRun.NewData(),
                "wait 1", "show " + Box + "Message", "click " + Box + "Mode1/ConfigButton1", "wait 1");
            Assert.Contains("retry count '3'", output);
            Assert.Equal("The update could not be downloaded. The game will close.", TextOf(output, "Message"));
            Assert.Contains("Application.Quit()", output);
        }
    }
}
