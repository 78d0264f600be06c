using GameMain;
using Xunit;
using static Tests.MainScreenTests;

namespace Tests
{
    /// <summary>
    /// The rewarded-ad pipeline with the Google network chosen, as the hot-fix chooses it: played in this
    /// process, since the network is a field of the hot-fix entry and not a setting of the Player.
    /// </summary>
    public class AdTests
    {
        [Fact]
        public void RewardedAdFromPropFormStartsTheSpeedBoost()
        {
            HotFix.HotFixEntry.m_admobType = CurrentAdmobType.GoogleAdmob;
            Player.Game.Start(Seed.Save(("OpenGuide", 0), ("current_car_lv", 10)));
            foreach (string command in new[] { "wait 8", "click " + Main + "/Bottom/Prop", "wait 1",
                "click Canvas/PopUp/PropUIForm(Clone)/bg/Speed/FreeBtn", "wait 3" })
            {
                Player.Game.Run(command);
            }
            Assert.True(GameEntry.OtherData.DoubleSpeedCountDownTime > 0);
        }
    }
}
