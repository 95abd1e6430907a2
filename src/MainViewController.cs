/*
 * Controller for the main menu that owns the cover, list, settings, help and skin view models,
 * indexed by VM. Open methods show a panel on the middle UI layer and pass it its view model from
 * the table. Close methods close that panel, and all of them except CloseRankView reset every
 * cover tab to unselected. The three game-mode methods start the game through GameController with
 * the single, classic or battle scene type.
 */
using System;
using BlackHole.Managers;
using BlackHole.Player;
using ZallaVexFramework.UI;
using UnityEngine;
using Object = System.Object;

using BlackHole.Global;
using ZallaVexFramework.Log;
using QFramework;

public class MainViewController : MVVMController<MainViewController>
{
    public enum VM
    {
        CoverViewModel,
        ListViewModel,
        SetViewModel,
        HelpViewModel,
        SkinViewModel
    }

    public override void InitViewModel()
    {
        // Each view model is created once here and reused every time its panel opens, so data held
        // in it survives closing and reopening the panel.
        Add((int)VM.CoverViewModel, new CoverViewModel(this));
        Add((int)VM.ListViewModel, new ListViewModel(this));
        Add((int)VM.SetViewModel, new SetViewModel(this));
        Add((int)VM.HelpViewModel, new HelpViewModel(this));
        Add((int)VM.SkinViewModel, new SkinViewModel(this));
    }

    /// <summary>
    /// Sets every tab flag on the cover view model to false, so no tab shows as selected after a
    /// sub-panel closes.
    /// </summary>
    void ConverViewReset()
    {
        CoverViewModel vm = this[(int)VM.CoverViewModel] as CoverViewModel;
        vm.SetAllTabFalse();
    }

    public void OpenSkinView()
    {
        this.Log("OpenSkinVuew");
        UIMgr.OpenUI<SkinView>(AutoLayerTag.Middle, this[(int)VM.SkinViewModel]);

    }

    public void CloseSkinView()
    {
        this.Log("CloseSkinView");
        UIMgr.CloseUI<SkinView>();
        ConverViewReset();
    }

    public void OpenSettingView()
    {
        this.Log("OpenSettyingView");
        UIMgr.OpenUI<SetView>(AutoLayerTag.Middle, this[(int)VM.SetViewModel]);
    }

    public void CloseSettingView()
    {
        this.Log("CloseSettingView");
        UIMgr.CloseUI<SetView>();
        ConverViewReset();
    }

    public void OpenHelpView()
    {
        this.Log("OpenHelpView");
        UIMgr.OpenUI<HelpView>(AutoLayerTag.Middle, this[(int)VM.HelpViewModel]);

    }

    public void CloseHelpView()
    {
        this.Log("CloseHelpView");
        UIMgr.CloseUI<HelpView>();
        ConverViewReset();
    }

    public void OpenRankView()
    {
        this.Log("OpenRankView");
        UIMgr.OpenUI<ListView>(AutoLayerTag.Middle, this[(int)VM.ListViewModel]);
    }

    /// <summary>
    /// Unlike the other close methods, this leaves the cover tabs unchanged, so RankState stays
    /// true until another tab is selected.
    /// </summary>
    public void CloseRankView()
    {
        this.Log("CloseRankView");
        UIMgr.CloseUI<ListView>();
        
    }

    public void OneSelf()
    {
        this.Log("OneSelf");
        GameController.Instance.OnStartGame(SceneType.Single);
    }
    public void Classical()
    {
        this.Log("OneSelf");
        GameController.Instance.OnStartGame(SceneType.Classic);
    }

    public void Survive()
    {
        this.Log("OneSelf");
        GameController.Instance.OnStartGame(SceneType.Battle);

    }
    
}
