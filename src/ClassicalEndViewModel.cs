/*
 * Holds the ranking rows for the classic-mode end screen and handles its two buttons. SetRankValue
 * appends into an observable list that ClassicalEndView is bound to, so each append creates one
 * row on screen. Both buttons close this view and the game page; ContinueBtn then restarts and
 * reloads the classic level, while CloseBtn returns to the main view.
 */
using BlackHole.Global;
using BlackHole.Managers;
using ZallaVexFramework.Log;
using ZallaVexFramework.UI;
using QFramework;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class ClassicalEndViewModel : ViewModelBase
{
    /// <summary>
    /// 玩家数据
    /// </summary>
    public ObserverList<PlayerRankData> PlayerRankDataList = new ObserverList<PlayerRankData>();
    public ClassicalEndViewModel(IController controller) : base(controller)
    {
    }
    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="playerRankDataList"></param>

    public void SetRankValue(List<PlayerRankData> playerRankDataList)
    {
        // A null list is ignored; entries are appended after any already present rather than
        // replacing them.
        if (playerRankDataList == null)
        {
            return;
        }
        for (int i = 0; i < playerRankDataList.Count; i++)
        {
            PlayerRankDataList.Add(playerRankDataList[i]);
        }
    }


    public void ContinueBtn()
    {
        UIMgr.CloseUI<ClassicalEndView>();
        UIMgr.CloseUI<GamePageView>();
        // The game is restarted before the classic scene is reloaded.
        GameController.Instance.OnRestartGame();
        SceneChangeManager.Instance.ReloadLevel(SceneType.Classic);
        this.Log("ContinueBtn");
    }

    public void CloseBtn()
    {
        UIMgr.CloseUI<ClassicalEndView>();
        UIMgr.CloseUI<GamePageView>();
        SceneChangeManager.Instance.BackToMainView(null);
        this.Log("CloseBtn");
    }

}
