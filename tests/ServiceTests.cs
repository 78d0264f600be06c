using System.IO;
using GameMain;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.MainScreenTests;

namespace Tests
{
    /// <summary>
    /// Analytics, push, share and language: the calls the game makes reach their stand-ins, which log them.
    /// </summary>
    public class ServiceTests
    {
        [Fact]
        public void AnalyticsPushAndShareReachTheirServices()
        {
            string popUp = "Canvas/PopUp/";
            string data = Seed.Rich();
            string output = PlayerRun.Play(data, "wait 5", "click " + Main + "/Bottom/Task", "wait 1",
                "click " + popUp + "TaskUIForm(Clone)/bg/ScrollView/Viewport/Content/Item0/ShareBtn", "wait 2",
                "click " + popUp + "TaskUIForm(Clone)/bg/CloseBtn", "wait 1", "click " + Main + "/Bottom/Prop", "wait 1",
                "click " + popUp + "PropUIForm(Clone)/bg/Speed/DBtn", "wait 1", "click " + popUp + "PropUIForm(Clone)/bg/CloseBtn", "wait 1",
                "click " + Main + "/Top/Diamonds", "wait 1", "click " + popUp + "VIPUIForm(Clone)/bg/Diamonds/Pack0", "wait 2");
            Assert.Contains("[LocalNotification stand-in] SendNotification #12", output);
            Assert.Contains("[Facebook stand-in] ShareLink https://", output);
            Assert.Contains("[AppsFlyer stand-in] trackRichEvent speed props {speed props=1}", output);
            Assert.Contains("[TapDB stand-in] onChargeRequest", output);
            Assert.Contains("[TapDB stand-in] onChargeFail com.galaxyminer.mars.one", output);
        }

        [Fact]
        public void ShareAdvancesTheShareTaskAndItsRewardIsClaimed()
        {
            string data = Seed.Rich();
            string task = "Canvas/PopUp/TaskUIForm(Clone)/bg/";
            string row = task + "ScrollView/Viewport/Content/Item0/";
            // The share task leads the list; the share answers without a post id, which counts it.
            PlayerRun.Play(data, "wait 5", "click " + Main + "/Bottom/Task", "wait 1", "click " + row + "ShareBtn", "wait 1",
                "click " + task + "CloseBtn", "wait 1", "click " + Main + "/Bottom/Task", "wait 1", "click " + row + "ClaimBtn", "wait 3");
            Assert.Equal("5020", Seed.Saved(data, "diamonds"));
            Assert.Equal("2", Seed.Saved(data, "TaskFB"));
        }

        [Fact]
        public void SuperMiningAndABossFightSendTheirAnalyticsEvents()
        {
            string data = Seed.Save(("OpenGuide", 0), ("current_car_lv", 10), ("CurrentDebrisCount", 3));
            string output = PlayerRun.Play(data, "wait 5", "click " + Main + "/ProgressBar/Debris", "wait 1", "key Alpha1", "wait 8",
                "click BossBattleUIForm/Panel/Challenge/ChallengeButton", "wait 1");
            Assert.Contains("[AppsFlyer stand-in] trackRichEvent mine {mine=1}", output);
            Assert.Contains("[AppsFlyer stand-in] trackRichEvent challenge the boss {challenge the boss=1}", output);
        }

        [Fact]
        public void TurntablePrizeLabelsAreLookedUpOnItsLanguageEvent()
        {
            string wheel = "Canvas/PopUp/TurntableUIForm(Clone)/bg/";
            // The labels subscribe a frame after they wake, so the event of the second opening reaches them.
            string output = PlayerRun.Play(Seed.Save(("OpenGuide", 0), ("current_car_lv", 10)), "wait 5", "click " + Main + "/Right/Turntable",
                "wait 1", "click " + wheel + "CloseBtn", "wait 1", "click " + Main + "/Right/Turntable", "wait 1", "show " + wheel + "GameObject/Slot4");
            // The table holds a row for each prize text, so no label's lookup misses.
            string afterEvent = output.Substring(output.LastIndexOf("更新语言"));
            Assert.DoesNotContain("找不到多语言Key", afterEvent);
            Assert.DoesNotContain("[Error] Text4", afterEvent);
            Assert.Equal("5minutes", TextOf(afterEvent, "Text4"));
        }
    }

    /// <summary>
    /// Jobs that the Player's scenes cannot start by themselves, played in this process: the planet drag and
    /// screen fit.
    /// </summary>
    [Collection("Engine")]
    public class ServiceEngineTests
    {
        [Fact]
        public void DragOnThePlanetPanelTurnsThePlanetAndTheCanvasFitsTheScreen()
        {
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0)));
            Player.Game.Run("wait 5");
            Quaternion before = TotalPointNodes.Instance.transform.rotation;
            Player.Game.Run("drag " + Main + "/MarPanel " + Main + "/Top");
            Assert.True(Quaternion.Angle(before, TotalPointNodes.Instance.transform.rotation) > 10f);
            Assert.Equal(1f, GameObject.Find("Canvas").GetComponent<CanvasScaler>().matchWidthOrHeight);
            // A screen narrower than 9:16 fits the canvas to its width.
            PlayerRun.PlayHere(new[] { "--screen", "1125x2436" }, Seed.Save(("OpenGuide", 0)), "wait 1");
            Assert.Equal(0f, GameObject.Find("Canvas").GetComponent<CanvasScaler>().matchWidthOrHeight);
        }
    }

    /// <summary>The editor tool that writes the asset name lists, set as its inspector would be in the Player.</summary>
    public class AssetNameToolTests
    {
        [Fact]
        public void AssetNameToolWritesItsListsWhenItsTogglesAreSet()
        {
            string data = PlayerRun.NewData();
            // The tool's paths are relative to the Unity project's folder, where the Player runs the game.
            string list = Path.GetRelativePath(Path.Combine(Player.Game.ProjectRoot, "002_GameMain"), data);
            string configs = Path.Combine(Player.Game.ProjectRoot, "002_GameMain", "Assets", "GameMain", "Configs");
            const string Tool = "set GameFramework/CreateAssetsNameFile CreateAssetsNameFile.";
            string output = PlayerRun.Play(data, "wait 1", Tool + "m_uiFormListPath " + list + "/UIForms.txt",
                Tool + "m_entitiesListPath " + list + "/Entities.txt", Tool + "m_createUIFormList true", Tool + "m_createEntitiesList true",
                Tool + "m_createUISpriteList true", "wait 0.1", "show GameFramework/CreateAssetsNameFile");
            Assert.Contains("MainUIForm", File.ReadAllLines(Path.Combine(data, "UIForms.txt")));
            Assert.Contains("CarLevelLabel", File.ReadAllLines(Path.Combine(data, "Entities.txt")));
            // The sprite index names each folder under Resources, and the folder's own list its png names.
            Assert.Contains("Textures", File.ReadAllLines(Path.Combine(configs, "TotalUISpriteSets.txt")));
            Assert.Contains("ui_common_icon_coin200", File.ReadAllLines(Path.Combine(configs, "UISpriteList", "Textures.txt")));
            Assert.Contains("(no active object at GameFramework/CreateAssetsNameFile)", output);
        }
    }
}
