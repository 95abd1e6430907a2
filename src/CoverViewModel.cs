/*
 * Tracks which main-menu tab is selected as observable boolean properties and forwards menu
 * actions to MainViewController. Selecting a tab first resets the previously selected one through
 * m_curSelectState, so when tabs are chosen with true at most one of them is true, and then most
 * tabs open their panel. The game-mode methods only forward to the controller.
 */
using ZallaVexFramework.UI;
using UnityEngine;

public class CoverViewModel : ViewModelBase
{
  
    public Property<bool> RankState = new Property<bool>();
    public Property<bool> SignState = new Property<bool>();
    public Property<bool> SkinState = new Property<bool>();
    public Property<bool> HelpState = new Property<bool>();
    public Property<bool> SettingState = new Property<bool>();

    /// <summary>
    /// The property last selected; null until the first tab change. SetAllTabFalse clears the
    /// values but keeps this reference, so the next selection sets the old property to false again.
    /// </summary>
    private Property<bool> m_curSelectState;
    
    public CoverViewModel(IController controller) : base(controller)
    {
        SetAllTabFalse();
    }

    /// <summary>
    /// The reset comes before the assignment: selecting Rank twice sets RankState to false and then
    /// back to value, so with true it stays selected.
    /// </summary>
    public void RankTabStateChange(bool value)
    {
        SetCurSelectState(RankState);
        RankState.Value = value;
        this.CurController<MainViewController>().OpenRankView();
    }

    /// <summary>
    /// Only the tab state changes here; no panel is opened.
    /// </summary>
    public void SignTabStateChange(bool value)
    {
        SetCurSelectState(SignState);
        SignState.Value = value;
    }

    public void SkinTabStateChange(bool value)
    {
        SetCurSelectState(SkinState);
        SkinState.Value = value;
        this.CurController<MainViewController>().OpenSkinView();
    }

    public void HelpTabStateChange(bool value)
    {
        SetCurSelectState(HelpState);
        HelpState.Value = value;
        this.CurController<MainViewController>().OpenHelpView();
    }

    public void SettingTabStateChange(bool value)
    {
        SetCurSelectState(SettingState);
        SettingState.Value = value;
        this.CurController<MainViewController>().OpenSettingView();
    }

    void SetCurSelectState(Property<bool> curSelectState)
    {
        if(m_curSelectState != null)
            m_curSelectState.Value = false;
        
        m_curSelectState = curSelectState;
    }

    public void SetAllTabFalse()
    {
        RankState.Value = false;
        SignState.Value = false;
        SkinState.Value = false;
        HelpState.Value = false;
        SettingState.Value = false;
    }
    public void OneSelf()
    {
        this.CurController<MainViewController>().OneSelf();
    }
     public void Classical()
    {
        this.CurController<MainViewController>().Classical();
    }
    public void Survive()
    {
        this.CurController<MainViewController>().Survive();
    }
}
