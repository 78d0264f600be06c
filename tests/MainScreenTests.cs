/*
 * Each test runs the Player through PlayerRun, mostly on a save made by Seed.Save with OpenGuide
 * at 0. It sends text commands (wait, click, drag, show) and checks the printed output or the
 * values Seed.Saved reads back from that save. TextOf takes the quoted text from show output. When
 * several shown objects have a Text line, tests first cut the output after the last wanted name
 * with LastIndexOf. Some tests run the Player twice on one save directory, so the second start
 * sees what the first one stored.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs of the main screen, each played in the Player on its own save.
    /// </summary>
    public class MainScreenTests
    {
        /// <summary>
        /// The path prefix of the main form, shared with the other test classes through their
        /// static import.
        /// </summary>
        public const string Main = "Canvas/Normal/MainUIForm(Clone)";

        /// <summary>The text shown on the first line of a `show` output that starts with the given name.</summary>
        public static string TextOf(string output, string name)
        {
            // The Multiline anchor and \s* allow for indented lines, and the first matching line
            // wins. For example, `  Text "500"` with name Text gives 500. A line `  AddText "x"`
            // does not match name Text, because the name must follow the indent directly. With no
            // match the result is null.
            Match m = Regex.Match(output, @"^\s*" + Regex.Escape(name) + " \"([^\"]*)\"", RegexOptions.Multiline);
            return m.Success ? m.Groups[1].Value : null;
        }

        [Fact]
        public void StartShowsMainScreenWithStartPurse()
        {
            string output = PlayerRun.PlayFresh("wait 5", "show " + Main + "/Top", "show " + Main + "/Fuse");
            Assert.Contains("热更新层启动", output);
            Assert.Contains("HotFix: main scene running", output);
            // Top is shown before Fuse, so the first Text line is the purse, which holds 500 on a
            // fresh start.
            Assert.Equal("500", TextOf(output, "Text"));
            Assert.Contains("pos9", output);
        }

        [Fact]
        public void QuickBuyTakesCoinsDropsABoxThatOpensIntoACar()
        {
            string data = Seed.Save(("OpenGuide", 0));
            string output = PlayerRun.Play(data, "wait 5", "click " + Main + "/Bottom/Buy", "wait 12",
                "show " + Main + "/Top/Mineral", "show " + Main + "/Bottom/Buy", "show " + Main + "/Fuse/pos0");
            // After one quick buy the purse falls from 500 to 400, and the buy button then shows
            // the next price, 110.
            Assert.Equal("400", TextOf(output, "Text"));
            Assert.Equal("110", TextOf(output, "Price"));
            Assert.Contains("LV:1", output);
        }

        [Fact]
        public void DeployedCarAndCoinsComeBackOnTheNextStart()
        {
            string data = Seed.Save(("OpenGuide", 0));
            // The first run buys and deploys a car and then quits. The second run on the same data
            // directory shows what was saved.
            PlayerRun.Play(data, "wait 5", "click " + Main + "/Bottom/Buy", "wait 12", "drag " + Main + "/Fuse/pos0 " + Main + "/pos", "wait 2");
            string output = PlayerRun.Play(data, "wait 5", "show " + Main + "/Top/Mineral", "show " + Main + "/Preview");
            Assert.Contains("car0", output);
            // 500 less the car's 100, plus what the deployed car earned since (more when the second start is late).
            Assert.InRange(int.Parse(TextOf(output, "Text")), 400, 499);
        }

        [Fact]
        public void MergingTwoEqualCarsMakesTheNextLevelAndOpensNewCarForm()
        {
            string data = Seed.Save(("OpenGuide", 0));
            string output = PlayerRun.Play(data, "wait 5", "click " + Main + "/Bottom/Buy", "wait 1", "click " + Main + "/Bottom/Buy",
                "wait 12", "drag " + Main + "/Fuse/pos0 " + Main + "/Fuse/pos1", "wait 3", "show " + Main + "/Fuse/pos1", "show Canvas/PopUp");
            Assert.Contains("LV:2", output);
            Assert.Contains("NewCarUIForm(Clone)", output);
        }

        [Fact]
        public void CarDroppedOnTrashIsSold()
        {
            string data = Seed.Save(("OpenGuide", 0));
            string output = PlayerRun.Play(data, "wait 5", "click " + Main + "/Bottom/Buy", "wait 12",
                "drag " + Main + "/Fuse/pos0 " + Main + "/Trash", "wait 2", "show " + Main + "/Top/Mineral");
            // The 400 left after the purchase plus 25 for the sold car gives 425.
            Assert.Equal("425", TextOf(output, "Text"));
        }

        [Fact]
        public void DeployedCarEarnsCoinsAsTimePasses()
        {
            string data = Seed.Save(("OpenGuide", 0));
            string output = PlayerRun.Play(data, "wait 5", "click " + Main + "/Bottom/Buy", "wait 12",
                "drag " + Main + "/Fuse/pos0 " + Main + "/pos", "wait 300", "show " + Main + "/Top/Mineral");
            // The car bought for 100 leaves 400, so any amount above that is income from the 300 s
            // of driving.
            Assert.True(double.Parse(TextOf(output, "Text")) > 400, output);
        }

        [Fact]
        public void OfflineIncomeIsOfferedOnReturn()
        {
            string data = Seed.Save(("OpenGuide", 0));
            PlayerRun.Play(data, "wait 5", "click " + Main + "/Bottom/Buy", "wait 12", "drag " + Main + "/Fuse/pos0 " + Main + "/pos", "wait 2");
            // The stored off_line value is a string, so it is parsed as a long, moved back 3600,
            // and written back as a string. The next start then finds the last session an hour
            // earlier.
            string prefs = Path.Combine(data, "PlayerPrefs.json");
            JsonNode save = JsonNode.Parse(File.ReadAllText(prefs));
            save["off_line"]["value"] = (long.Parse((string)save["off_line"]["value"]) - 3600).ToString();
            File.WriteAllText(prefs, save.ToJsonString());
            string output = PlayerRun.Play(data, "wait 5", "show Canvas/PopUp", "click Canvas/PopUp/BackUIForm(Clone)/bg/CloseBtn",
                "wait 2", "show " + Main + "/Top/Mineral");
            Assert.Contains("BackUIForm(Clone)", output);
            Assert.NotNull(TextOf(output, "AddText"));
            // An hour at 2/s is shown as 7.2Thousand and paid once: 402 + 7.2Thousand.
            Assert.Equal("7.2Thousand", TextOf(output, "AddText"));
            // Cutting the output at the last Mineral skips any earlier Text lines. The purse reads
            // 402 + 7200 = 7602, shown starting with 7.6.
            Assert.StartsWith("7.6", TextOf(output.Substring(output.LastIndexOf("Mineral\n")), "Text"));
        }
    }
}
