using System.IO;
using GameMain;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.MainScreenTests;

namespace Tests
{
    /// <summary>
    /// Analytics, push and share: the calls the game makes reach their stand-ins, which log them.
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
    }

    /// <summary>
    /// Jobs that the Player's scenes cannot start by themselves, played in this process: labels in a chosen
    /// language, the planet drag and screen fit.
    /// </summary>
    [Collection("Engine")]
    public class ServiceEngineTests
    {
        [Fact]
        public void LanguageLabelShowsTheChosenLanguageOnTheLanguageEvent()
        {
            PlayerRun.PlayHere(Seed.Save(("OpenGuide", 0), ("current_car_lv", 10)));
            GameEntry.OtherData.m_language = TestLanguageType.De;
            // A fresh run parses the table again, with the language chosen above.
            CustomParseLanguage.AllLanguageDict.Clear();
            try
            {
                Player.Game.Run("wait 5");
                // The shipped table holds English in every column, so a row of its own shows which column is read.
                CustomParseLanguage.Parse("ServiceTests.Hello\tHello\t你好\t你好\tHallo\tBonjour\tこんにちは\t안녕하세요");
                GameObject label = new GameObject("Label");
                label.SetActive(false);
                label.transform.SetParent(GameObject.Find(Main).transform);
                label.AddComponent<Text>().text = "";
                LanguageComponent language = label.AddComponent<LanguageComponent>();
                language.key = "ServiceTests.Hello";
                language.m_delay = true;
                label.SetActive(true);
                Player.Game.Run("wait 1");
                Assert.Equal("", label.GetComponent<Text>().text);
                // The turntable form raises the language event when it opens.
                Player.Game.Run("click " + Main + "/Right/Turntable");
                Assert.Equal("Hallo", label.GetComponent<Text>().text);
            }
            finally
            {
                CustomParseLanguage.AllLanguageDict.Clear();
            }
        }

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
        public void AssetNameToolWritesTheUIFormAndEntityListsWhenItsTogglesAreSet()
        {
            string data = PlayerRun.NewData();
            // The tool's paths are relative to the project's folder, where the Player runs.
            string list = Path.GetRelativePath(Player.Game.ProjectRoot, data);
            const string Tool = "set GameFramework/CreateAssetsNameFile CreateAssetsNameFile.";
            string output = PlayerRun.Play(data, "wait 1", Tool + "m_uiFormListPath " + list + "/UIForms.txt",
                Tool + "m_entitiesListPath " + list + "/Entities.txt", Tool + "m_createUIFormList true", Tool + "m_createEntitiesList true",
                "wait 0.1", "show GameFramework/CreateAssetsNameFile");
            Assert.Contains("MainUIForm", File.ReadAllLines(Path.Combine(data, "UIForms.txt")));
            Assert.Contains("CarLevelLabel", File.ReadAllLines(Path.Combine(data, "Entities.txt")));
            Assert.Contains("(no active object at GameFramework/CreateAssetsNameFile)", output);
        }
    }
}
