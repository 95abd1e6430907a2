/*
 * Plays classic rounds end to end, once through the player process and once in-process.
 * CheckEndView parses the end view's eight leaderboard rows and returns the reward at the player's
 * row. The process test adds two such rewards to the seeded score to check what was submitted.
 */
using System.Linq;
using System.Text.RegularExpressions;
using BlackHole.Managers;
using QFramework;
using UnityEngine;
using ZallaVexFramework.Singleton;
using Xunit;

namespace BlackHole.Tests
{
    public class RoundTests
    {
        private static readonly int[] Rewards = { 100, 80, 60, 50, 40, 30, 20, 10 };

        /// <summary>Checks an end view's eight rows and returns the reward of the player's row.</summary>
        private static int CheckEndView(string screen)
        {
            // Splitting on each Grid(Clone) row header and dropping the text before the first
            // leaves one string per row, starting just after "[image".
            string[] rows = Regex.Split(screen, "GridParent/Grid\\(Clone\\)#\\d+ \\[image").Skip(1).ToArray();
            Assert.Equal(8, rows.Length);
            int[] scores = rows.Select(r => int.Parse(Regex.Match(r, "/Score: (\\d+)亿光年").Groups[1].Value)).ToArray();
            Assert.Equal(scores.OrderByDescending(s => s), scores);
            Assert.Equal(Rewards, rows.Select(r => int.Parse(Regex.Match(r, "/OtherScore: \\+(\\d+)").Groups[1].Value)));
            int mine = System.Array.FindIndex(rows, r => r.Contains("/Name: me\n"));
            // The player's row is the one whose image tag carries the colour #F8EB5E.
            Assert.StartsWith(" #F8EB5E]", rows[mine]);
            return Rewards[mine];
        }

        [Fact]
        public void ClassicRoundsEndOnTheLeaderboardSubmitTheRewardedScoreAndContinue()
        {
            using var run = new PlayerRun("{\"hddts\":{\"self\":{\"user_name\":\"me\",\"sex\":1,\"head_id\":\"1\",\"score\":\"50\"},\"players\":[]}}");
            string[] rounds = run.Run("click CoverView/GameLayout/classical_Button", "wait 190", "screen",
                "click ClassicalEndView/Continue_Button", "wait 190", "screen",
                "click ClassicalEndView/Continue_Button", "wait 5", "screen").Split("> click ClassicalEndView");

            int rewards = CheckEndView(rounds[0]) + CheckEndView(rounds[1]);
            // Rewards go by finishing place; for example, 3rd and then 1st give 50 + 60 + 100 =
            // 210, saved as the string "210".
            Assert.Equal((50 + rewards).ToString(), (string)run.Self["score"]);

            // The third round still spawns eight holes, the seven AI with distinct names.
            string[] holes = Regex.Matches(rounds[2], "^(Player|Enemy_AI) (\\S+):", RegexOptions.Multiline)
                .Select(m => m.Groups[2].Value).ToArray();
            // Player and Enemy_AI lines both count, so eight distinct names means no AI name
            // repeats.
            Assert.Equal(8, holes.Distinct().Count());
        }

        [Fact]
        public void AClassicModeEnabledAgainRunsAFullRoundWithAllItsPlayers()
        {
            World.Boot();
            GameController game = Singleton<GameController>.Instance;
            game.OnStartGame(SceneType.Classic);
            World.Run(190);
            Assert.Equal(GameController.GameState.End, game.CurGameState);

            game.OnRestartGame();
            GameObject mode = GameObject.Find("ClassicMode");
            // Switching the mode object off and on enables it again; ten seconds later a round is
            // playing with eight players.
            mode.SetActive(false);
            mode.SetActive(true);
            World.Run(10);
            Assert.Equal(GameController.GameState.Playing, game.CurGameState);
            Assert.Equal(8, Singleton<DataManager>.Instance.SingleRoundPlayers.Count);

            ((ClassicalEndViewModel)CSingleton<GamePageController>.Instance[1]).CloseBtn();
            World.Run(1);
            // A top-three finish may have unlocked the rank skin; the other tests start with it locked.
            Singleton<DataManager>.Instance.SetSkinUnlockStatus("2004", false);
        }
    }
}
