/*
 * Drives the game flow as a singleton. Each lifecycle method sets the current state and
 * Time.timeScale. OnStartGame clears the round lists, then loads the chosen scene and runs
 * SceneLoader.StartLoad once it is loaded. SpawnPlayer places the main hole and, in Classic, one
 * AI per free spawn point, then hands its player list by reference to DataManager. CheckSkinUnlock
 * compares the stored best rank against the skin table and may offer a store comment as an unlock
 * route.
 */
using BlackHole.Global;
using BlackHole.Loader;
using BlackHole.Player;
using ZallaVexFramework.Log;
using ZallaVexFramework.Singleton;
using ZallaVexFramework.UI;
using lygame;
using PathologicalGames;
using QFramework;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BlackHole.Managers
{
	public class GameController : Singleton<GameController>
	{
		/// <summary>
		/// Static flag that GameLoader sets once setup is done; only the first loader runs setup.
		/// </summary>
		public static bool Init = false;

		private GameController() { }

		#region 游戏状态管理

		/// <summary>
		/// Each On* method except OnGameExit sets one of these and Time.timeScale; OnResumeGame and
		/// OnRestartGame both go back to Playing.
		/// </summary>
		public enum GameState
		{
			MainMenu,
			Start,
			Playing,
			Pause,
			Resume,
			PlayerDead,
			End,
			Exit
		}

		/// <summary>
		/// 当前游戏状态
		/// </summary>
		public GameState CurGameState { get { return this.curGameState; } }
		private GameState curGameState;

		public enum EndGameType
		{
			Normal,
			Win,
			Fail
		}
		#endregion
		/// <summary>
		/// 玩家单场游戏所有玩家
		/// </summary>
		private List<BlackHoleCtrl> playerList;

		#region 玩家选中与生成
		/// <summary>
		/// 我的玩家
		/// </summary>
		private Transform playerTransform;
        /// <summary>
        /// Overwritten by each AI spawn, so it refers only to the latest AI.
        /// </summary>
        private Transform AITransform;
        /// <summary>
        /// 已用名字ID池
        /// </summary>
        private List<int> usedName;

        #endregion

        /// <summary>
        /// 框架初始化完成自动调用
        /// </summary>
        public override void OnSingletonInit()
		{
			base.OnSingletonInit();
		}

        #region 游戏逻辑流程管理

        /// <summary>
        /// 当前游戏状态：主菜单
        /// </summary>
        public void OnMainMenu()
		{
			Time.timeScale = 1;
			curGameState = GameState.MainMenu;

			DespawnPlayer();
		}

		/// <summary>
		/// 当前游戏状态：玩家选定模式后点击开始游戏
		/// </summary>
		public void OnStartGame(SceneType type)
		{
			Time.timeScale = 1;
			curGameState = GameState.Start;
			// Creates or clears playerList and usedName before loading; SpawnPlayer relies on both
			// existing, so OnStartGame must run before any spawn.
			UIMgr.CloseUI<CoverView>();

			//玩家和AI玩家添加到玩家表
			if (playerList == null)
				playerList = new List<BlackHoleCtrl>();
			else
				playerList.Clear();

			//名字添加到玩家名表
			if (usedName == null)
				usedName = new List<int>();
			else
				usedName.Clear();
            //异步跳转场景, 并在场景加载完成后在场景中加载当前场景下人物
    
            MonoSingleton<SceneChangeManager>.Instance.LoadLevel(type, ()=>MonoSingleton<SceneLoader>.Instance.StartLoad(type));
        }

        /// <summary>
        /// 当前游戏状态：游戏开始
        /// </summary>
        public void OnPlayGame()
		{
			Time.timeScale = 1;
			curGameState = GameState.Playing;
		}

		/// <summary>
		/// 当前游戏状态：游戏暂停
		/// </summary>
		public void OnPauseGame()
		{
			// A timeScale of 0 freezes scaled time and physics; every other state-setting method
			// restores 1.
			Time.timeScale = 0;
			curGameState = GameState.Pause;
		}

		/// <summary>
		/// 当前游戏状态：游戏恢复
		/// </summary>
		public void OnResumeGame()
		{
			Time.timeScale = 1;
			curGameState = GameState.Playing;
		}

		/// <summary>
		/// 当前游戏状态：玩家死亡
		/// </summary>
		public void OnPlayerDead()
		{
			Time.timeScale = 1;
			curGameState = GameState.PlayerDead;
		}

		/// <summary>
		/// 当前游戏状态：玩家复活并继续游戏
		/// </summary>
		public void OnRestartGame()
		{
			// Only this state change zeroes TotalScore_SingleRound.
			Singleton<DataManager>.Instance.TotalScore_SingleRound = 0;
			Time.timeScale = 1;
			curGameState = GameState.Playing;
		}

		/// <summary>
		/// 当前游戏状态：游戏结束
		/// </summary>
		public void OnGameEnd()
		{
			Time.timeScale = 1;
			curGameState = GameState.End;
		}
		/// <summary>
		/// 游戏退出
		/// </summary>
		public void OnGameExit()
		{
			// Quits only if the exit prompt reports confirmation; a declined prompt leaves the
			// state untouched.
			LyGames.openExitGame((bool isConfirmExit) =>
			{
				if (isConfirmExit)
				{
					Application.Quit();
				}
			});
		}
        #endregion

        #region 人物生成与销毁
        /// <summary>
        /// 根据选择场景生成不同人物数量
        /// </summary>
        public void SpawnPlayer(SceneType type)
		{
			// BattlePlayer spawns nothing, so a Battle round shares an empty list. A reload (Continue) spawns
			// anew, so the names of the last round are free again.
			usedName.Clear();
			// SceneType values without a case fall through the switch and spawn nothing.
			switch (type)
			{
				case SceneType.Single:
					SinglePlayer();
					break;
				case SceneType.Classic:
					ClassicPlayer();
					break;
				case SceneType.Battle:
					BattlePlayer();
					break;
			}
            //玩家表同步至玩家数据表
            Singleton<DataManager>.Instance.SingleRoundPlayers = playerList;
        }
		/// <summary>
		/// 销毁当前本体玩家
		/// </summary>
		public void DespawnPlayer()
		{
			if (playerTransform != null)
			{
				PoolManager.Pools["BlackHoles"].Despawn(playerTransform);
			}
		}
        #region 人物生成细节
        /// <summary>
        /// 生成单机游戏玩家黑洞
        /// </summary>
        /// <param name="bornPlace"></param>
        private void SpawnMainPlayer(Vector3 bornPlace)
		{
			// The pooled instance is renamed and moved to the scene root before placement.
			playerTransform = PoolManager.Pools["BlackHoles"].Spawn("Player");
			playerTransform.name = "Player";
			playerTransform.SetParent(null);
			playerTransform.position = bornPlace;
			BlackHoleCtrl player = playerTransform.GetComponent<BlackHoleCtrl>();
			// The hole is named after the server-side user_name from GetSelfInfo.
			player.SetHoleName(GameRank.GetSelfInfo().user_name);
            //玩家数据表添加玩家数据
            Singleton<DataManager>.Instance.myPlayerData = player.HoleData;

            playerList.Add(player);



        }
        /// <summary>
        /// 生成AI本体单机游戏玩家黑洞
        /// </summary>
        /// <param name="bornPlace"></param>
        private void SpawnAiPlayer(Vector3 bornPlace)
		{
			// AIs come from a separate AIHoles pool, under the Enemy_AI prefab name.
			AITransform = PoolManager.Pools["AIHoles"].Spawn("Enemy_AI");
			AITransform.name = "Enemy_AI";
			AITransform.SetParent(null);
			AITransform.position = bornPlace;

            BlackHoleCtrl player = AITransform.GetComponent<BlackHoleCtrl>();
            player.SetHoleName(GetRandomName());

            playerList.Add(player);
        }
        /// <summary>
        /// 读取玩家名表并为AI赋同名,防止同名
        /// </summary>
        /// <returns></returns>
        private string GetRandomName()
        {
            // Draws an index from 0 to Count-1 and redraws by recursion while it is in usedName.
            // For example, with names A, B, C and A, B taken, draws repeat until index 2 comes up.
            // Names stay distinct within one spawn while unused names remain.
            int nameID = UnityEngine.Random.Range(0, Singleton<DataManager>.Instance.RandomName.Count);
            if (usedName.Contains(nameID)){
                return GetRandomName();
            }
            usedName.Add(nameID);
            return Singleton<DataManager>.Instance.RandomName[nameID];
        }

        /// <summary>
        /// 单机游戏出生点列表
        /// </summary>
        private void SinglePlayer()
		{
			//临时逻辑，暂定玩家出生点坐标(20，0，-25)
			SpawnMainPlayer(new Vector3(20, 0, -25));
		}
		/// <summary>
		/// 经典游戏出生点列表
		/// </summary>
		private void ClassicPlayer()
		{
			//生成主玩家
			GameObject birthPoint = GameObject.Find("BornPoint");
			// Every child of the BornPoint object is a spawn point; at least one is needed,
			// because the player takes one at random.
			int birthPointCount = birthPoint.transform.childCount;
            List<Transform> birthPointList = new List<Transform>(birthPointCount);
			for (int i = 0; i < birthPointCount; i++)
			{
                birthPointList.Add(birthPoint.transform.GetChild(i));
            }

            //玩家生成在随机出生点
            int randomIndex = Random.Range(0, birthPointCount);
			Transform randomBirthPoint = birthPointList[randomIndex];
            SpawnMainPlayer(randomBirthPoint.position);
            //玩家生成后, 其他AI出生点表
            birthPointList.RemoveAt(randomIndex);

            //生成AI玩家
            for (int j = 0; j < birthPointList.Count; j++)
			{
                // One AI per remaining point, so the AI count equals children minus one; for
                // example, 8 points give 7 AIs, each with its own name.
                SpawnAiPlayer(birthPointList[j].position);
			}            
		}
		/// <summary>
		/// 对战模式界面样式 (暂不开发)
		/// </summary>
		private void BattlePlayer()
		{ }
		#endregion
		#endregion

		#region 皮肤解锁机制
		/// <summary>
		/// 皮肤解锁
		/// </summary>
		public void CheckSkinUnlock()
        {
            // Runs two passes over skin IDs in the dictionary's key order. The first opens the
            // comment prompt for at most one locked comment-unlock skin; the second unlocks by
            // rank.
            string[] skinArray = new string[Singleton<DataManager>.Instance.SkinData.Keys.Count];
            Singleton<DataManager>.Instance.SkinData.Keys.CopyTo(skinArray, 0);

            //优先解锁评价解锁皮肤
            for (int i = 0; i < skinArray.Length; i++)
            {
                if (Singleton<DataManager>.Instance.SkinData[skinArray[i]].IsUnlocked == 0
        && Singleton<DataManager>.Instance.SkinData[skinArray[i]].UnlockCond_StoreComment == 1)
                {
                    // Breaks after the first match, so only one comment prompt is shown per check.
                    this.OpenCommentUI(skinArray[i]);
                    break;
                }
                else
                {
                    this.Log(Singleton<DataManager>.Instance.SkinData[skinArray[i]].UIName + " is already unlocked.");
                }
            }

            //逐一判断是否满足解锁条件，满足条件则解锁
            for (int i = 0; i < skinArray.Length; i++)
            {
                // A rank condition of -1 means the skin has no rank unlock.
                if (Singleton<DataManager>.Instance.SkinData[skinArray[i]].IsUnlocked == 0
                        && Singleton<DataManager>.Instance.SkinData[skinArray[i]].UnlockCond_SingleHighestRank_Classic != -1)
                {
                    // A lower rank number is better: with a condition of 3, a best rank of 2
                    // unlocks the skin (2 <= 3) but a best rank of 4 does not.
                    if (Singleton<DataManager>.Instance.HighestRank_SingleRound
                        <= Singleton<DataManager>.Instance.SkinData[skinArray[i]].UnlockCond_SingleHighestRank_Classic)
                    {
                        Singleton<DataManager>.Instance.SetSkinUnlockStatus(skinArray[i], true);
                        // Showfelix_icon(2) runs once for each skin unlocked in this pass.
                        CMonoSingleton<ShowText>.Instance.Showfelix_icon(2);
                    }
                }
                else
                {
                    this.Log(Singleton<DataManager>.Instance.SkinData[skinArray[i]].UIName + " is already unlocked.");
                }
            }
        }
        
        /// <summary>
        /// 打开评价界面
        /// </summary>
		private void OpenCommentUI(string unlockSkinID)
        {
            //如果是首次启动新手且此用户ID没有五星评价记录
			if (LyGames.isComment() && GameRank.GetSelfGoods(8848, 0) == 0)
            {
                // Reached only when LyGames.isComment() is true and goods 8848 is still 0, the
                // default that ServerDataInit registers.
                this.Log(Singleton<DataManager>.Instance.SkinData[unlockSkinID].UIName
                    + "supports CommentUnlock. New User confirmed. CommentUI opened.");
                UIMgr.OpenUI<ShowComment>(AutoLayerTag.Middle, null, null, false);
                ShowComment.Instance.RegistBtnEvent(() =>
                {
                    this.Log("GoToStore btn selected.");
                    // Disabling the button stops repeat taps from opening the store comment again
                    // while one is pending.
                    ShowComment.Instance.GoBtn.interactable = false;

                    LyGames.openComment(()=>
                    {
                        // The skin unlocks only when openComment invokes this callback.
                        Singleton<DataManager>.Instance.SetSkinUnlockStatus(unlockSkinID, true);
                        UIMgr.CloseUI<ShowComment>();
                        CMonoSingleton<ShowText>.Instance.Showfelix_icon(2);
                        this.Log("Comment succeeded. Skin unlocked. CommentUI closed.");
                    });
                }
                ,()=>
                {
                    // Declining just closes the view; the skin stays locked and can be offered
                    // again by the next CheckSkinUnlock.
                    UIMgr.CloseUI<ShowComment>();
                    this.Log("Deny btn selected. CommentUI closed.");
                });
            }
            else
            {
                this.Log("User is not a newbie. Won't Display CommentUI");
            }
        }
        #endregion
    }
}
