/*
 * Covers the single-player round and two skin unlocks. The single-round and comment tests run the
 * player process and split its output on the panels header. The felix test runs in-process: it
 * sets DataManager's best round rank directly and calls CheckSkinUnlock. Any test that unlocks
 * skin 2004 in the in-process world locks it again at the end.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using BlackHole.Managers;
using QFramework;
using UnityEngine;
using Xunit;
using ZallaVexFramework.Singleton;

namespace BlackHole.Tests
{
    public class SingleAndUnlockTests
    {
        /// <summary>
        /// From (20,0,-25) to 21 small objects of the city, one after another: joystick x, y and seconds of each leg.
        /// </summary>
        private static readonly string[] Route =
        {
            "-0.37 -0.93 0.62", "-1.00 -0.04 0.97", "-0.11 -0.99 1.15", "-0.67 0.74 1.87", "0.11 0.99 0.97",
            "-0.18 0.98 1.22", "-0.98 0.20 1.03", "0.05 1.00 0.97", "-0.01 1.00 1.02", "0.99 0.12 1.33",
            "0.98 -0.21 1.02", "0.05 -1.00 0.88", "-0.07 -1.00 1.05", "0.25 -0.97 1.17", "1.00 0.00 0.70",
            "1.00 -0.01 1.30", "1.00 0.02 1.00", "-0.63 0.78 1.30", "-0.98 0.19 1.03", "-0.24 0.97 0.95",
            "1.00 0.01 1.15",
        };

        [Fact]
        public void SingleRoundEndsWithTheEatenShareInThePopup()
        {
            var commands = new List<string> { "click CoverView/GameLayout/oneself_Button", "wait 3.1", "screen" };
            // Each leg becomes a move at (x, y), followed by a wait of the leg's seconds.
            foreach (string leg in Route)
            {
                string[] p = leg.Split(' ');
                commands.Add("move " + p[0] + " " + p[1]);
                commands.Add("wait " + p[2]);
            }
            // move 0 0 releases the joystick, and waiting 190 s runs the round out so the popup
            // appears; continue and close are then tried in turn.
            commands.AddRange(new[] { "move 0 0", "wait 190", "screen", "click PersonalView/allcontinue_Button", "wait 3.5", "screen",
                "wait 190", "click PersonalView/closeBtn", "screen" });
            using var run = new PlayerRun();
            // screens[1] is the round's start, screens[2] the end popup, screens[3] the new round
            // and screens[4] the cover menu.
            string[] screens = Regex.Split(run.Run(commands.ToArray()), "== panels ==");

            Assert.Contains("GamePageView/OneSelfView/Slider/SliderValue: 0.00%", screens[1]);
            Assert.Contains("Player 游客", screens[1]);
            Assert.Contains("at (20.0, -25.0)", screens[1]);
            // The popup shows the HUD's last share in whole percent and lights the markers at or below it.
            double share = double.Parse(Regex.Match(screens[2], @"OneSelfView/Slider/SliderValue: ([\d.]+)%").Groups[1].Value);
            // The popup truncates the share to whole percent: 37.85% would show as 37%, lighting
            // the 25 marker and leaving 50 and 75 plain.
            int percent = (int)share;
            Assert.True(percent >= 25, "the hole ate " + share + "%");
            Assert.Contains("PersonalView/Progress_Text: " + percent + "%", screens[2]);
            foreach (int marker in new[] { 25, 50, 75 })
            {
                Assert.Contains("PersonalView/" + marker + "% [image" + (marker <= percent ? " #FFFF00]" : "]"), screens[2]);
            }
            // allcontinue plays a new round from 0%, closeBtn goes back to the cover menu.
            Assert.Contains("OneSelfView/timeCase/Time: 03:00", screens[3]);
            Assert.Contains("GamePageView/OneSelfView/Slider/SliderValue: 0.00%", screens[3]);
            Assert.DoesNotContain("[Top] PersonalView", screens[3]);
            Assert.Contains("CoverView/GameLayout/oneself_Button [button]", screens[4]);
            Assert.DoesNotContain("[Top] PersonalView", screens[4]);
        }

        [Fact]
        public void FirstClassicRoundOffersTheCommentUnlockOnce()
        {
            // Comment = true sets LYGAME_COMMENT to 1, so isComment lets the first classic round
            // end with the review dialog over the end view.
            using var no = new PlayerRun { Comment = true };
            string[] screens = Regex.Split(no.Run("click CoverView/GameLayout/classical_Button", "wait 190", "screen",
                "click ShowComment/No", "screen", "click ClassicalEndView/Continue_Button", "wait 190", "screen"), "== panels ==");
            Assert.Contains("ShowComment/Go [button]", screens[1]);
            Assert.Contains("ClassicalEndView", screens[1]);
            Assert.DoesNotContain("ShowComment/Go", screens[2]);
            Assert.DoesNotContain("felix_icon", screens[2]);
            // After No, goods 2003 stays 0 while 8848 is set to 1, and the second round's end
            // shows no dialog.
            Assert.Equal(0, (int)no.Self["goods"]["2003"]);
            Assert.Equal(1, (int)no.Self["goods"]["8848"]);
            // A second round offers no dialog.
            Assert.Contains("ClassicalEndView", screens[3]);
            Assert.DoesNotContain("ShowComment/Go", screens[3]);

            using var go = new PlayerRun { Comment = true };
            // openComment calls back at once, so Go leads straight to goods 2003 = 1 and the felix
            // icon on ShowText.
            screens = Regex.Split(go.Run("click CoverView/GameLayout/classical_Button", "wait 190", "click ShowComment/Go", "screen"), "== panels ==");
            Assert.DoesNotContain("ShowComment/Go", screens[1]);
            Assert.Contains("ShowText(Clone)/felix_icon [image]", screens[1]);
            Assert.Equal(1, (int)go.Self["goods"]["2003"]);
            Assert.Equal(1, (int)go.Self["goods"]["8848"]);
        }

        [Fact]
        public void ClassicRankAtOrAboveTheThresholdUnlocksTheFelixSkin()
        {
            World.Boot();
            DataManager data = Singleton<DataManager>.Instance;
            GameObject icon = CMonoSingleton<ShowText>.Instance.felix_icon;

            // Rank 4 is below the threshold, giving no unlock, no goods and no icon; rank 3
            // unlocks skin 2004, sets goods 2004 to 1 and shows the icon.
            data.HighestRank_SingleRound = 4;
            Singleton<GameController>.Instance.CheckSkinUnlock();
            Assert.Equal(0, data.SkinData["2004"].IsUnlocked);
            Assert.Equal(0, Global.GameRank.GetSelfGoods(2004));
            Assert.False(icon.activeSelf);

            data.HighestRank_SingleRound = 3;
            Singleton<GameController>.Instance.CheckSkinUnlock();
            Assert.Equal(1, data.SkinData["2004"].IsUnlocked);
            Assert.Equal(1, Global.GameRank.GetSelfGoods(2004));
            Assert.True(icon.activeSelf);
            // The icon hides itself within about two seconds.
            World.Run(2.1f);
            Assert.False(icon.activeSelf);

            // The skin panel shows it unlocked.
            CSingleton<MainViewController>.Instance.OpenSkinView();
            // Exactly one SkinSet holds skin 2004, and both its lock and mask images are off.
            SkinSet felix = Object.FindObjectsOfType<SkinSet>().Single(s => s.Skin.ID == "2004");
            Assert.False(felix.Lock.enabled);
            Assert.False(felix.Mask.enabled);
            CSingleton<MainViewController>.Instance.CloseSkinView();
            // Locking the skin again keeps it locked for the other in-process tests.
            data.SetSkinUnlockStatus("2004", false);
        }
    }
}
