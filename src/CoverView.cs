/*
 * Main menu panel: it finds its buttons by path under GameLayout and ButtonLayout, and each click
 * handler forwards to CoverViewModel and then plays the button sound. The three GameLayout buttons
 * start a game mode through the view model, while the ButtonLayout buttons select a tab and open
 * the matching sub-panel. Showing the panel also starts the menu music on the background-music
 * source.
 */
using System;
using BlackHole.Managers;
using ZallaVexFramework.Components;
using ZallaVexFramework.UI;
using UnityEngine;
using UnityEngine.UI;

public class CoverView : UGUIPanel
{
    public override string Path => "UIPrefabs/CoverView/CoverView";
    public Button classical_Button;
    public Button oneself_Button;
    public Button survive_Button;
    public Button Rank_Button;
    public Button Sign_Button;
    public Button Skin_Button;
    public Button Help_Button;
    public Button Setting_Button;
   
    /// <summary>
    /// Paths are relative to this panel's transform; a missing child makes Find return null and the
    /// GetComponent call throw.
    /// </summary>
    protected override void InitVariable()
    {
        classical_Button = transform.Find("GameLayout/classical_Button").GetComponent<Button>();
        oneself_Button = transform.Find("GameLayout/oneself_Button").GetComponent<Button>();
        survive_Button = transform.Find("GameLayout/survive_Button").GetComponent<Button>();

        Rank_Button = transform.Find("ButtonLayout/Rank_Button").GetComponent<Button>();
        Skin_Button = transform.Find("ButtonLayout/Skin_Button").GetComponent<Button>();
        Help_Button = transform.Find("ButtonLayout/Help_Button").GetComponent<Button>();
        Setting_Button = transform.Find("ButtonLayout/Setting_Button").GetComponent<Button>();
    }

    protected override void Binding()
    {
        
    }
        
    /// <summary>
    /// Passing true selects the Rank tab; the view model first sets the previously selected tab to
    /// false, then opens the rank list.
    /// </summary>
    private void RankButtonClickEvent()
    {
        this.CurViewModel<CoverViewModel>().RankTabStateChange(true);
        SoundManager.Instance.PlayButton();
    }

    private void SignButtonClickEvent()
    {
        this.CurViewModel<CoverViewModel>().SignTabStateChange(true);
        SoundManager.Instance.PlayButton();
    }

    private void SkinButtonClickEvent()
    {
        this.CurViewModel<CoverViewModel>().SkinTabStateChange(true);
        SoundManager.Instance.PlayButton();
    }

    private void HelpButtonClickEvent()
    {
        this.CurViewModel<CoverViewModel>().HelpTabStateChange(true);
        SoundManager.Instance.PlayButton();
    }

    private void SettingButtonClickEvent()
    {
        this.CurViewModel<CoverViewModel>().SettingTabStateChange(true);
        SoundManager.Instance.PlayButton();
    }
    /// <summary>
    /// The view model routes this to MainViewController, which starts the game with the single
    /// scene type; the classical and survive handlers below use the classic and battle types.
    /// </summary>
    private void OneSelfButtonClickEvent()
    {
        this.CurViewModel<CoverViewModel>().OneSelf();
        SoundManager.Instance.PlayButton();
    }
    private void ClassicalButtonClickEvent()
    {
        this.CurViewModel<CoverViewModel>().Classical();
        SoundManager.Instance.PlayButton();
    }
    private void SurviveButtonClickEvent()
    {
        this.CurViewModel<CoverViewModel>().Survive();
        SoundManager.Instance.PlayButton();
    }

    void StartGame()
    {
           
    }

    public override void Show(Action action = null)
    {
        ActiveSelf = true;
        // The menu music is started each time the panel is shown, not only on first creation.
        SoundManager.Instance.PlaySfx(SoundManager.AudioSourceType.BgMusic,SoundManager.Clips.MusicMenu.ToString(),true);
    }

    public override void Hide(Action action = null)
    {
        ActiveSelf = false;
    }

    /// <summary>
    /// Must run once per panel instance: UnityEvent keeps every added listener and
    /// UnInitEventRegist removes none, so repeated calls would make one click run its handler
    /// several times.
    /// </summary>
    protected override void InitEventRegist()
    {
        Rank_Button.onClick.AddListener(RankButtonClickEvent);
        Skin_Button.onClick.AddListener(SkinButtonClickEvent);
        Help_Button.onClick.AddListener(HelpButtonClickEvent);
        Setting_Button.onClick.AddListener(SettingButtonClickEvent);

        classical_Button.onClick.AddListener(ClassicalButtonClickEvent);
        oneself_Button.onClick.AddListener(OneSelfButtonClickEvent);
        survive_Button.onClick.AddListener(SurviveButtonClickEvent);
    }

    protected override void UnInitEventRegist()
    {

    }
}
