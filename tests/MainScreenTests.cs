using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs of the main screen, each played in the Player on its own save.
    /// </summary>
    public class MainScreenTests
    {
        public const string Main = "Canvas/Normal/MainUIForm(Clone)";

        /// <summary>The text shown on a line of a `show` output that starts with the given name.</summary>
        public static string TextOf(string output, string name)
        {
            Match m = Regex.Match(output, @"^\s*" + Regex.Escape(name) + " \"([^\"]*)\"", RegexOptions.Multiline);
            return m.Success ? m.Groups[1].Value : null;
        }

        [Fact]
        public void StartShowsMainScreenWithStartPurse()
        {
            string output = PlayerRun.PlayFresh("wait 5", "show " + Main + "/Top", "show " + Main + "/Fuse");
            Assert.Contains("HotFix: main scene running", output);
            Assert.Equal("500", TextOf(output, "Text"));
            Assert.Matches(@"pos9", output);
        }

        [Fact]
        public void QuickBuyTakesCoinsDropsABoxThatOpensIntoACar()
        {
            string data = Seed.Save(("OpenGuide", 0));
            string output = PlayerRun.Play(data, "wait 5", "click " + Main + "/Bottom/Buy", "wait 12",
                "show " + Main + "/Top/Mineral", "show " + Main + "/Bottom/Buy", "show " + Main + "/Fuse/pos0");
            Assert.Equal("400", TextOf(output, "Text"));
            Assert.NotEqual("100", TextOf(output, "Price"));
            Assert.Contains("LV:1", output);
        }
    }
}
