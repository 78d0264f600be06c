using Xunit;
using static Tests.MainScreenTests;

namespace Tests
{
    /// <summary>
    /// The rewarded-ad pipeline with the Google network chosen, as the hot-fix build chooses it: played in the Player
    /// started with --admob GoogleAdmob.
    /// </summary>
    public class AdTests
    {
        private static readonly string[] Google = { "--admob", "GoogleAdmob" };

        [Fact]
        public void RewardedAdFromPropFormStartsTheSpeedBoostAndCountsAVideo()
        {
            string output = PlayerRun.Play(Google, Seed.Save(("OpenGuide", 0), ("current_car_lv", 10)), "wait 8", "click " + Main + "/Bottom/Prop",
                "wait 1", "click Canvas/PopUp/PropUIForm(Clone)/bg/Speed/FreeBtn", "wait 3", "show " + Main + "/Left/Speed",
                "click " + Main + "/Bottom/Task", "wait 1", "show Canvas/PopUp/TaskUIForm(Clone)/bg/ScrollView/Viewport/Content/Item3");
            Assert.Equal("x2.00", TextOf(output, "Text"));
            Assert.Contains("Watch 3 videos", output);
            Assert.Contains("<color=#ffe65a>1</color>/3", output);
        }

        [Fact]
        public void FailAdAfterALostBossRoundReplaysTheRoundUntilItsNextResult()
        {
            // Boss Two's round is lost when its 60 s run out below the score the win needs; the replayed round runs its timer again.
            string output = PlayerRun.Play(Google, Seed.Save(("OpenGuide", 0), ("current_car_lv", 10)), "wait 5", "key Alpha2", "wait 8",
                "click BossBattleUIForm/Panel/Challenge/ChallengeButton", "wait 62",
                "click Canvas/PopUp/GameFailUIForm(Clone)/Panel/AdsButton", "wait 3", "show Canvas/PopUp", "show BossBattleUIForm/Panel/TimeCountDown",
                "show BossBattleUIForm/Panel/BossTwoProgress", "wait 60", "show Canvas/PopUp");
            int replayed = output.IndexOf("TimeCountDown\n");
            Assert.DoesNotContain("GameFailUIForm", output.Substring(0, replayed).Substring(output.LastIndexOf("PopUp\n", replayed)));
            Assert.Equal("00:57", TextOf(output.Substring(replayed), "Text"));
            // The replayed round shows its score bar again with its timer.
            Assert.DoesNotContain("(no active object at BossBattleUIForm/Panel/BossTwoProgress)", output);
            Assert.Contains("GameFailUIForm(Clone)", output.Substring(replayed));
        }

        [Fact]
        public void NetworkChosenOnTheAdComponentServesTheAdButtonsWhenTheHotFixLeavesItsOwnAtNormal()
        {
            // No --admob: the network is set in AdmobComponent's inspector before the hot-fix starts.
            string output = PlayerRun.Play(Seed.Save(("OpenGuide", 0), ("current_car_lv", 10)),
                "set GameFramework/Customs/Admob AdmobComponent.AdmobType GoogleAdmob", "wait 8", "click " + Main + "/Bottom/Prop",
                "wait 1", "click Canvas/PopUp/PropUIForm(Clone)/bg/Speed/FreeBtn", "wait 3", "show " + Main + "/Left/Speed");
            Assert.Equal("x2.00", TextOf(output, "Text"));
            // The hot-fix entry, loaded after the host component woke, is woken and enabled before it starts.
            Assert.Contains("热更新入口   Awake", output);
        }
    }

    /// <summary>Tests that play the game in this process share the engine's static state, so they run one at a time.</summary>
    [CollectionDefinition("Engine")]
    public class EngineCollection
    {
    }
}
