using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Tests.MainScreenTests;

namespace Tests
{
    /// <summary>
    /// Jobs that start by themselves or from a key: gift boxes, tutorial, base screen, boss battle and its results.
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
        public void RareBoxOpensForDiamondsIntoACarAboveTheTopLevel()
        {
            string data = Seed.Save(("OpenGuide", 0), ("current_car_lv", 10), ("coin", "500"), ("diamonds", 5000));
            // The editor key S drops a rare box; a tap offers it in UpCarUIForm.
            string output = PlayerRun.Play(data, "wait 5", "key S", "wait 3", "click " + Main + "/Fuse/pos0/BoxRare", "wait 1",
                "click Canvas/PopUp/UpCarUIForm(Clone)/Bg/DiamondBtn", "wait 4", "show " + Main + "/Fuse/pos0");
            Assert.Contains("harvester(Clone) [11]", output);
            Assert.Equal("4960", Seed.Saved(data, "diamonds"));
        }

        [Fact]
        public void BaseScreenUpgradesTheTechnologiesAndThenTheBase()
        {
            string data = Seed.Rich();
            const string Form = "Canvas/PopUp/BaseViewUIForm(Clone)/";
            // The base needs each of the three technologies at level 5, then its upgrade time (60 s), then a landing.
            string[] techs = Enumerable.Range(0, 15).SelectMany(i => new[] { "click " + Form + "SkillView/Skill" + i / 5 + "/UpBtn", "wait 0.5" }).ToArray();
            string output = PlayerRun.Play(data, new[] { "wait 5", "click " + Main + "/Bottom/Skill", "wait 2" }.Concat(techs)
                .Concat(new[] { "show " + Form + "SkillView", "show " + Main + "/Bottom/Skill", "click " + Form + "AllBtn/UpgradeBtn", "wait 61", "click " + Form + "LandingBtn", "wait 3" }).ToArray());
            Assert.Equal(3, Regex.Matches(output, "Name \"5\"").Count);
            // With the technologies at their cap and the base upgrade affordable, the skill button shows its warning.
            Assert.Contains("Skill\n  Warning", output);
            // The base save written on quit.
            Assert.Contains("\"BaseLevel\":2.0", output);
        }

        private const string Boss = "BossBattleUIForm/Panel/Challenge/ChallengeButton";
        private const string Result = "Canvas/Normal/BossBattleResultUIForm(Clone)/Panel/";

        /// <summary>Enters boss One by its editor key, starts the fight and wins it by the editor key T.</summary>
        private static string WinBoss(string data, params string[] afterChest)
        {
            string[] start = { "wait 5", "key Alpha1", "wait 8", "click " + Boss, "wait 1", "key T", "wait 2",
                "click Canvas/PopUp/GameWinUIForm(Clone)/ChooseWindow/ChooseItem1", "wait 4" };
            return PlayerRun.Play(data, start.Concat(afterChest).Append("wait 6").ToArray());
        }

        [Fact]
        public void BossWinCreditsTheChosenChestAndAFragmentOnClose()
        {
            string data = Seed.Save(("OpenGuide", 0), ("current_car_lv", 10));
            string output = WinBoss(data, "show " + Result + "Rewards", "click " + Result + "CloseButton");
            Assert.Contains("加载场景：Boss_0", output);
            Assert.Contains("卸载场景：Boss_0", output);
            // The chosen chest is the one shown without a mask: diamonds, or coins of the top car's income; only it is paid.
            Match chosen = Regex.Match(output, @"Reward[123]\n *Reward\d \[ui_common_icon_(coin|diamond)200\]\n *Number ""x ([\d.]+)(Thousand)?""\n(?! *Mask)");
            long value = (long)(decimal.Parse(chosen.Groups[2].Value) * (chosen.Groups[3].Success ? 1000 : 1));
            Assert.Single(Regex.Matches(output, "添加(金币|钻石)"));
            Assert.Equal(chosen.Groups[1].Value == "coin" ? (500 + value).ToString() : "500", Seed.Saved(data, "coin"));
            Assert.Equal(chosen.Groups[1].Value == "diamond" ? (50 + value).ToString() : "50", Seed.Saved(data, "diamonds"));
            Assert.Equal("1", Seed.Saved(data, "CurrentDebrisCount"));
        }

        [Fact]
        public void BossWinAdCreditsAllThreeChests()
        {
            string data = Seed.Save(("OpenGuide", 0), ("current_car_lv", 10));
            string output = WinBoss(data, "click " + Result + "AdmobButton", "wait 2", "click " + Result + "CloseButton");
            Assert.Equal(3, Regex.Matches(output, "添加(金币|钻石)").Count);
        }
    }

    /// <summary>Jobs that need a field set or read in this process: a car's trip, the win form's place.</summary>
    [Collection("Engine")]
    public class FeatureEngineTests
    {
        [Fact]
        public void CarSentToATowerInTheMiddleOfATripGoesThere()
        {
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0), ("player_info", Seed.Slots(1))), "wait 5", "drag " + Main + "/Fuse/pos0 " + Main + "/pos");
            CarController car = UnityEngine.Object.FindObjectOfType<CarController>();
            List<PointNode> towers = TotalPointNodes.Instance.TowerList;
            // The car reaches a tower and sets off for another; it is sent back to the one it just left.
            for (int i = 0; i < 1200 && !towers.Contains(car.CurrentPoint); i++) Player.Game.Run("wait 0.1");
            PointNode left = car.CurrentPoint;
            for (int i = 0; i < 1200 && towers.Contains(car.CurrentPoint); i++) Player.Game.Run("wait 0.1");
            car.PointNumber = towers.IndexOf(left);
            car.m_GoToTower = true;
            for (int i = 0; i < 1200 && !towers.Contains(car.CurrentPoint); i++) Player.Game.Run("wait 0.1");
            Assert.Same(left, car.CurrentPoint);
        }

        [Fact]
        public void WinFormShownTwiceInARowStaysOnScreen()
        {
            // The editor key T opens the win form; a second show comes within the first one's 0.2 s off-screen wait.
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0), ("current_car_lv", 10)), "wait 5", "key T", "key T", "wait 1");
            Assert.NotEqual(new UnityEngine.Vector3(1000, 1000, 0), GameWinUIForm.Current.transform.position);
        }
    }
}
