/*
 * Each SlipTests test starts the game inside the test process with PlayerRun.PlayHere, then calls
 * the game's singletons directly (GameControl, TimePropManager, MainUIForm, TimerCtrl, EventMgr
 * and others) and checks their state rather than printed text. Player.Game.Run advances that
 * in-process game one command at a time, so calls and waits can be interleaved. The "Engine"
 * collection keeps these xUnit tests from running in parallel, since each PlayHere starts a new
 * game in the same process. SlipPlayTests instead plays in the separate Player process and reads
 * its output or saved prefs. UfoWatchAdButtonAsksForTheAd and
 * TurntableAdSpinWithNoFreeSpinsLeftSpinsOnce start the Player with the "--admob" option.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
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
        /// <summary>
        /// The last claim is saved as the 31st of January of last year; any later date must count
        /// as a new day.
        /// </summary>
        [Fact]
        public void SignInIsOpenOnAnyLaterDateAfterAClaimOnThe31st()
        {
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0), ("Year", DateTime.Now.Year - 1), ("Month", 1), ("Day", 31)), "wait 5");
            Assert.True(GameControl.Instance.IsSign());
        }

        [Fact]
        public void SignInAfterTheSeventhDayStartsAgainAtTheFirst()
        {
            // Seven days are already claimed, so the next claim must wrap the count back to 1
            // instead of 8.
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
            // Adding a level 60 car and removing the level 10 one makes level 60 the top car the
            // prize is counted on.
            TimePropManager.Instance.AddCar(60);
            TimePropManager.Instance.RemoveCar(10);
            // Level 60 earns 3191 and 17 zeros a second: "319.1|Trillion" times 10 s.
            Assert.Equal("3191" + new string('0', 18), TimePropManager.Instance.TimePropIncome(10));
        }

        [Fact]
        public void TimeTextCarriesAFullMinuteAndAFullHour()
        {
            // No wait is needed: GameEntry.OtherData is read as soon as the game has started.
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0)));
            // 60 seconds carries into the minute column instead of printing a seconds count of 60,
            // and 3600 carries into the hour.
            Assert.Equal("00:01:00", GameEntry.OtherData.GetHMSTime(60));
            Assert.Equal("01:00:00", GameEntry.OtherData.GetHMSTime(3600));
        }

        [Fact]
        public void PendingBoxesDropAtTheTopCarLevel()
        {
            // Level 60 is the top car level and one box is pending, so GiveBox must still drop it
            // at that level.
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0), ("current_car_lv", 60), ("GiveBox", 1)), "wait 5");
            BoxControl.Instance.GiveBox();
            Assert.Equal(0, ArchiveManager.GiveBox);
            // The counter is cleared and the box shows in the first fuse slot.
            Assert.NotNull(MainUIForm.Current.fuseList[0].Find("BoxBuy"));
        }

        [Fact]
        public void RewardWindowKeepsTheDiamondText()
        {
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0)), "wait 5");
            // Type 1 pays diamonds, and the window is read after a second so it has time to open.
            MainUIForm.Current.OpenGetView(1, 50);
            Player.Game.Run("wait 1");
            Assert.Equal(string.Format(CustomParseLanguage.GetLanguage("Congratulations on getting {0} diamonds"), 50), GetUIForm.Current.describeText.text);
        }

        [Fact]
        public void BaseUpgradeRefusedByTechnologyKeepsTheCoins()
        {
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0), ("coin", "100000000")), "wait 5");
            // The requested upgrade is not allowed by the technology level, so the 100000000
            // seeded coins must stay.
            EventMgr.Ins.DispatchCoreEvent(EventID.EID_BasesystemUpgrade, new object[] { 1 });
            Assert.Equal("100000000", ArchiveManager.Coin);
        }

        [Fact]
        public void BaseUpgradeMovesToTheNextRowAndLeavesTheTable()
        {
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0)), "wait 5");
            EventMgr.Ins.DispatchCoreEvent(EventID.EID_BasesystemUpgradeSucceed, new object[0]);
            Assert.Equal(2, BaseSystem.Instance.currentBaseLv);
            // The level moves from 1 to 2 while the config table's first row still reads BaseLevel
            // 1.
            Assert.Equal(1, (int)BaseSystem.Instance.BaseDataConfigInfo[0].BaseLevel);
        }

        [Fact]
        public void TimerRunsItsEndWhenALateTickPassesZero()
        {
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0)), "wait 5");
            bool ended = false;
            // A one-second timer whose end event sets the flag.
            TimerCtrl.Instance.CreateTimer("slip_timer", 1, endEvent: t => ended = true);
            // The clock moves on past the end before the next tick, as when the game was paused.
            Thread.Sleep(2100);
            // Sleeping 2.1 s lets the clock pass the end with no tick, so the first tick of this
            // wait finds the remaining time below zero and must still run the end.
            Player.Game.Run("wait 1.5");
            Assert.True(ended);
        }

        [Fact]
        public void UfoWatchAdButtonAsksForTheAd()
        {
            // The UFO comes after 180 to 300 s of play; the VIP offer that opens at 300 s is closed as a player would.
            string output = PlayerRun.Play(new[] { "--admob", "GoogleAdmob" }, Seed.Save(("OpenGuide", 0), ("current_car_lv", 10)), BonusTests.TakeUfos(80));
            // The ad request must be logged under the UFO button's callback name.
            Assert.Contains("Google 播放激励视频广告：OnClickedRewardBasedVideoAdmobUFOButton", output);
        }

        [Fact]
        public void GuidedWheelSpinLeavesTheFreeSpinsWorking()
        {
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0), ("current_car_lv", 10)), "wait 5");
            // The guide is switched on by a direct call, which is why the game starts first and
            // the clicks run one by one after it.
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
            // The free spin lowers the count from three to 2.
            Assert.Equal(2, ArchiveManager.TurntableCount);
        }

        [Fact]
        public void UpdateProgressCountsTheResourceJustUpdated()
        {
            List<int> counts = new List<int>();
            // The update server serves UpdateTests.A and UpdateTests.B, and the handler is
            // subscribed before the wait lets the update run.
            PlayerRun.PlayHere(new[] { "--update-server", UpdateTests.Server(UpdateTests.A, UpdateTests.B) }, Seed.Save(("OpenGuide", 0)));
            GameEntry.Event.Subscribe(UpdateResourcesProcessEventArgs.EventId,
                (sender, e) => counts.Add(((UpdateResourcesProcessEventArgs)e).CurrentUpdatedResourcesTotalCount));
            Player.Game.Run("wait 5");
            // With two resources the counts are 0, 1, 2: each progress event includes the resource
            // just finished.
            Assert.Equal(new[] { 0, 1, 2 }, counts);
        }

        [Fact]
        public void UpgradeOfferChargesTheDiamondPriceItShows()
        {
            // The shop offers it for a car at least three levels under the top one.
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0), ("current_car_lv", 10), ("coin", "500"), ("diamonds", 5000)), "wait 5");
            // The shop's upgrade offer is opened for a level-1 car; 10 sits at least three levels
            // under it.
            MainUIForm.Current.OpenUpLv(1);
            Player.Game.Run("wait 1");
            // A level-1 car's Diamonds is 10; the button's DBtn row holds 30.
            Assert.Equal("10", UpgraderUIForm.Current.diamonds.text);
            Player.Game.Run("click Canvas/PopUp/UpgraderUIForm(Clone)/Bg/DiamondsBtn");
            // The shown price is what is charged: 5000 − 10 = 4990.
            Assert.Equal(4990, ArchiveManager.Diamonds);
        }

        [Fact]
        public void TimersTickOnceASecondHoweverManyAreListed()
        {
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0)), "wait 5");
            int ticks = 0;
            // onCountDowm is a static event, so the handler is removed before the assertion to
            // keep it out of later tests.
            TimerCtrl.OnCountDowm tick = () => ticks++;
            TimerCtrl.Instance.CreateTimer("slip_timer1", 60);
            TimerCtrl.Instance.CreateTimer("slip_timer2", 60);
            TimerCtrl.onCountDowm += tick;
            Player.Game.Run("wait 2.5");
            TimerCtrl.onCountDowm -= tick;
            // Two listed timers over 2.5 s give 2 or 3 ticks; one tick per timer a second would
            // give 4 to 6.
            Assert.InRange(ticks, 2, 3);
        }

        [Fact]
        public void FragmentsFillingTheBarTurnTheSuperMineButtonOn()
        {
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0)), "wait 5");
            // Three fragments fill the bar.
            MainUIForm.Current.AddDebris(3);
            Assert.True(MainUIForm.Current.tips.activeSelf);
        }

        [Fact]
        public void CoinRewardIsPaidInTheGivenUnit()
        {
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0)), "wait 5");
            // A unit's value is its count of zeros: 7 with three zeros.
            MainUIForm.Current.OpenGetView(0, 7, null, UnitType.Hundred_million);
            // Hundred_million adds three zeros, so 7 pays 7000 on top of the starting 500 coins.
            Assert.Equal("7500", ArchiveManager.Coin);
        }

        [Fact]
        public void GemEffectTakenFromThePoolSendsItsEventAgain()
        {
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0)), "wait 5");
            int sent = 0;
            // Counts only the sound events whose first parameter is 10007.
            CoreEventDispatcher.EventHandler count = e => sent += (int)e.EventParam[0] == 10007 ? 1 : 0;
            EventMgr.Ins.AddEventListener(EventID.EID_UISound, count);
            // Clearing the list makes the first call create a new effect rather than reuse one.
            GetAnimationManager.instance.getDiamondList.Clear();
            GetAnimationManager.instance.GetDiamondAnimation();
            // The effect is back in the pool after its flight.
            Player.Game.Run("wait 3");
            // The second call takes the pooled effect, which must send its event again: 2 in all.
            GetAnimationManager.instance.GetDiamondAnimation();
            EventMgr.Ins.RemoveEventListener(EventID.EID_UISound, count);
            Assert.Equal(2, sent);
        }

        [Fact]
        public void UnitAmountsDropExtraDecimalsAndWriteLargeValuesInDigits()
        {
            // Ten_thousand adds two zeros: 1.2345 becomes 123.45, and the decimals are dropped,
            // giving "123".
            Assert.Equal("123", Unit2String.UnitToString(1.2345, UnitType.Ten_thousand));
            // Thousand adds one zero: 1.2345678901234568E+17 becomes 1234567890123456800, written
            // out in digits rather than in exponent form.
            Assert.Equal("1234567890123456800", Unit2String.UnitToString(1.2345678901234568E+17, UnitType.Thousand));
        }
    }

    /// <summary>The slips that show on screen, played in the Player.</summary>
    public class SlipPlayTests
    {
        /// <summary>
        /// Production technology saved at level 5 (row 5 holds what level 6 gives), the other two at level 0.
        /// </summary>
        private const string ProductionAtFive =
            "{\"Type\":1.0,\"Level\":5.0,\"BaseLevel\":2.0,\"Name\":\"Production ratio\",\"Description\":\"Income of every mine cart +30%\",\"Buff\":3000.0,\"Consume\":505.0,\"IncomeUnit\":\"Thousand_billion\"}\n"
            + "{\"Type\":2.0,\"Level\":0.0,\"BaseLevel\":1.0,\"Name\":\"Offline income\",\"Description\":\"Offline income +5%\",\"Buff\":500.0,\"Consume\":100.0,\"IncomeUnit\":\"\"}\n"
            + "{\"Type\":3.0,\"Level\":0.0,\"BaseLevel\":1.0,\"Name\":\"Super mine profit\",\"Description\":\"Super mine income +6.25%\",\"Buff\":625.0,\"Consume\":100.0,\"IncomeUnit\":\"\"}\n";

        [Fact]
        public void ProductionLevelFiveShowsItsBuffToTheNextAndAppliesIt()
        {
            string skill = "Canvas/PopUp/BaseViewUIForm(Clone)/SkillView/Skill0";
            string output = PlayerRun.Play(Seed.Save(("OpenGuide", 0), ("current_car_lv", 10), ("TechnologySys", ProductionAtFive)), "wait 5",
                "click " + Main + "/Bottom/Skill", "wait 2", "show " + skill, "show " + Main + "/Left/Income");
            // The skill shows 25% at level 5, and Buff shows the 30% held in the saved row for the
            // next level.
            Assert.Equal("25%", TextOf(output, "Skill"));
            Assert.Equal("30%", TextOf(output, "Buff"));
            // The Left/Income label shows the x1.25 multiplier applied.
            Assert.Equal("1.25", TextOf(output, "Text"));
        }

        [Fact]
        public void RevenueLabelCountsAFractionalIncomeRate()
        {
            // Seed.Slots(10) puts a level 10 car in pos0, which is dragged onto the planet so its
            // income counts.
            string output = PlayerRun.Play(Seed.Save(("OpenGuide", 0), ("current_car_lv", 10), ("TechnologySys", ProductionAtFive), ("player_info", Seed.Slots(10))),
                "wait 5", "drag " + Main + "/Fuse/pos0 " + Main + "/pos", "wait 2", "show " + Main + "/Top/Revenue");
            // A level-10 car earns 2415 a second, 3018 at x1.25 (2.4Thousand without the quarter).
            Assert.Equal("3Thousand/s", TextOf(output, "Revenue"));
        }

        [Theory]
        [InlineData("DiamondBtn")]
        [InlineData("CloseBtn")]
        public void RareBoxOpenedOrClosedAwayLetsTheNextRareBoxDrop(string button)
        {
            string data = Seed.Save(("OpenGuide", 0), ("current_car_lv", 10), ("coin", "500"), ("diamonds", 5000));
            // "key S" brings a rare box into pos0. It is opened, and the form is then left by
            // buying with diamonds or by closing.
            PlayerRun.Play(data, "wait 5", "key S", "wait 3", "click " + Main + "/Fuse/pos0/BoxRare", "wait 3",
                "click Canvas/PopUp/UpCarUIForm(Clone)/Bg/" + button, "wait 4");
            // Either way the rare_box flag must be back at "0", so the next rare box can drop.
            Assert.Equal("0", Seed.Saved(data, "rare_box"));
        }

        [Fact]
        public void RareBoxDrawnWhileEverySlotIsFullLeavesTheNextOneFree()
        {
            // All ten slots hold level 1 cars, so the drawn rare box has nowhere to go.
            string data = Seed.Save(("OpenGuide", 0), ("current_car_lv", 10), ("rare_box", 0), ("player_info", Seed.Slots(1, 1, 1, 1, 1, 1, 1, 1, 1, 1)));
            PlayerRun.Play(data, "wait 5", "key S", "wait 3");
            Assert.Equal("0", Seed.Saved(data, "rare_box"));
        }

        [Fact]
        public void CarCalledBackFromThePlanetIsInItsSlotAfterARestart()
        {
            string data = Seed.Save(("OpenGuide", 0));
            // A car is bought, sent to the planet and called back by tapping it in the preview
            // list; the game then quits.
            PlayerRun.Play(data, "wait 5", "click " + Main + "/Bottom/Buy", "wait 12", "drag " + Main + "/Fuse/pos0 " + Main + "/pos", "wait 2",
                "click " + Main + "/Preview/ScrollRect/Grid/car0", "wait 2");
            // A second run reads the same data folder, as a restart would.
            string output = PlayerRun.Play(data, "wait 5", "show " + Main + "/Fuse/pos0", "show " + Main + "/Preview/TramcarCount");
            Assert.Contains("harvester(Clone) [1]", output);
            // The car is back in pos0 at level 1, and the planet count reads 0.
            Assert.Contains("<size=24>0</size>", output);
        }

        [Fact]
        public void SignInShowsTheMasksOfTheDaysClaimedBeforeTheStart()
        {
            string output = PlayerRun.Play(Seed.Save(("OpenGuide", 0), ("days", 3)), "wait 5", "click " + Main + "/Right/Daily", "wait 1",
                "show Canvas/PopUp/SignUIForm(Clone)/bg/Days");
            // Days 1 and 2 were claimed before this start: their masks show, the others do not.
            MatchCollection masked = Regex.Matches(output, @"^  (Day\d)\n(?:    .*\n)*?    Mask$", RegexOptions.Multiline);
            Assert.Equal(new[] { "Day0", "Day1" }, masked.Select(m => m.Groups[1].Value));
        }

        [Fact]
        public void TurntableAdSpinWithNoFreeSpinsLeftSpinsOnce()
        {
            string form = "Canvas/PopUp/TurntableUIForm(Clone)/bg/";
            string data = Seed.Save(("OpenGuide", 0), ("current_car_lv", 10), ("TurntableCount", 0));
            string output = PlayerRun.Play(new[] { "--admob", "GoogleAdmob" }, data, "wait 5", "click " + Main + "/Right/Turntable", "wait 1",
                "click " + form + "AdmobBtn", "wait 8", "show " + form + "FreeBtn");
            // One roll of the wheel, and the free spins stay at none.
            Assert.Single(Regex.Matches(output, "随机数："));
            // The free spins stay at "0/3".
            Assert.Equal("0/3", TextOf(output, "Text"));
        }

        [Fact]
        public void CappedCarDroppedOnACappedCarGoesBackToItsLockedSlotWhenNoOtherIsFree()
        {
            // Ten full slots; merging the two level-14 cars locks slot 1 for a second and a pending box fills slot 0.
            string data = Seed.Save(("OpenGuide", 0), ("current_car_lv", 15), ("GiveBox", 1), ("player_info", Seed.Slots(14, 14, 15, 3, 4, 5, 6, 7, 8, 9)));
            string fuse = Main + "/Fuse/";
            // Merging pos0 onto pos1 makes a level 15 car, the seeded top level. Dropping it onto
            // the level 15 car in pos2 cannot merge, and no other slot is free.
            string output = PlayerRun.Play(data, "wait 5", "drag " + fuse + "pos0 " + fuse + "pos1", "drag " + fuse + "pos1 " + fuse + "pos2",
                "wait 2", "show " + fuse + "pos1");
            // No drag exception is logged, and the last print of pos1 shows the level 15 car back
            // in its slot.
            Assert.DoesNotContain("矿车拖拽发生异常", output);
            Assert.Contains("harvester(Clone) [15]", output.Substring(output.LastIndexOf("pos1\n")));
        }

        [Fact]
        public void RevenueLabelCountsAHighLevelCarInItsTableUnit()
        {
            // A level 18 car is placed on the planet from pos0, and the Revenue label is read from
            // the final show.
            string output = PlayerRun.Play(Seed.Save(("OpenGuide", 0), ("current_car_lv", 18), ("player_info", Seed.Slots(18))),
                "wait 5", "drag " + Main + "/Fuse/pos0 " + Main + "/pos", "wait 2", "show " + Main + "/Top/Revenue");
            // A level-18 car earns 132 and four zeros (Hundred_billion) a second.
            Assert.Equal("1.3Ten_thousand/s", TextOf(output, "Revenue"));
        }
    }
}
