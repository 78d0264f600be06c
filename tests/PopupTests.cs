/*
 * Each test drives the main screen's pop-up forms through a separate Player process. It seeds a
 * PlayerPrefs save with Seed, pipes a script of wait, click, show, key and drag commands through
 * PlayerRun.Play, and then checks the printed output, often through TextOf from MainScreenTests,
 * or the values the game wrote back into the data folder. Most tests start from Seed.Rich; the
 * rest seed only the keys their checks depend on. Every script opens with "wait 5" before its
 * first click.
 */
using System.IO;
using System.Text.Json.Nodes;
using Xunit;
using static Tests.MainScreenTests;

namespace Tests
{
    /// <summary>
    /// The pop-up forms opened from the main screen's buttons, each played in the Player on a rich save.
    /// </summary>
    public class PopupTests
    {
        /// <summary>
        /// Opened forms appear under this path as "(Clone)" objects. Top prints the main screen's
        /// top bar, whose coin "Text" and "Diamonds" lines the assertions read.
        /// </summary>
        private const string PopUp = "Canvas/PopUp/";
        private const string Top = "show " + Main + "/Top";

        /// <summary>
        /// Each call seeds a new data folder, so no test sees another's saved state.
        /// </summary>
        private static string Rich(params string[] commands)
        {
            return PlayerRun.Play(Seed.Rich(), commands);
        }

        [Fact]
        public void ShopBuysACarByCoinsAndByDiamonds()
        {
            // The shop's rows: Item0 is bought with coins and Item6 with diamonds.
            string rows = PopUp + "ShopUIForm(Clone)/bg/ScrollView/Viewport/Content/";
            string output = Rich("wait 5", "click " + Main + "/Bottom/Store", "wait 1", "click " + rows + "Item0/MineralBtn", "wait 1",
                "click " + rows + "Item6/DiamondsBtn", "wait 1", Top);
            Assert.Equal("99.9Ten_thousand", TextOf(output, "Text"));
            // Seed.Rich holds 5000 diamonds, which print as "5Thousand"; "4.9Thousand" only shows
            // once the diamond purchase has taken some.
            Assert.Contains("4.9Thousand", output);
        }

        [Fact]
        public void CatalogueShowsOwnedLevelsAndLocksTheRest()
        {
            string rows = PopUp + "IllustrationUIForm(Clone)/bg/ScrollView/Viewport/Content/";
            // The save owns level 10, so the tenth row (Item9) names its car and the row after it
            // is locked.
            string output = Rich("wait 5", "click " + Main + "/Top/Illustration", "wait 1", "show " + rows + "Item9", "show " + rows + "Item10");
            Assert.Contains("Car [10]", output);
            Assert.Contains("Lock", output);
        }

        [Fact]
        public void SignInCreditsOncePerDay()
        {
            // No coin is seeded, so the final "1.5Thousand" is what one claim paid; the second
            // Daily visit must not pay again on the same day.
            string data = Seed.Save(("OpenGuide", 0), ("current_car_lv", 10));
            string output = PlayerRun.Play(data, "wait 5", "click " + Main + "/Right/Daily", "wait 1", "click " + PopUp + "SignUIForm(Clone)/bg/ClaimBtn",
                "wait 2", "click " + PopUp + "GetUIForm(Clone)/bg/CloseBtn", "wait 2", "click " + Main + "/Right/Daily", "wait 1",
                "click " + PopUp + "SignUIForm(Clone)/bg/ClaimBtn", "wait 2", Top);
            Assert.Equal("1.5Thousand", TextOf(output, "Text"));
        }

        [Fact]
        public void TurntableFreeSpinGivesAPrize()
        {
            string output = Rich("wait 5", "click " + Main + "/Right/Turntable", "wait 1", "click " + PopUp + "TurntableUIForm(Clone)/bg/FreeBtn",
                "wait 5", "show Canvas/PopUp", "show " + PopUp + "TurntableUIForm(Clone)/bg/FreeBtn");
            // The prize window opens under Canvas/PopUp, and the free-spin button's label drops to
            // "2/3" once one of the three is used.
            Assert.Contains("Get1UIForm(Clone)", output);
            Assert.Contains("\"2/3\"", output);
        }

        [Fact]
        public void TaskClaimCreditsDiamondsAndLeavesTheList()
        {
            string data = Seed.Rich();
            string rows = PopUp + "TaskUIForm(Clone)/bg/ScrollView/Viewport/Content/";
            // Item0 is the share task; the login task's claim is tapped twice within the row's slide and pays once.
            string output = PlayerRun.Play(data, "wait 5", "click " + Main + "/Bottom/Task", "wait 1", "click " + rows + "Item1/ClaimBtn",
                "click " + rows + "Item1/ClaimBtn", "wait 3", Top);
            // LastIndexOf keeps only the last Top print; 5005 diamonds still print as "5Thousand",
            // so the exact count is read from the save below, where a double payment would read
            // 5010.
            Assert.Contains("\"5Thousand\"", output.Substring(output.LastIndexOf("Diamonds\n")));
            Assert.Equal("5005", Seed.Saved(data, "diamonds"));
        }

