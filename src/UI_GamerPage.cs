/*
 * Drives the in-game HUD panel and its view model. GamePageViewModel holds observable properties.
 * InitVariable looks up the widgets by path, then Binding registers one handler per property, so
 * each value change is pushed into the matching widget. The game state property chooses which of
 * the four sections is visible: start countdown, play, resume overlay or single-player view. The
 * rank list fills three top rows plus the player's own row.
 */
using System;
using System.Collections.Generic;
using ZallaVexFramework.Ioc;
using ZallaVexFramework.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 
/// 玩法界面逻辑
/// </summary>
public class GamePageView : UGUIPanel
{
    //开始界面
    public Image mask_Image;
    public Text CutDown_Text;
    public GameObject StartView;

    //游玩界面
    public GameObject PlayView;
    
    //恢复状态
    public GameObject ResumeView;
    public GameObject OneSelfView;

    public GameObject TimeCase;

    //游戏倒计时
    public Text GameCutDownText;

    //恢复倒计时
    public Text ResumeCutDownText;
    public Text EatName;

    public Text OnselfGameCurDownText;
    public Slider OnselfSlider;
    public Text OneSeldValue;
    
    
    public Text Score;
    public Text kill;

    public SetTimeInfo m_SetTimeInfo;
    /// <summary>
    /// Rows for the top three players, filled in order by SetRankInfo. InitVariable adds them as
    /// First, Second, Thirs, so index 0 is the top rank.
    /// </summary>
    public List<SetTimeInfo> PlayerRankDataList=new List<SetTimeInfo>();

    public override string Path
    {
        get { return "UIPrefabs/GamePageView/GamePageView"; }
    }
    
    /// <summary>
    /// Finds widgets by fixed child paths under the panel. If a child in the prefab is renamed,
    /// Find returns null and the GetComponent call after it throws.
    /// </summary>
    protected override void InitVariable()
    {
        CutDown_Text = transform.Find("StartView/CutDown_Text").GetComponent<Text>();

        StartView = transform.Find("StartView").gameObject;

        PlayView = transform.Find("PlayView").gameObject;
        ResumeView = transform.Find("ResumeView").gameObject;
        OneSelfView = transform.Find("OneSelfView").gameObject;

        TimeCase = transform.Find("PlayView/timeCase").gameObject;
        GameCutDownText = transform.Find("PlayView/timeCase/Time").GetComponent<Text>();

        ResumeCutDownText = transform.Find("ResumeView/time").GetComponent<Text>();
        EatName = transform.Find("ResumeView/tip").GetComponent<Text>();

        OnselfGameCurDownText = transform.Find("OneSelfView/timeCase/Time").GetComponent<Text>();
        OnselfSlider = transform.Find("OneSelfView/Slider").GetComponent<Slider>();
        OneSeldValue = transform.Find("OneSelfView/Slider/SliderValue").GetComponent<Text>();
        
        Score = transform.Find("PlayView/medium-case/player").GetComponent<Text>();
        kill = transform.Find("PlayView/small-case/kill").GetComponent<Text>();
        PlayerRankDataList.Add(transform.Find("PlayView/large-case/First").GetComponent<SetTimeInfo>());
        PlayerRankDataList.Add(transform.Find("PlayView/large-case/Second").GetComponent<SetTimeInfo>());
        PlayerRankDataList.Add( transform.Find("PlayView/large-case/Thirs").GetComponent<SetTimeInfo>());
        m_SetTimeInfo=transform.Find("PlayView/large-case/my").GetComponent<SetTimeInfo>();
    }

