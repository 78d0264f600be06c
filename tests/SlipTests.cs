using System;
using System.Collections.Generic;
using System.Threading;
using GameMain;
using Xunit;
using static Tests.MainScreenTests;

namespace Tests
{
    /// <summary>
    /// The slips of the jobs' paths (issue [slips]), each played on the running game in this process and
    /// checked on the game's own state.
    /// </summary>
    [Collection("Engine")]
    public class SlipTests
    {
        [Fact]
        public void SignInIsOpenOnAnyLaterDateAfterAClaimOnThe31st()
        {
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0), ("Year", DateTime.Now.Year - 1), ("Month", 1), ("Day", 31)), "wait 5");
            Assert.True(GameControl.Instance.IsSign());
        }

        [Fact]
        public void SignInAfterTheSeventhDayStartsAgainAtTheFirst()
        {
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0), ("days", 7)), "wait 5", "click " + Main + "/Right/Daily", "wait 1",
                "click Canvas/PopUp/SignUIForm(Clone)/bg/ClaimBtn", "wait 2");
            Assert.Equal(1, ArchiveManager.Days);
        }

        [Fact]
        public void TimeIncomePrizeCountsThreeZerosAUnitAndTheTopCar()
        {
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0), ("TimeProp", "10")), "wait 5");
            // Level 10 earns 2415 a second: "2.4|Thousand" times 60 s.
            Assert.Equal("144000", TimePropManager.Instance.TimePropIncome(60));
            TimePropManager.Instance.AddCar(60);
            TimePropManager.Instance.RemoveCar(10);
            // Level 60 earns 3191 and 17 zeros a second: "319.1|Trillion" times 10 s.
            Assert.Equal("3191" + new string('0', 18), TimePropManager.Instance.TimePropIncome(10));
        }

        [Fact]
        public void TimeTextCarriesAFullMinuteAndAFullHour()
        {
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0)));
            Assert.Equal("00:01:00", GameEntry.OtherData.GetHMSTime(60));
            Assert.Equal("01:00:00", GameEntry.OtherData.GetHMSTime(3600));
        }

        [Fact]
        public void PendingBoxesDropAtTheTopCarLevel()
        {
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0), ("current_car_lv", 60), ("GiveBox", 1)), "wait 5");
            BoxControl.Instance.GiveBox();
            Assert.Equal(0, ArchiveManager.GiveBox);
            Assert.NotNull(MainUIForm.Current.fuseList[0].Find("BoxBuy"));
        }

        [Fact]
        public void IncomeRateShowsTheBuffOfTheProductionTechnologyLevel()
        {
            string tech = "{\"Type\":1.0,\"Level\":1.0,\"BaseLevel\":1.0,\"Name\":\"Production ratio\",\"Description\":\"Income of every mine cart +5%\",\"Buff\":500.0,\"Consume\":1382.0,\"IncomeUnit\":\"\"}\n"
                + "{\"Type\":2.0,\"Level\":0.0,\"BaseLevel\":1.0,\"Name\":\"Offline income\",\"Description\":\"Offline income +0%\",\"Buff\":0.0,\"Consume\":100.0,\"IncomeUnit\":\"\"}\n"
                + "{\"Type\":3.0,\"Level\":0.0,\"BaseLevel\":1.0,\"Name\":\"Super mine profit\",\"Description\":\"Super mine income +0%\",\"Buff\":0.0,\"Consume\":100.0,\"IncomeUnit\":\"\"}\n";
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0), ("TechnologySys", tech)), "wait 5");
            MainUIForm.Current.UpdateIncomeInfo();
            Assert.Equal("1.05", MainUIForm.Current.incomeText.text);
        }

        [Fact]
        public void RewardWindowKeepsTheDiamondText()
        {
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0)), "wait 5");
            MainUIForm.Current.OpenGetView(1, 50);
            Player.Game.Run("wait 1");
            Assert.Equal(string.Format(CustomParseLanguage.GetLanguage("Congratulations on getting {0} diamonds"), 50), GetUIForm.Current.describeText.text);
        }

        [Fact]
        public void BaseUpgradeRefusedByTechnologyKeepsTheCoins()
        {
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0), ("coin", "100000000")), "wait 5");
            EventMgr.Ins.DispatchCoreEvent(EventID.EID_BasesystemUpgrade, new object[] { 1 });
            Assert.Equal("100000000", ArchiveManager.Coin);
        }

        [Fact]
        public void BaseUpgradeMovesToTheNextRowAndLeavesTheTable()
        {
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0)), "wait 5");
            EventMgr.Ins.DispatchCoreEvent(EventID.EID_BasesystemUpgradeSucceed, new object[0]);
            Assert.Equal(2, BaseSystem.Instance.currentBaseLv);
            Assert.Equal(1, (int)BaseSystem.Instance.BaseDataConfigInfo[0].BaseLevel);
        }

        [Fact]
        public void TimerRunsItsEndWhenALateTickPassesZero()
        {
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0)), "wait 5");
            bool ended = false;
            TimerCtrl.Instance.CreateTimer("slip_timer", 1, endEvent: t => ended = true);
            // The clock moves on past the end before the next tick, as when the game was paused.
            Thread.Sleep(2100);
            Player.Game.Run("wait 1.5");
            Assert.True(ended);
        }

        [Fact]
        public void UfoWatchAdButtonAsksForTheAd()
        {
            PlayerRun.PlayHere(new[] { "--admob", "GoogleAdmob" }, Seed.Save(("OpenGuide", 0)), "wait 5");
            List<object> asked = new List<object>();
            GameEntry.Event.Subscribe(GoogleAdmobCustomEvent.EventId, (sender, e) => asked.Add(((GoogleAdmobCustomEvent)e).UserData));
            UFOUIForm.OpenThisUIForm();
            Player.Game.Run("wait 1");
            UFOUIForm.Instance.m_btnFreeGetAdmob.onClick.Invoke();
            Player.Game.Run("wait 1");
            Assert.Contains("OnClickedRewardBasedVideoAdmobUFOButton", asked);
        }

        [Fact]
        public void GuidedWheelSpinLeavesTheFreeSpinsWorking()
        {
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0), ("current_car_lv", 10)), "wait 5");
            SuperMineGuideTip.Instance.ShowOrHideGuideTip(true, null, MainMenuGuideType.TurnTable);
            Assert.True(SuperMineGuideTip.Instance.IsTurnTableGuide);
            string form = "Canvas/PopUp/TurntableUIForm(Clone)/bg/";
            foreach (string command in new[] { "wait 1", "click " + Main + "/Right/Turntable", "wait 1", "click " + form + "AdmobBtn", "wait 5",
                "click " + form + "FreeBtn", "wait 5" })
            {
                Player.Game.Run(command);
            }
            // The guided spin ran (it ends the guide), then the free spin took one of the three.
            Assert.False(SuperMineGuideTip.Instance.IsTurnTableGuide);
            Assert.Equal(2, ArchiveManager.TurntableCount);
        }
    }

    /// <summary>The slips that show on screen, played in the Player.</summary>
    public class SlipPlayTests
    {
        [Fact]
        public void CappedCarDroppedOnACappedCarGoesBackToItsLockedSlotWhenNoOtherIsFree()
        {
            // Ten full slots; merging the two level-14 cars locks slot 1 for a second and a pending box fills slot 0.
            string cars = "[{\"lv\":14,\"pos\":0},{\"lv\":14,\"pos\":1},{\"lv\":15,\"pos\":2}";
            for (int i = 3; i < 10; i++)
            {
                cars += ",{\"lv\":" + i + ",\"pos\":" + i + "}";
            }
            string info = "{\"cars\":" + cars + "],\"carUp\":[],\"boxes\":[],\"lockCount\":10}";
            string data = Seed.Save(("OpenGuide", 0), ("current_car_lv", 15), ("GiveBox", 1), ("player_info", info));
            string fuse = Main + "/Fuse/";
            string output = PlayerRun.Play(data, "wait 5", "drag " + fuse + "pos0 " + fuse + "pos1", "drag " + fuse + "pos1 " + fuse + "pos2",
                "wait 2", "show " + fuse + "pos1");
            Assert.DoesNotContain("矿车拖拽发生异常", output);
            Assert.Contains("harvester(Clone) [15]", output.Substring(output.LastIndexOf("pos1\n")));
        }
    }
}
