/*
 * Keeps a live leaderboard during a classic round. On enable, in Start or Playing state, it
 * snapshots each round player's HoleData and caches the game page view model. While the state is
 * Playing, every frame it re-sorts that snapshot by total score, finds the local player's
 * position, and sends the top three rows plus the local player's row to the page.
 */
using ZallaVexFramework.UI;
using ZallaVexFramework.Singleton;
using QFramework;
using System.Collections.Generic;
using UnityEngine;
using BlackHole.Player;
using BlackHole.Managers;

namespace BlackHole.Classic
{
    public class ClassicRankManager : MonoBehaviour
    {
        private List<BlackHoleCtrl> playerList;
        private List<HoleData> dataList;
        private List<PlayerRankData> rankData;
        private PlayerRankData mainData;
        GamePageViewModel gamePageViewModel;

        private void OnEnable()
        {
            if(QFramework.Singleton<GameController>.Instance.CurGameState == GameController.GameState.Start || QFramework.Singleton<GameController>.Instance.CurGameState == GameController.GameState.Playing)
            {
                // dataList holds the HoleData objects taken from the players at enable time, so
                // scores update live, but players added afterwards are not ranked.
                playerList = Singleton<DataManager>.Instance.SingleRoundPlayers;
                if (dataList == null) dataList = new List<HoleData>();
                dataList.Clear();
                if (rankData == null) rankData = new List<PlayerRankData>();
                rankData.Clear();
                // mainData is one reused object, so the page receives the same instance every
                // frame with updated fields.
                if (mainData == null) mainData = new PlayerRankData();
                gamePageViewModel = (GamePageViewModel)CSingleton<GamePageController>.Instance[(int)GamePageController.VM.GamePageViewModel];
                for (int i = 0; i < playerList.Count; i++)
                {
                    dataList.Add(playerList[i].HoleData);
                }
            }
        }

        private void Update()
        {
            if (QFramework.Singleton<GameController>.Instance.CurGameState == GameController.GameState.Playing)
            {
                // Runs once per frame, so ranking cost grows with the square of the player count
                // each frame.
                CalculRank();
            }
        }

        /// <summary>
        /// 排名计算方法
        /// </summary>
        private void CalculRank()
        {
            HoleData temp;
            // Bubble sort by CurrentScore_Total, highest first; ties keep their current order.
            for (int i = 0; i < dataList.Count - 1; i++)
            {
                for (int j = 0; j < dataList.Count - 1 - i; j++)
                {
                    if (dataList[j].CurrentScore_Total < dataList[j + 1].CurrentScore_Total)
                    {
                        temp = dataList[j];
                        dataList[j] = dataList[j + 1];
                        dataList[j + 1] = temp;
                    }
                }
            }
            for (int i = 0; i < dataList.Count; i++)
            {
                // Matches the local player by name. If no name matches, mainData keeps the values
                // from the last match.
                if (dataList[i].PlayerName.Equals(Singleton<DataManager>.Instance.myPlayerData.PlayerName))
                {
                    mainData.rankID = i+1;
                    mainData.levelScore = dataList[i].CurrentScore_Total + string.Empty;
                    mainData.playerName = dataList[i].PlayerName;
                    break;
                }
            }
            PostRank();
        }

        private void PostRank()
        {
            rankData.Clear();
            // Reads indices 0 to 2, so at least three players are needed. The list sent is always
            // those three rows followed by mainData.
            for (int i = 0; i < 3; i++)
            {
                PlayerRankData data = new PlayerRankData();
                data.rankID = i + 1;
                data.levelScore = dataList[i].CurrentScore_Total + string.Empty;
                data.playerName = dataList[i].PlayerName;
                rankData.Add(data);
            }
            rankData.Add(mainData);
            gamePageViewModel.ChangeRankInfo(rankData);
        }
    }
}
