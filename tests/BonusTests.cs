using System.Collections.Generic;
using System.Text.RegularExpressions;
using GameMain;
using Xunit;
using static Tests.MainScreenTests;

namespace Tests
{
    /// <summary>
    /// Bonus jobs: super mine, UFO, unlock tips and gates, each played in the Player on its own save.
    /// </summary>
    public class BonusTests
    {
        [Fact]
        public void SuperMineFromThreeFragmentsPaysNineTimesItsIncomeByAd()
        {
            // Four cars on the planet, so that some of them come back with ore within the minute of super mining.
            string data = Seed.Save(("OpenGuide", 0), ("current_car_lv", 10), ("CurrentDebrisCount", 3), ("coin", "0"),
                ("player_info", Seed.Slots(1, 1, 1, 1)));
            List<string> commands = new List<string> { "wait 5" };
            for (int i = 0; i < 4; i++)
            {
                commands.Add("drag " + Main + "/Fuse/pos" + i + " " + Main + "/pos");
            }
            commands.AddRange(new[] { "click " + Main + "/ProgressBar/Debris", "wait 67", "show " + Main + "/SuperMineResultUIForm/Panel",
                "show " + Main + "/Top/Mineral", "click " + Main + "/SuperMineResultUIForm/Panel/AdmobButton" });
            string output = PlayerRun.Play(data, commands.ToArray());
            // Super mining lasts 65 s, then the panel shows what the cars brought in meanwhile; the ad adds nine times that.
            long income = long.Parse(TextOf(output, "Income"));
            long coins = long.Parse(TextOf(output.Substring(output.LastIndexOf("Mineral\n")), "Text"));
            Assert.True(income > 0, output);
            Assert.Equal((coins + 9 * income).ToString(), Seed.Saved(data, "coin"));
        }

        /// <summary>
        /// Taps the UFO's entry, shows its form and takes its "watch ad" reward, the given number of times 5 s apart, closing
        /// the VIP offer whenever it is open.
        /// </summary>
        public static string[] TakeUfos(int tries)
        {
            string ufo = "Canvas/Normal/UFOUIForm(Clone)/Panel";
            List<string> commands = new List<string> { "wait 5" };
            for (int i = 0; i < tries; i++)
            {
                commands.AddRange(new[] { "click " + Main + "/Right/UFOEnter/Panel/Clicked", "wait 1", "show " + ufo, "click " + ufo + "/FreeGetAdmobButton", "wait 4",
                    "click Canvas/PopUp/VIPUIForm(Clone)/bg/CloseBtn" });
            }
            return commands.ToArray();
        }

        [Fact]
        public void UfoComesByItselfAndItsAdButtonPaysTwoMinutesOfTheBestCarsIncome()
        {
            // The UFO comes after 180 to 300 s of play (a boss fight pauses that) and waits 20 s for a tap. The VIP offer,
            // which opens at 300 s and would hold the UFO back, is closed as a player would.
            string data = Seed.Save(("OpenGuide", 0), ("current_car_lv", 10));
            string output = PlayerRun.Play(data, TakeUfos(120));
            // Car level 10 earns 2415 a second: 120 s give 289800 coins, once per UFO taken.
            int ufos = Regex.Matches(output, "MaxCarIncome \"289.8Thousand\"").Count;
            Assert.True(ufos > 0, output);
            Assert.Equal((500 + 289800 * ufos).ToString(), Seed.Saved(data, "coin"));
        }

        [Fact]
        public void MergeUpToTheTaskLevelOpensTheTaskButtonAndItsGuideTip()
        {
            string data = Seed.Save(("OpenGuide", 0), ("current_car_lv", 3),
                ("player_info", Seed.Slots(3, 3)));
            string output = PlayerRun.Play(data, "wait 5", "show " + Main + "/Bottom/Task", "drag " + Main + "/Fuse/pos0 " + Main + "/Fuse/pos1", "wait 3",
                "click Canvas/PopUp/NewCarUIForm(Clone)/bg/CloseBtn", "wait 2", "show " + Main + "/Bottom/Task", "show " + Main + "/SuperMineGuideTip/TaskPanel");
            // Tasks unlock at car level 4: the lock goes and the guide tip tells of it.
            int after = output.LastIndexOf("Task\n");
            int tip = output.LastIndexOf("TaskPanel\n");
            Assert.Contains("Task\n  Lock", output.Substring(0, after));
            Assert.DoesNotContain("Lock", output.Substring(after, tip - after));
            Assert.Equal("Missions have been unlocked", TextOf(output.Substring(tip), "Text"));
        }
    }

    /// <summary>The message box's callbacks, given by the caller in this process.</summary>
    [Collection("Engine")]
    public class BonusEngineTests
    {
        [Fact]
        public void MessageBoxesQueuedShowInTurnAndRunTheChosenCallback()
        {
            const string box = "GameFramework/LauncherUI/MessageBoxUIForm";
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0)), "wait 5");
            string calls = "";
            MessageBoxUIForm.Instance.AddMessageBoxDataAndShow(MessageBoxType.ConfirmCancel, "First", "Go on?",
                o => calls += "confirm " + o + ";", "1", o => calls += "cancel " + o + ";", "1");
            MessageBoxUIForm.Instance.AddMessageBoxDataAndShow(MessageBoxType.Confirm, "Second", "Done", o => calls += "confirm " + o + ";", "2");
            string first = Player.Game.Run("show " + box);
            Player.Game.Run("click " + box + "/MaskMaster/Mask/Mode2/CancleButton");
            Player.Game.Run("wait 1");
            string second = Player.Game.Run("show " + box);
            Player.Game.Run("click " + box + "/MaskMaster/Mask/Mode1/ConfigButton1");
            Assert.Equal("First", TextOf(first, "Title"));
            Assert.Contains("CancleButton", first);
            Assert.Equal("Second", TextOf(second, "Title"));
            Assert.Equal("cancel 1;confirm 2;", calls);
        }
    }
}
