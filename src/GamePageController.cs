/*
 * Controller for the in-game HUD that owns two view models, the game page and the classic-mode end
 * screen, stored under the integer values of VM. Each public method looks up the game-page view
 * model and forwards one value or state change to it: countdown, score, kill count and revive
 * countdown. Enabling the revive countdown switches the page to ResumeState and records who ate
 * the player; disabling it returns to PlayState.
 */
using BlackHole.Managers;
using ZallaVexFramework.UI;
using UnityEngine;

public class GamePageController : MVVMController<GamePageController>
{
    /// <summary>
    /// 指定索引的ViewModel类型，方便调用this[(int)VM.XXX].
    /// </summary>
    public enum VM
    {
        /// <summary>
        /// These values are the table indices used by Add and the indexer: GamePageViewModel is 0
        /// and ClassicalEndViewModel is 1.
        /// </summary>
        GamePageViewModel,
        ClassicalEndViewModel
    }

    /// <summary>
    /// 具體的ViewModel数据初始化
    /// </summary>
    public override void InitViewModel()
    {
        Add((int)VM.GamePageViewModel, new GamePageViewModel(this));
        Add((int)VM.ClassicalEndViewModel, new ClassicalEndViewModel(this));
    }


    /// <summary>
    /// 改变时间，Canvas调用的方法
    /// </summary>
    /// <param name="value"></param>
    public void ChangeCutDownValue(int value)
    {
        // The as cast yields null if another type sits at that index, and the next call would then
        // throw NullReferenceException.
        GamePageViewModel vm = this[(int)VM.GamePageViewModel] as GamePageViewModel;
        vm.SetCutDownValue(value);
    }

    /// <summary>
    /// 更新分数显示
    /// </summary>
    /// <param name="totalScore"></param>
    public void SetPlayerTotalScore(int totalScore)
    {
        GamePageViewModel vm = this[(int)VM.GamePageViewModel] as GamePageViewModel;
        vm.ChangeScore(totalScore);
    }

    /// <summary>
    /// 更新吃其他人的数量
    /// </summary>
    /// <param name="killCount"></param>
    public void SetPlayerKillCount(int killCount)
    {
        GamePageViewModel vm = this[(int)VM.GamePageViewModel] as GamePageViewModel;
        vm.ChangeEatOther(killCount);
    }

    /// <summary>
    /// 显示复活倒计时
    /// </summary>
    /// <param name="enemyName">敌人名字</param>
    public void EnableReviveCountDown(string enemyName)
    {
        GamePageViewModel vm = this[(int)VM.GamePageViewModel] as GamePageViewModel;
        vm.SetGameState(GamePageViewModel.GameState.ResumeState);
        vm.SetEatName(enemyName);
    }


    /// <summary>
    /// 复活倒计时
    /// </summary>
    /// <param name="value"></param>
    public void SetReviveCountDownValue(int value)
    {
        GamePageViewModel vm = this[(int)VM.GamePageViewModel] as GamePageViewModel;
        vm.SetResumeCutDownValue(value);
    }

    /// <summary>
    /// 关闭复活倒计时
    /// </summary>
    public void DisableReviveCountDown()
    {
        GamePageViewModel vm = this[(int)VM.GamePageViewModel] as GamePageViewModel;
        vm.SetGameState(GamePageViewModel.GameState.PlayState);
    }
}
