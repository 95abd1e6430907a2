/*
 * Starts the console player with no data file, presses back at the cover menu, and answers the
 * exit prompt first no and then yes. It checks that a guest profile is created and saved, and that
 * a later run reuses that profile and takes its volumes from the prefs file.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace BlackHole.Tests
{
    public class GameStartTests
    {
        [Fact]
        public void BootsToTheCoverMenuAndTheBackKeyAsksBeforeQuitting()
        {
            using var run = new PlayerRun();
            string output = run.Run("screen", "back", "confirm no", "screen", "back", "confirm yes", "screen");

            Assert.Contains("CoverView/GameLayout/classical_Button [button]", output);
            Assert.Contains("CoverView/ButtonLayout/Setting_Button [button]", output);
            Assert.Contains("BgMusic: MusicMenu (loop) volume 1", output);
            // `confirm no` keeps the game running (a second screen), `confirm yes` ends it before the last screen.
            Assert.Equal(2, Regex.Matches(output, "== panels ==").Count);
            Assert.Contains("player ended", output);

            string guest = (string)run.Self["user_name"];
            Assert.Matches("^游客\\d{4}$", guest);
            // Goods entry 3000 holds the selected skin's id: 2001 by default, and MenuPanelTests
            // sees it become 2002 once the second skin is chosen.
            Assert.Equal(1, (int)run.Self["goods"]["2001"]);
            Assert.Equal(0, (int)run.Self["goods"]["2002"]);
            Assert.Equal(2001, (int)run.Self["goods"]["3000"]);

            System.IO.File.WriteAllText(run.PrefsFile, "{\"Setting_Music\": 0.25, \"Setting_Sfx\": 0.5}");
            output = run.Run("screen");
            Assert.Equal(guest, (string)run.Self["user_name"]);
            Assert.Contains("BgMusic: MusicMenu (loop) volume 0.25", output);
            Assert.Contains("SFX_Effects_2: silent, volume 0.5", output);
        }
    }
}
