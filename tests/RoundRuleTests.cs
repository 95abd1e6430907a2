/*
 * Tests the hole rules in-process. Each test boots the world, starts play and instantiates the
 * AIHoles prefab, whose pool supplies the holes. Holes and objects are placed on the x axis.
 * World.Run then advances time, so that eating, kills, revival, growth and the live rank take
 * effect before the asserts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BlackHole.Classic;
using BlackHole.Managers;
using BlackHole.Player;
using BlackHole.SceneObject;
using PathologicalGames;
using QFramework;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace BlackHole.Tests
{
    /// <summary>The rules a round rests on, on AI holes spawned from the game's own pool, in the booted world.</summary>
    public class RoundRuleTests : IDisposable
    {
        private readonly GameObject pool;

        public RoundRuleTests()
        {
            World.Boot();
            Singleton<GameController>.Instance.OnPlayGame();
            pool = Object.Instantiate(Resources.Load<GameObject>("Prefabs/SceneObj/AIHoles"));
        }

        public void Dispose()
        {
            Object.Destroy(pool);
            // Destroy takes effect at the end of a frame, so one short step carries out the
            // removal.
            World.Run(0.02f);
        }

        private BlackHoleCtrl Hole(string name, float x, int score = 0)
        {
            // Adding the score and running CheckLevelUp at once starts the hole at the level its
            // score earns.
            Transform t = PoolManager.Pools["AIHoles"].Spawn("Enemy_AI");
            t.position = new Vector3(x, 0, 0);
            var hole = t.GetComponent<BlackHoleCtrl>();
            hole.SetHoleName(name);
            hole.AddScore(score);
            hole.CheckLevelUp();
            return hole;
        }

        private GameObject Thing(string kind, float x, float size)
        {
            // A Consumable tag and a square box of side size on an ObjBase make the object edible
            // here; parenting it under pool lets Dispose clear it.
            var go = new GameObject(kind) { tag = "Consumable" };
            go.AddComponent<BoxCollider>().size = new Vector3(size, 1, size);
            go.AddComponent<ObjBase>();
            go.transform.SetParent(pool.transform);
            go.transform.position = new Vector3(x, 0, 0);
            return go;
        }

        [Fact]
        public void AHoleEatsOnlyWhatIsBelowItsLevelAndWhollyInside()
        {
            BlackHoleCtrl hole = Hole("eater", 0);
            int eatenBefore = Singleton<DataManager>.Instance.SceneObjsScorCount;
            // With the hole at 0, the cone spans 0 to 0.6 and is eaten, the 1.2-wide bin counts as
            // too big though it overlaps, and the hydrant spans 0.5 to 1.3 and sticks out.
            GameObject inside = Thing("Cone", 0.3f, 0.6f);
            GameObject tooBig = Thing("Bin", -0.2f, 1.2f);
            GameObject halfOut = Thing("Hydrant", 0.9f, 0.8f);

            World.Run(0.5f);

            Assert.False(inside.activeSelf);
            // An eaten object is hidden and retagged Unconsumable; the cone adds 2 to the hole's
            // score and 1 to the scene's eaten count.
            Assert.Equal("Unconsumable", inside.tag);
            Assert.Equal(2, hole.HoleData.CurrentScore_Total);
            Assert.Equal(eatenBefore + 1, Singleton<DataManager>.Instance.SceneObjsScorCount);
            Assert.True(tooBig.activeSelf && halfOut.activeSelf);
        }

        [Fact]
        public void AHoleSwallowsAWeakerHoleUnlessInvincibleOrItselfDeadAndTheVictimRevivesAtLevelOne()
        {
            // 35 points reach level 3 and 12 points reach level 2, so the eater outranks a victim
            // half a unit away.
            BlackHoleCtrl eater = Hole("eater", 0, 35);
            BlackHoleCtrl victim = Hole("victim", 0.5f, 12);
            Assert.Equal(3, eater.HoleData.CurrentHoleLevel);
            Assert.Equal(2, victim.HoleData.CurrentHoleLevel);

            // An invincible victim survives, then a dead eater cannot eat; only with both alive is
            // the victim swallowed.
            victim.BlackHoleState = BlackHoleState.Invincible;
            World.Run(0.2f);
            Assert.Equal(BlackHoleState.Invincible, victim.BlackHoleState);

            victim.BlackHoleState = BlackHoleState.Alive;
            eater.BlackHoleState = BlackHoleState.Dead;
            World.Run(0.2f);
            Assert.Equal(BlackHoleState.Alive, victim.BlackHoleState);

            eater.BlackHoleState = BlackHoleState.Alive;
            World.Run(0.2f);
            Assert.Equal(BlackHoleState.Dead, victim.BlackHoleState);
            Assert.Equal("eater", victim.HoleData.AttackerName);
            Assert.Equal(1, eater.HoleData.CurrentKillCount_Total);
            // A kill adds 20 points: 35 + 20 = 55.
            Assert.Equal(35 + 20, eater.HoleData.CurrentScore_Total);

            // The victim is moved far off so it is not swallowed again while waiting. After 3.1 s
            // it is back, invincible, at level 1 with its 12 points kept, and after 3 more seconds
            // it is alive.
            victim.transform.position = new Vector3(50, 0, 0);
            World.Run(3.1f);
            Assert.Equal(BlackHoleState.Invincible, victim.BlackHoleState);
            Assert.Equal(1, victim.HoleData.CurrentHoleLevel);
            Assert.Equal(12, victim.HoleData.CurrentScore_Total);
            World.Run(3f);
            Assert.Equal(BlackHoleState.Alive, victim.BlackHoleState);
        }

        [Fact]
        public void LevelUpsGrowTheHoleUpToTheTopLevelAndTheReviveResetShrinksIt()
        {
            BlackHoleCtrl hole = Hole("grower", 0, 9);
            Transform body = hole.transform.Find("BlackHole");
            var reached = new List<string>();
            hole.HoleData.LevelUpEvent += (current, next) => reached.Add(current.Level);
            Assert.Equal(1, hole.HoleData.CurrentHoleLevel);

            // From 9 points at level 1, 26 more make 35, enough for two level-ups in one check;
            // the handler records levels 2 and 3, and the body scale reaches 2.3.
            hole.AddScore(1 + 25);
            hole.CheckLevelUp();
            World.Run(0.6f);
            Assert.Equal(new[] { "2", "3" }, reached);
            Assert.Equal(0, hole.HoleData.CurrentScore_ThisLevel);
            Assert.Equal(2.3f, body.localScale.x, 3);

            hole.AddScore(100000);
            hole.CheckLevelUp();
            Assert.Equal(Singleton<DataManager>.Instance.MaxHoleLevel, hole.HoleData.CurrentHoleLevel);
            World.Run(0.6f);

            // ResetLevelData drops the hole to level 1, raises the event with level 1 and scales
            // the body back to 1.
            hole.HoleData.ResetLevelData();
            World.Run(0.6f);
            Assert.Equal(1, hole.HoleData.CurrentHoleLevel);
            Assert.Equal("1", reached.Last());
            Assert.Equal(1f, body.localScale.x, 3);
        }

        [Fact]
        public void TheLiveRankListsTheTopThreeByScoreAndThePlayersOwnRank()
        {
            // The holes stand 20 units apart so none eats another; scores 40, 12 and 7 give the
            // top three a, c, b, and me is added as a fourth row with rank 4.
            var holes = new List<BlackHoleCtrl> { Hole("me", -30, 5), Hole("a", -10, 40), Hole("b", 10, 7), Hole("c", 30, 12) };
            Singleton<DataManager>.Instance.SingleRoundPlayers = holes;
            Singleton<DataManager>.Instance.myPlayerData = holes[0].HoleData;
            var ranking = new GameObject("rank");
            ranking.transform.SetParent(pool.transform);
            ranking.AddComponent<ClassicRankManager>();

            World.Run(0.05f);
            var page = (GamePageViewModel)ZallaVexFramework.Singleton.CSingleton<GamePageController>.Instance[0];
            List<PlayerRankData> rows = page.PlayerRankDataList.Value;
            Assert.Equal(new[] { "a", "c", "b", "me" }, rows.Select(r => r.playerName));
            Assert.Equal(new[] { "40", "12", "7", "5" }, rows.Select(r => r.levelScore));
            Assert.Equal(4, rows[3].rankID);

            // At 105 points me leads, so it heads the top three and its own row reads rank 1.
            holes[0].AddScore(100);
            World.Run(0.05f);
            rows = page.PlayerRankDataList.Value;
            Assert.Equal(new[] { "me", "a", "c", "me" }, rows.Select(r => r.playerName));
            Assert.Equal(1, rows[3].rankID);
        }
    }
}
