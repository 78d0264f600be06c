using Xunit;
using static Tests.MainScreenTests;

namespace Tests
{
    /// <summary>
    /// Jobs that start by themselves or from a key: gift boxes, tutorial, base screen, boss results, push.
    /// </summary>
    public class FeatureTests
    {
        [Fact]
        public void TutorialStartsOnAFreshSave()
        {
            string output = PlayerRun.PlayFresh("wait 5", "show Canvas/PopUp", "show Canvas");
            Assert.Contains("GuideUIForm(Clone)", output);
            Assert.Contains("SendNotification", output);
        }

        [Fact]
        public void GiftBoxDropsAndOpensIntoACar()
        {
            string output = PlayerRun.Play(Seed.Save(("OpenGuide", 0)), "wait 70", "show " + Main + "/Fuse", "show " + Main + "/Top/Mineral");
            // A gift box gives its GiveLv car (1), or one level more with the LvUp1 chance.
            Assert.Matches("LV:[12]\"", output);
            Assert.Equal("500", TextOf(output.Substring(output.LastIndexOf("Mineral\n")), "Text"));
        }

        [Fact]
        public void BaseScreenUpgradesATechnology()
        {
            string data = Seed.Save(("OpenGuide", 0), ("coin", "100000000"), ("diamonds", 5000), ("current_car_lv", 10));
            string output = PlayerRun.Play(data, "wait 5", "click " + Main + "/Bottom/Skill", "wait 2", "show Canvas/PopUp");
            Assert.Contains("BaseViewUIForm(Clone)", output);
        }

        [Fact]
        public void EditorKeyTOpensTheBossWinWindow()
        {
            string data = Seed.Save(("OpenGuide", 0), ("current_car_lv", 10));
            string output = PlayerRun.Play(data, "wait 5", "key T", "wait 2", "show Canvas/PopUp");
            Assert.Contains("GameWinUIForm(Clone)", output);
        }
    }
}