        [Fact]
        public void TaskListBuildsWhenAMarqueeTaskIsLast()
        {
            // The cumulative and share tasks are all claimed and one marquee task is left: it ends the list.
            string data = Seed.Save(("OpenGuide", 0), ("current_car_lv", 10), ("ReceiveSuperMinesCount", 5), ("ReceiveBossCount", 3), ("TaskFB", 2),
                ("Task1_0", "{\"task1_0s\":[{\"condition1\":1,\"condition2\":5,\"IsComplete\":true},{\"condition1\":1,\"condition2\":10,\"IsComplete\":true}]}"));
            string output = PlayerRun.Play(data, "wait 5", "click " + Main + "/Bottom/Task", "wait 1", "show " + PopUp + "TaskUIForm(Clone)/bg/ScrollView");
            // Printing the ScrollView builds every row; the exception text would appear if the
            // list were indexed past its end with the marquee task last.
            Assert.DoesNotContain("ArgumentOutOfRangeException", output);
            Assert.Contains("Get a level 15 mine cart", output);
        }

        [Fact]
        public void SpeedBoostBoughtWithDiamondsRuns()
        {
            string output = Rich("wait 5", "click " + Main + "/Bottom/Prop", "wait 1", "click " + PopUp + "PropUIForm(Clone)/bg/Speed/DBtn", "wait 2",
                "show " + Main + "/Left/Speed", Top);
            // "x2.00" is the Left/Speed label once the boost runs, and "4.9Thousand" shows that
            // its diamond price was taken.
            Assert.Equal("x2.00", TextOf(output, "Text"));
            Assert.Contains("4.9Thousand", output);
        }

        [Fact]
        public void SettingsMuteMusicAndKeepTheChoice()
        {
            string data = Seed.Save(("OpenGuide", 0));
            PlayerRun.Play(data, "wait 5", "click " + Main + "/Top/Set", "wait 1", "click " + PopUp + "SetUIForm(Clone)/bg/Music", "wait 1");
            // Seed.Saved reads the prefs file after the process has quit, so the toggle's choice
            // has been written to disk.
            Assert.Equal("0", Seed.Saved(data, "music"));
        }

        [Fact]
        public void SavedSoundChoiceSilencesTheGameFromTheStartUntilSwitchedOn()
        {
            string data = Seed.Save(("OpenGuide", 0), ("current_car_lv", 10), ("music", 0), ("sound", 0));
            string set = PopUp + "SetUIForm(Clone)/bg/";
            // Before the settings open: a click, the boss music and, when the unanswered challenge leaves the boss, the main music.
            string output = PlayerRun.Play(data, "wait 5", "click " + Main + "/Bottom/Buy", "key Alpha1", "wait 22", "click " + Main + "/Top/Set",
                "wait 1", "show Canvas/PopUp", "click " + set + "Music", "click " + set + "Sound", "wait 1", "click " + Main + "/Bottom/Buy");
            // The output is split at the first print of the settings form: before it the boss
            // scene must have been entered and left with no [Sound] line; after Music and Sound
            // are switched on, the next Buy click logs its click sound.
            int shown = output.IndexOf("SetUIForm(Clone)");
            Assert.Contains("卸载场景：Boss_0", output.Substring(0, shown));
            Assert.DoesNotContain("[Sound]", output.Substring(0, shown));
            Assert.Contains("[Sound] play 'Assets/GameMain/Sounds/ButtonClick.mp3'", output.Substring(shown));
        }

        [Fact]
        public void DiamondPackPurchaseIsRefusedWithTheMessageBox()
        {
            const string Box = "GameFramework/LauncherUI/MessageBoxUIForm";
            string output = Rich("wait 5", "click " + Main + "/Top/Diamonds", "wait 1", "show " + PopUp + "VIPUIForm(Clone)",
                "click " + PopUp + "VIPUIForm(Clone)/bg/Diamonds/Pack0", "wait 2", "show " + Box, Top, "click " + Box + "/MaskMaster/Mask/Mode1/ConfigButton1",
                "wait 1", "show " + Box);
            // Seed.Rich leaves the purchase no way to succeed, so the failure callback and the
            // message box must show.
            Assert.Contains("OnPurchaseFailed", output);
            // The reason has no language key: it shows as it is, and the confirm button closes the box.
            Assert.Equal("Error2! PurchasingUnavailable", TextOf(output, "Title"));
            // After the confirm button, the last print of the box has no MaskMaster child left.
            Assert.DoesNotContain("MaskMaster", output.Substring(output.LastIndexOf("MessageBoxUIForm\n")));
            // The refused pack leaves the 5000 diamonds unchanged.
            Assert.Contains("\"5Thousand\"", output.Substring(output.LastIndexOf("Diamonds\n")));
        }

        [Fact]
        public void OfflineIncomeIsPaidOnceWhenCloseIsTappedTwice()
        {
            string data = Seed.Save(("OpenGuide", 0));
            // The first run only makes the game write its prefs file, which the test then edits.
            PlayerRun.Play(data, "wait 5");
            // A level 1 car on the planet (2 coins a second), and the last save an hour ago.
            string prefs = Path.Combine(data, "PlayerPrefs.json");
            JsonNode save = JsonNode.Parse(File.ReadAllText(prefs));
            save["player_info"]["value"] = "{\"cars\":[],\"carUp\":[{\"lv\":1}],\"boxes\":[],\"lockCount\":10}";
            // off_line is stored as text seconds; moving it back 3600 makes the next start see one
            // hour away.
            save["off_line"]["value"] = (long.Parse((string)save["off_line"]["value"]) - 3600).ToString();
            File.WriteAllText(prefs, save.ToJsonString());
            string close = "click " + PopUp + "BackUIForm(Clone)/bg/CloseBtn";
            // The second start reads the edited save and opens the offline-income window whose
            // close button is tapped twice.
            PlayerRun.Play(data, "wait 5", close, close, "wait 2");
            // 500 and an hour at 2/s (7.2Thousand), paid once though the second tap lands during the slide-out.
            Assert.InRange(long.Parse(Seed.Saved(data, "coin")), 7700, 7800);
        }
    }
}
