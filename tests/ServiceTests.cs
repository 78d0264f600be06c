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
            string data = Seed.Save(("OpenGuide", 0), ("coin", "100000000"), ("diamonds", 5000), ("current_car_lv", 10));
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
            string data = Seed.Save(("OpenGuide", 0), ("coin", "100000000"), ("diamonds", 5000), ("current_car_lv", 10));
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
            // The table has no row for the prize texts, so each label keeps its text and names itself.
            string afterEvent = output.Substring(output.LastIndexOf("更新语言"));
            Assert.Contains("找不到多语言Key：5minutes\n[Error] Text4\n找不到多语言Key：4hours\n[Error] Text4\n", afterEvent);
            Assert.Equal("5minutes", TextOf(afterEvent, "Text4"));
        }
    }

    /// <summary>
    /// Jobs that the Player's scenes cannot start by themselves, played in this process: the resource update
    /// outside editor resource mode, the planet drag and screen fit, and the asset name list tool.
    /// </summary>
    [Collection("Engine")]
    public class ServiceEngineTests
    {
        [Fact]
        public void WithoutEditorResourceModeTheUpdateRunsBeforePreload()
        {
            StringWriter log = new StringWriter();
            TextWriter console = System.Console.Out;
            System.Console.SetOut(log);
            string top;
            try
            {
                PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0)));
                GameEntry.Base.EditorResourceMode = false;
                Player.Game.Run("wait 6");
                top = Player.Game.Run("show " + Main + "/Top");
            }
            finally
            {
                System.Console.SetOut(console);
            }
            string output = log.ToString();
            int check = output.IndexOf("是否需要更新？False");
            Assert.True(check > 0);
            Assert.True(output.IndexOf("热更新层启动") > check);
            Assert.Equal("500", TextOf(top, "Text"));
        }

        [Fact]
        public void DragOnThePlanetPanelTurnsThePlanetAndTheCanvasFitsTheScreen()
        {
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0)));
            Player.Game.Run("wait 5");
            Quaternion before = TotalPointNodes.Instance.transform.rotation;
            Player.Game.Run("drag " + Main + "/MarPanel " + Main + "/Top");
            Assert.True(Quaternion.Angle(before, TotalPointNodes.Instance.transform.rotation) > 10f);

            // No view holds the screen fit; it goes on the UI canvas, with that canvas's scaler, as in its scene.
            GameObject canvas = GameObject.Find("Canvas");
            ScreenAdaptation fit = canvas.AddComponent<ScreenAdaptation>();
            fit.m_canvasS = canvas.GetComponent<CanvasScaler>();
            Screen.SetResolution(1125, 2436, true);
            try
            {
                Player.Game.Run("wait 0.1");
                Assert.Equal(0f, fit.m_canvasS.matchWidthOrHeight);
            }
            finally
            {
                Screen.SetResolution(1080, 1920, true);
            }
            Player.Game.Run("wait 0.1");
            Assert.Equal(1f, fit.m_canvasS.matchWidthOrHeight);
        }

        [Fact]
        public void AssetNameToolWritesTheUIFormList()
        {
            string data = Seed.Save(("OpenGuide", 0));
            PlayerRun.PlayHere(data);
            Player.Game.Run("wait 1");
            string here = Directory.GetCurrentDirectory();
            // The editor tool's paths are relative to the working folder, as its inspector fields are.
            CreateAssetsNameFile tool = new GameObject("CreateAssetsNameFile").AddComponent<CreateAssetsNameFile>();
            tool.m_uiFormPath = Path.GetRelativePath(here, Path.Combine(Player.Game.ProjectRoot, "002_GameMain", "Assets", "Resources", "UIForms"));
            tool.m_uiFormListPath = Path.GetRelativePath(here, Path.Combine(data, "UIFormList.txt"));
            tool.m_createUIFormList = true;
            Player.Game.Run("wait 0.1");
            Assert.Contains("MainUIForm", File.ReadAllLines(Path.Combine(data, "UIFormList.txt")));
            Assert.False(tool.gameObject.activeSelf);
        }
    }
}
