/*
 * Drives the cover menu's panels in a separate player process, then reads back both the printed
 * screens and the saved files. Each test seeds lygame.json under the mode id hddts. It splits the
 * output on the echoed screen command, so index i runs from the i-th screen up to the next one.
 * The settings and rank panels share state through the data file: the name submitted in settings
 * appears in the rank panel's own row.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BlackHole.Tests
{
    /// <summary>The cover menu's rank, skin, help and settings panels, driven through the player.</summary>
    public class MenuPanelTests
    {
        /// <summary>
        /// Printed when a panel button plays its press sound; each close check expects it on the
        /// screen after closing.
        /// </summary>
        private const string Sound = "SFX_Effects_2: SfxUIButtonPress";

        [Fact]
        public void RankListsThePlayersInScoreOrderOnceAndTheGuestOnceScored()
        {
            // Three players stored out of score order and no self entry, so the guest gets a
            // generated name and no score.
            using var run = new PlayerRun("{\"hddts\":{\"players\":[{\"user_name\":\"Bob\",\"head_id\":\"0\",\"score\":\"200\"}," +
                "{\"user_name\":\"Alice\",\"head_id\":\"1\",\"score\":\"300\"},{\"user_name\":\"Carol\",\"head_id\":\"1\",\"score\":\"100\"}]}}");
            string[] screens = run.Run("click CoverView/ButtonLayout/Rank_Button", "click ListView/allclose_Button", "screen",
                "click CoverView/ButtonLayout/Rank_Button", "screen").Split("> screen");

            Assert.DoesNotContain("ListView", screens[1]);
            Assert.Contains(Sound, screens[1]);
            const string row = "ListView/ScrollView/Viewport/Content/case(Clone)#";
            string[] names = { "Alice", "Bob", "Carol" }, scores = { "300", "200", "100" }, medals = { "first", "second", "third" };
            for (int i = 0; i < 3; i++)
            {
                // Rows are numbered from 1 in descending score: Alice with 300 takes row 1 and the
                // first medal, Bob with 200 row 2, Carol with 100 row 3.
                Assert.Contains(row + (i + 1) + "/" + medals[i] + " [image]", screens[2]);
                Assert.Contains(row + (i + 1) + "/name: " + names[i], screens[2]);
                Assert.Contains(row + (i + 1) + "/cord: " + scores[i], screens[2]);
            }
            // Only the stored players get rows; the guest without a score appears only in
            // mine-case, with the list label it shows before scoring.
            Assert.DoesNotContain(row + "4", screens[2]);
            string guest = (string)run.Self["user_name"];
            Assert.Contains("ListView/mine-case/list: 未上榜", screens[2]);
            Assert.Contains("ListView/mine-case/name: " + guest, screens[2]);

            JObject data = JObject.Parse(File.ReadAllText(run.DataFile));
            // Editing the file between runs gives the guest a score; 250 lies between Alice's 300
            // and Bob's 200, so mine-case shows the second medal.
            data["hddts"]["self"]["score"] = "250";
            File.WriteAllText(run.DataFile, data.ToString());
            string output = run.Run("click CoverView/ButtonLayout/Rank_Button", "screen");
            Assert.Contains("ListView/mine-case/second [image]", output);
            Assert.Contains("ListView/mine-case/cord: 250", output);
            Assert.Contains("ListView/mine-case/name: " + guest, output);
            Assert.DoesNotContain("未上榜", output);
        }

        [Fact]
        public void SkinChoosesAnUnlockedSkinForTheNextRoundAndExplainsALockedOne()
        {
            // Owning goods 2002 makes the second skin unlocked, while the third stays locked.
            using var run = new PlayerRun("{\"hddts\":{\"self\":{\"goods\":{\"2002\":1}},\"players\":[]}}");
            const string skin = "SkinView/all-background/Skin/skinbackground(Clone)#";
            string[] screens = run.Run("click CoverView/ButtonLayout/Skin_Button", "screen", "click " + skin + "2",
                "click " + skin + "3", "screen", "click SetSkinData/CloseBtn", "click SkinView/allclose_Button", "screen",
                "click CoverView/GameLayout/classical_Button", "wait 1", "screen").Split("> screen");

            // Skin rows follow the property order of Skins_BlackHole.json in the test output
            // directory, so row i+1 shows skins[i].
            JObject[] skins = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/JsonConfig/Skins_BlackHole.json")))
                .Properties().Select(p => (JObject)p.Value).ToArray();
            for (int i = 0; i < skins.Length; i++)
            {
                Assert.Contains(skin + (i + 1) + "/Name: " + skins[i]["UIName"], screens[1]);
            }
            Assert.Contains(skin + "1/choose [image]", screens[1]);
            Assert.DoesNotContain(skin + "2/lock", screens[1]);
            Assert.Contains(skin + "3/lock [image]", screens[1]);
            Assert.Contains(skin + "3/skinmask [image]", screens[1]);

            // Clicking skin 2 moves the choose mark to it; clicking the locked skin 3 opens
            // SetSkinData with that skin's icon and unlock text instead of choosing it.
            Assert.DoesNotContain(skin + "1/choose", screens[2]);
            Assert.Contains(skin + "2/choose [image]", screens[2]);
            Assert.Contains("SetSkinData/Icon/" + skins[2]["FileName_UI"] + " [image]", screens[2]);
            Assert.Contains("SetSkinData/Text/Text: " + skins[2]["UnlockCond_Text"], screens[2]);
            // The chosen skin's id is stored in goods 3000.
            Assert.Equal(2002, (int)run.Self["goods"]["3000"]);
            Assert.Single(Regex.Matches(File.ReadAllText(Path.Combine(run.Dir, "player.log")), "is unLock"));

            Assert.DoesNotContain("SetSkinData", screens[3]);
            Assert.DoesNotContain("SkinView", screens[3]);
            Assert.Contains(Sound, screens[3]);
            // The round started after closing the panel reports skins[1]'s FileName_BlackHole, the
            // skin chosen in the panel.
            Assert.Matches("\nPlayer .*, skin " + skins[1]["FileName_BlackHole"] + ",", screens[4]);
        }

        [Fact]
        public void HelpShowsTheHelpTextUntilClosed()
        {
            using var run = new PlayerRun();
            string[] screens = run.Run("click CoverView/ButtonLayout/Help_Button", "screen", "click HelpView/allclose_Button", "screen")
                .Split("> screen");

            // The help panel stays until its close button is pressed; the next screen has no
            // HelpView and does have the press sound.
            Assert.Contains("HelpView/allcase/imformation_Text: 怎么玩", screens[1]);
            Assert.DoesNotContain("HelpView", screens[2]);
            Assert.Contains(Sound, screens[2]);
        }

        [Fact]
        public void SettingsRefuseABadNameThenSubmitTheNameAndSexAndKeepTheVolumes()
        {
            // Sex 1 selects the man photo; the prefs file sets music to 0.25 and effects to 0.5
            // before the panel opens.
            using var run = new PlayerRun("{\"hddts\":{\"self\":{\"user_name\":\"Neo\",\"sex\":1,\"head_id\":\"1\"},\"players\":[]}}");
            File.WriteAllText(run.PrefsFile, "{\"Setting_Music\": 0.25, \"Setting_Sfx\": 0.5}");
            string[] screens = run.Run("click CoverView/ButtonLayout/Setting_Button", "screen",
                "type SetView/name/name_Input 我是admin", "click SetView/sure_Button", "screen",
                "type SetView/name/name_Input 小明", "toggle SetView/sex/womansexcase_Toggle",
                "slide SetView/Music_Slider 0.3", "slide SetView/Audio_Slider 0.6", "click SetView/sure_Button", "screen",
                "click CoverView/ButtonLayout/Rank_Button", "screen").Split("> screen");

            Assert.Contains("SetView/name/name_Input [input \"Neo\"]", screens[1]);
            Assert.Contains("SetView/photo-case/photo-size/man [image]", screens[1]);
            Assert.Contains("SetView/Music_Slider [slider 0.25]", screens[1]);
            // Slider values print with two decimals, so 0.5 shows as 0.50.
            Assert.Contains("SetView/Audio_Slider [slider 0.50]", screens[1]);

            // Refused: the name field emptied, the panel still open, and no submit (its toast would be the last one).
            Assert.Contains("SetView/name/name_Input [input \"\"]", screens[2]);
            // The typed name is refused because it contains admin, one of LyGames.BadWords, which
            // isBadWord matches case-insensitively anywhere in the text.
            Assert.Contains("== toast ==" + Environment.NewLine + "名字中含有非法字符,请重新输入", screens[2]);
            Assert.Contains("SetView/sure_Button [button]", screens[2]);

            // With an accepted name, submitting closes the panel and applies the slider values 0.3
            // and 0.6 to music and effects at once.
            Assert.DoesNotContain("SetView", screens[3]);
            Assert.Contains("提交成功", screens[3]);
            Assert.Contains("BgMusic: MusicMenu (loop) volume 0.3", screens[3]);
            Assert.Contains(Sound + " volume 0.6", screens[3]);
            Assert.Contains("ListView/mine-case/name: 小明", screens[4]);
            Assert.Equal("小明", (string)run.Self["user_name"]);
            // Toggling the woman option stores sex 2.
            Assert.Equal(2, (int)run.Self["sex"]);
            JObject prefs = JObject.Parse(File.ReadAllText(run.PrefsFile));
            // The saved volumes are compared to five decimal places.
            Assert.Equal(0.3, (double)prefs["Setting_Music"], 5);
            Assert.Equal(0.6, (double)prefs["Setting_Sfx"], 5);
        }
    }
}
