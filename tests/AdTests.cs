using GameMain;
using Xunit;
using static Tests.MainScreenTests;

namespace Tests
{
    /// <summary>
    /// The rewarded-ad pipeline with the Google network chosen, as the hot-fix chooses it: played in this
    /// process, since the network is a field of the hot-fix entry and not a setting of the Player.
    /// </summary>
    [Collection("Engine")]
    public class AdTests
    {
        [Fact]
        public void RewardedAdFromPropFormStartsTheSpeedBoost()
        {
            HotFix.HotFixEntry.m_admobType = CurrentAdmobType.GoogleAdmob;
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0), ("current_car_lv", 10)), "wait 8", "click " + Main + "/Bottom/Prop",
                "wait 1", "click Canvas/PopUp/PropUIForm(Clone)/bg/Speed/FreeBtn", "wait 3");
            Assert.True(GameEntry.OtherData.DoubleSpeedCountDownTime > 0);
        }

        [Fact]
        public void FailAdAfterALostBossRoundReplaysTheFight()
        {
            HotFix.HotFixEntry.m_admobType = CurrentAdmobType.GoogleAdmob;
            // Boss Two's round is lost when its 60 s run out below the score the win needs.
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0), ("current_car_lv", 10)), "wait 5", "key Alpha2", "wait 8",
                "click BossBattleUIForm/Panel/Challenge/ChallengeButton", "wait 62",
                "click Canvas/PopUp/GameFailUIForm(Clone)/Panel/AdsButton", "wait 3");
            Assert.False(GameFailUIForm.Current.gameObject.activeSelf);
            Assert.Equal(1, PlayerController.Instance.m_currentHP);
            Assert.False(PlayerController.HasBattleResult);
        }
    }

    /// <summary>Tests that play the game in this process share the engine's static state, so they run one at a time.</summary>
    [CollectionDefinition("Engine")]
    public class EngineCollection
    {
    }
}
