/*
 * Runs one classic-mode round each time this component is enabled while the game is in Start or
 * Playing state. It spawns the player and opens the game page in its start state. Then a 3-second
 * countdown and its sound play, the page switches to play state with looping music, and a
 * 180-second timer is shown as mm:ss. When the timer ends, GameOver sorts all round players by
 * total score, builds the rank rows and the player's experience, submits the new rank score, shows
 * the end view, and resets round data. The page view model cached in OpenGamePage is shared by the
 * later steps, so OpenGamePage must run before them.
 */
using System.Collections;
using System.Collections.Generic;
using ZallaVexFramework.UI;
using ZallaVexFramework.Singleton;
using QFramework;
using BlackHole.Managers;
using BlackHole.Tools;
using BlackHole.Player;
using PathologicalGames;

namespace BlackHole.Classic
{
    public class ClassicCtrl : UnityEngine.MonoBehaviour
    {
        private int startCount = 3;
        /// <summary>
        /// Set back to 180 each time OnEnable starts a round.
        /// </summary>
        private int endCount = 180;
        private List<HoleData> holeDatas;
        private List<PlayerRankData> rankDatas;
        GamePageViewModel gamePageViewModel;
        ClassicalEndViewModel classicalEndViewModel;
        private void OnEnable()
        {
            // Enabling in any other game state does nothing, so no round starts.
            if(Singleton<GameController>.Instance.CurGameState == GameController.GameState.Start || Singleton<GameController>.Instance.CurGameState == GameController.GameState.Playing)
            {
                Singleton<GameController>.Instance.OnPlayGame();
                Singleton<GameController>.Instance.SpawnPlayer(SceneType.Classic);
                // The lists are created once and cleared before each reuse in CalculateRankList
                // and CalculateRankData.
                if(rankDatas==null) rankDatas = new List<PlayerRankData>();
                if (holeDatas == null) holeDatas = new List<HoleData>();
                UnityEngine.DynamicGI.UpdateEnvironment();
                // Resetting here lets a re-enable start a full round even after a finished round
                // counted the timer to 0.
                endCount = 180;
                OpenGamePage();
                StartCountDown();
            }
        }

        private void StartCountDown()
        {
            StartCoroutine(CountDownStart(startCount));     
            MonoSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.BgMusic,SoundManager.Clips.Sfx3sCountDown.ToString(),false);
        }

        /// <summary>
        /// With startCount 3, the page shows 3, 2 and 1, one second apart, and StartGame runs 3
        /// seconds after the countdown starts.
        /// </summary>
        private IEnumerator CountDownStart(int countTime)
        {
            while(countTime > 0)
            {
                CSingleton<GamePageController>.Instance.ChangeCutDownValue(countTime);
                countTime --;
                yield return new UnityEngine.WaitForSeconds(1);
            }
            StartGame();
        }