    /// <summary>
    /// Each Binder.Add registers a handler that receives the old and new value of one view-model
    /// property. The type argument matches that property's type.
    /// </summary>
    protected override void Binding()
    {
        Binder.Add<int>(CurViewModel<GamePageViewModel>().CutDown_Text,ChangeText);
        Binder.Add<string>(CurViewModel<GamePageViewModel>().GameCutDownText,ChangeCutDown);
        Binder.Add<string>(CurViewModel<GamePageViewModel>().OneSelfGameCutDownText,OneSelfChangeCutDown);
        Binder.Add<GamePageViewModel.GameState>(CurViewModel<GamePageViewModel>().GameStateInt,SetState);
        
        Binder.Add<int>(CurViewModel<GamePageViewModel>().ReusmeText, ChangeResumtText);
        Binder.Add<string>(CurViewModel<GamePageViewModel>().EatName,EatNameChange);

        Binder.Add<float>(CurViewModel<GamePageViewModel>().OnselfSlider, ChangOnselfSlider);
        Binder.Add<float>(CurViewModel<GamePageViewModel>().Score, ChangScore);
        Binder.Add<int>(CurViewModel<GamePageViewModel>().Eat, ChangEat);
        Binder.Add<List<PlayerRankData>>(CurViewModel<GamePageViewModel>().PlayerRankDataList,SetRankInfo);
        
    }




    private void SetRankInfo(List<PlayerRankData> oldValue, List<PlayerRankData> newValue)
    {
        // Needs at least four entries: indices 0 to 2 go to the top rows and index 3 is the
        // player's own entry. With five entries the fifth is ignored. With fewer than four,
        // nothing changes and the rows keep their last values.
        if (newValue==null||newValue.Count<4)
        {
            return;
        }

        for (int i = 0; i < 3; i++)
        {
            PlayerRankDataList[i].SetInfo(newValue[i]);
        }
        m_SetTimeInfo.SetMyInfo(newValue[3]);
    }

    private void ChangEat(int oldValue, int newValue)
    {
        kill.text = "吞噬" + newValue+"个对手";
    }

    private void ChangScore(float oldValue, float newValue)
    {
        Score.text = "" + newValue;
    }

    void SetState(GamePageViewModel.GameState oldState,GamePageViewModel.GameState newState)
    {
        
        // All four sections are hidden first, so only the sections for the new state end up
        // visible, whatever the previous state was.
        CloseStart();
        ClosePlayState();
        CloseResumeState();
        CloseOneSelfView();
        switch (newState)
        {
            case  GamePageViewModel.GameState.StartState:
                ShowStart();
                break;
            case  GamePageViewModel.GameState.PlayState:
                ShowPlayState();
                break;
            // The resume overlay sits on top of the play view, so both are shown.
            case  GamePageViewModel.GameState.ResumeState:
                ShowPlayState();
                ShowResumeState();
                break;
            case GamePageViewModel.GameState.OneselfPlayState:
                ShowOneSelfView();
                break;
            // Any other state leaves every section hidden.
            default:
                break;
        }
    }

    private void ChangOnselfSlider(float oldValue, float newValue)
    {
        OnselfSlider.value = newValue;
        // The slider value is a fraction shown as a percent with two decimals, e.g. 0.4567 shows
        // as "45.67%".
        OneSeldValue.text=(newValue * 100).ToString("0.00")+"%";
    }

    private void OneSelfChangeCutDown(string oldValue, string newValue)
    {
        OnselfGameCurDownText.text = newValue;
    }

    void ChangeText(int oldValue, int newValue)
    {
        CutDown_Text.text = "" + newValue;
    }

    void ChangeResumtText(int oldValue, int newValue)
    {
        ResumeCutDownText.text = "" + newValue;
    }

    void ChangeCutDown(string oldValue, string newValue)
    {
        GameCutDownText.text = newValue;
    }

    void EatNameChange(string oldValue, string newValue)
    {
        // Wraps the name in rich-text color tags, so the Text draws it in that color when rich
        // text is enabled on it.
        EatName.text = "被<color=#fada32>"+newValue+"</color>吞了o(╥﹏╥)o";
    }

    void ShowStart()
    {
        StartView.SetActive(true);
    }