        private void StartGame()
        {
            CloseGamePage();
            MonoSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.BgMusic,SoundManager.Clips.MusicSingleMode.ToString(),true);
            StartCoroutine(CountDownGaming());
        }

        /// <summary>
        /// Opens the view without a model if it is already registered, and otherwise opens it with
        /// the controller's model. Either way it caches that model for the countdown and GameOver.
        /// </summary>
        private void OpenGamePage()
        {
            if (CMonoSingleton<UIController>.Instance.IsInAllUIDic("GamePageView"))
            {
                UIMgr.OpenUI<GamePageView>();
            }
            else
            {
                UIMgr.OpenUI<GamePageView>(AutoLayerTag.Top, CSingleton<GamePageController>.Instance[(int)GamePageController.VM.GamePageViewModel]);
            }
            gamePageViewModel = (GamePageViewModel)CSingleton<GamePageController>.Instance[(int)GamePageController.VM.GamePageViewModel];
            gamePageViewModel.SetGameState(GamePageViewModel.GameState.StartState);
        }

        /// <summary>
        /// Only switches the page's state to play; the view itself stays open.
        /// </summary>
        private void CloseGamePage()
        {
            gamePageViewModel.SetGameState(GamePageViewModel.GameState.PlayState);
        }


        private IEnumerator CountDownGaming()
        {
            while(endCount > 0)
            {
                // Splits the remaining seconds into zero-padded minutes and seconds. For example,
                // 75 gives min 1 and sec 15, shown as "01:15", and 180 shows "03:00". The last
                // value shown is "00:01".
                int min = endCount / 60;
                int sec = endCount - min * 60;
                string secStr = string.Format("{0}{1}", sec / 10, sec % 10);
                string minStr = string.Format("{0}{1}", min / 10, min % 10);
                string timeValue = string.Format("{0}:{1}",minStr, secStr);
                gamePageViewModel.SetGameCutDownValue(timeValue);
                endCount --;
                yield return new UnityEngine.WaitForSeconds(1);
            }
            GameOver();
        }

        private void GameOver()
        {
            Singleton<GameController>.Instance.OnGameEnd();
            // The timer loop never displays zero itself, so the final "00:00" is set here.
            gamePageViewModel.SetGameCutDownValue("00:00");
            // Sorting must come before CalculateRankData, because rank positions and experience
            // are read from the sorted order.
            CalculateRankList();
            CalculateRankData();
            // Read after CalculateRankData, which sets Exp_SingleRound when the player's name is
            // among the ranked players.
            int rankScoreInt = Singleton<DataManager>.Instance.Exp_SingleRound;
            if (!string.IsNullOrEmpty(Global.GameRank.getSelfRankScore()))
            {
                // The new score is the stored score plus this round's experience. For example, a
                // stored "120" plus 30 submits "150".
                rankScoreInt += int.Parse(Global.GameRank.getSelfRankScore());
            }
            // The completion callback is empty, so the submit result is not used.
            Global.GameRank.SubmitRankScore(rankScoreInt+string.Empty,delegate(int retcode){});
            ShowRank();
            // ShowRank has already handed rankDatas to the end view, so resetting round data here
            // does not change the shown rows.
            Singleton<DataManager>.Instance.ResetRoundData();
            Singleton<GameController>.Instance.CheckSkinUnlock();
            Global.GameRank.SetSelfGoods(8848,1);
            
        }

        /// <summary>
        /// Builds one row per sorted player. Rank is position + 1, the score gets a fixed unit
        /// suffix, and the bonus is the Integral of the GameSettlement entry keyed by the rank as a
        /// string ("1", "2", …).
        /// </summary>
        private void CalculateRankData()
        {
            rankDatas.Clear();
            for (int i = 0; i < holeDatas.Count; i++)
            {
                PlayerRankData data = new PlayerRankData();
                data.rankID = i + 1;
                data.levelScore = holeDatas[i].CurrentScore_Total + "亿光年";
                data.levelAdd = "+" + BlackHole.Tools.JsonTools.LoadJsonData<GameSettlement>((i+1).ToString()).Integral;
                data.playerName = holeDatas[i].PlayerName;
                // The row whose name matches the signed-in user's name sets this round's
                // experience and rank in DataManager.
                if (data.playerName.Equals(Global.GameRank.GetSelfInfo().user_name))
                {
                    Singleton<DataManager>.Instance.Exp_SingleRound = BlackHole.Tools.JsonTools.LoadJsonData<GameSettlement>((i + 1).ToString()).Integral;
                    Singleton<DataManager>.Instance.HighestRank_SingleRound = i + 1;
                }
                rankDatas.Add(data);
            }
        }

        private void ShowRank()
        {
            if (CMonoSingleton<UIController>.Instance.IsInAllUIDic("ClassicalEndView"))
            {
                UIMgr.OpenUI<ClassicalEndView>();
            }
            else
            {
                UIMgr.OpenUI<ClassicalEndView>(AutoLayerTag.Top, CSingleton<GamePageController>.Instance[(int)GamePageController.VM.ClassicalEndViewModel]);
            }
            classicalEndViewModel = (ClassicalEndViewModel)CSingleton<GamePageController>.Instance[(int)GamePageController.VM.ClassicalEndViewModel];
            classicalEndViewModel.SetRankValue(rankDatas);
            
        }

        /// <summary>
        /// Copies every round player's HoleData and bubble-sorts it by CurrentScore_Total, highest
        /// first.
        /// </summary>
        private void CalculateRankList()
        {
            holeDatas.Clear();
            List<BlackHoleCtrl> AllPlayers = Singleton<DataManager>.Instance.SingleRoundPlayers;
            for (int i = 0; i < AllPlayers.Count; i++)
            {
                holeDatas.Add(AllPlayers[i].HoleData);
            }

            HoleData temp;
            for (int i = 0; i < holeDatas.Count - 1; i++)
            {
                for (int j = 0; j < holeDatas.Count - 1 - i; j++)
                {
                    // The strict < leaves tied players in their original order.
                    if (holeDatas[j].CurrentScore_Total < holeDatas[j + 1].CurrentScore_Total)
                    {
                        temp = holeDatas[j];
                        holeDatas[j] = holeDatas[j + 1];
                        holeDatas[j + 1] = temp;
                    }
                }
            }
        }

    }
}