    void CloseStart()
    {
        StartView.SetActive(false);
    }
    void ShowPlayState()
    {
        PlayView.SetActive(true);
    }

    void ClosePlayState()
    {
        PlayView.SetActive(false);
    }

    void ShowResumeState()
    {
        ResumeView.SetActive(true);
    }

    void CloseResumeState()
    {
        ResumeView.SetActive(false);
    }

    void CloseOneSelfView()
    {
        OneSelfView.SetActive(false);
    }
    void ShowOneSelfView()
    {
        OneSelfView.SetActive(true);
    }
    
    /// <summary>
    /// Only sets ActiveSelf to true. The action argument is not called.
    /// </summary>
    public override void Show(Action action = null)
    {
        ActiveSelf = true;
    }

    public override void Hide(Action action = null)
    {
        ActiveSelf = false;
    }

    protected override void InitEventRegist()
    {
        
    }

    protected override void UnInitEventRegist()
    {
        
    }
}


/// <summary>
/// Observable state for the HUD. Each setter assigns to a Property value, and the view's bound
/// handlers react to that.
/// </summary>
public class GamePageViewModel : ViewModelBase
{
    public readonly Property<int> CutDown_Text = new Property<int>();

    public readonly Property<int> ReusmeText= new Property<int>();

    public readonly Property<string> GameCutDownText= new Property<string>();
    public readonly Property<string> OneSelfGameCutDownText= new Property<string>();

    public readonly Property<string> EatName= new Property<string>();

    public readonly Property<GameState> GameStateInt = new Property<GameState>();

    public readonly Property<float> OnselfSlider = new Property<float>();

    public readonly Property<float> Score = new Property<float>();
    public readonly Property<int> Eat= new Property<int>();

    public readonly Property<List<PlayerRankData>> PlayerRankDataList = new Property<List<PlayerRankData>>();

    /// <summary>
    /// Starts with a countdown of 3, a game timer of "00:00" and the start state, so the start
    /// section shows first once bound.
    /// </summary>
    public GamePageViewModel(IController controller) : base(controller)
    {
        CutDown_Text.Value = 3;
        GameCutDownText.Value = "00:00";
        GameStateInt.Value = GameState.StartState;
    }
    public void ChangeEatOther(int value)
    {
        Eat.Value = value;
    }
    public void ChangeScore(float value)
    {
        Score.Value = value;
    }
    
    
    /// <summary>
    /// Skips the write when the value is unchanged, so repeated calls with the same second do not
    /// re-assign the property.
    /// </summary>
    public void SetCutDownValue(int value)
    {
        if (CutDown_Text.Value == value)
        {
            return;
        }
        CutDown_Text.Value = value;
    }

    /// <summary>
    /// Same equality check as SetCutDownValue, for the resume countdown.
    /// </summary>
    public void SetResumeCutDownValue(int value)
    {
        if (ReusmeText.Value==value)
        {
            return;
        }
        ReusmeText.Value = value;
    }

    public void SetGameCutDownValue(string value)
    {
        GameCutDownText.Value = value;
    }

    public void SetEatName(string value)
    {
        EatName.Value = value;
    }

    public void SetOneSelfGameCutDownValue(string value)
    {
        OneSelfGameCutDownText.Value = value;
    }

    public void SetGameState(GameState state)
    {
        GameStateInt.Value = state;
    }

    public void ChangeOneSelfSliderValue(float value)
    {
        OnselfSlider.Value = value;
    }

    /// <summary>
    /// Stores the caller's list as the value. The view reads it by index, so it must hold the top
    /// three first and the player's own entry at index 3.
    /// </summary>
    public void ChangeRankInfo(List<PlayerRankData> playerRankInfo)
    {
        PlayerRankDataList.Value = playerRankInfo;
    }
    
    /// <summary>
    /// The member order sets the underlying int values, with StartState as 0.
    /// </summary>
    public enum GameState
    {
        StartState,
        PlayState,
        ResumeState,
        OneselfPlayState,
    }
}
