/*
 * Shows a pop-up with a progress slider and two buttons. PersonalController owns the view model,
 * and ChangeSlider writes a fraction into it. The bound handler then updates the slider, the
 * percent text and three milestone markers. Continue closes this panel and the game page, calls
 * GameController's restart and reloads the single-player level. Close shuts the same two panels
 * and returns to the main view.
 */
using System;
using BlackHole.Managers;
using ZallaVexFramework.Ioc;
using ZallaVexFramework.Log;
using ZallaVexFramework.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 
/// 弹出界面
/// </summary>
public class PersonalView : UGUIPanel
{
    public Button allcontinue_Button;
    public Button closeBtn;
    public Slider Progress_Slider;
    public Text Progress_Text;
    //围观群众
    public GameObject show1;
    public GameObject show2;
    public GameObject show3;

    /// <summary>
    /// Tint for reached milestone markers and their labels, by default opaque yellow (1, 1, 0, 1).
    /// </summary>
    public Color TextColor=new Color(1, 1, 0, 1);
    
    
    
    public override string Path
    {
        get { return "UIPrefabs/PersonalView/PersonalView"; }
    }



    protected override void InitVariable()
    {
        allcontinue_Button = transform.Find("allcontinue_Button").GetComponent<Button>();
        Progress_Slider = transform.Find("Progress_Slider").GetComponent<Slider>();
        Progress_Text = transform.Find("Progress_Text").GetComponent<Text>();
        // The three milestone markers, found by child name. SetColor checks them against 25, 50
        // and 75.
        show1 = transform.Find("25%").gameObject;
        show2= transform.Find("50%").gameObject;
        show3 = transform.Find("75%").gameObject;
        closeBtn = transform.Find("closeBtn").GetComponent<Button>();
    }


    protected override void Binding()
    {
        Binder.Add<float>(CurViewModel<PersonalViewModel>().Progress_Slider,SliderValueChange);
    }

    void SliderValueChange(float oldValue, float newValue)
    {
        Progress_Slider.value = newValue;
        DebugerExtension.Log(this, "newValue:" + newValue + "   int newValue:" + (int) (newValue * 100));
        // The cast truncates, e.g. 0.499 gives 49: the text shows "49%" and the 50 marker is not
        // reached.
        Progress_Text.text = (int) (newValue * 100) + "%";
        SetColor((int) (newValue * 100));
    }

    /// <summary>
    /// Every marker is first reset to white, so a lower value clears tints from earlier calls. Then
    /// each marker whose threshold is reached is tinted, e.g. 60 tints the first two and leaves the
    /// third white. Each marker's first child must carry a Text.
    /// </summary>
    void SetColor(int value)
    {
        show1.GetComponent<Image>().color=new Color(1,1,1,1);
        show1.transform.GetChild(0).GetComponent<Text>().color =new Color(1,1,1,1);
        
        show2.GetComponent<Image>().color=new Color(1,1,1,1);
        show2.transform.GetChild(0).GetComponent<Text>().color =new Color(1,1,1,1);
        
        show3.GetComponent<Image>().color=new Color(1,1,1,1);
        show3.transform.GetChild(0).GetComponent<Text>().color =new Color(1,1,1,1);

        if (value>=25)
        {
            show1.GetComponent<Image>().color=TextColor;
            show1.transform.GetChild(0).GetComponent<Text>().color = TextColor;
        }

        if (value>=50)
        {
            show2.GetComponent<Image>().color=TextColor;
            show2.transform.GetChild(0).GetComponent<Text>().color = TextColor;
        }

        if (value>=75)
        {
            show3.GetComponent<Image>().color=TextColor;
            show3.transform.GetChild(0).GetComponent<Text>().color = TextColor;
        }
    }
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
        allcontinue_Button.onClick.AddListener((() =>
        {
            CurViewModel<PersonalViewModel>().ContinueBtn();
           
        }));
        
        closeBtn.onClick.AddListener((() =>
        {
            CurViewModel<PersonalViewModel>().CloseBtn();
           
        }));
        
        
    }

    protected override void UnInitEventRegist()
    {
        
    }
}

public class PersonalController : MVVMController<PersonalController>
{
    public enum VM
    {
        PersonalViewModel,
    }

    public override void InitViewModel()
    {
        Add((int) VM.PersonalViewModel, new PersonalViewModel(this));
    }

    /// <summary>
    /// Both panels are closed before the restart and the level reload.
    /// </summary>
    public void ContinueGame()
    {
        UIMgr.CloseUI<PersonalView>();
        UIMgr.CloseUI<GamePageView>();
        GameController.Instance.OnRestartGame();
        SceneChangeManager.Instance.ReloadLevel(SceneType.Single);
    }

    public void ChangeSlider(float value)
    {
        // The direct cast throws, rather than giving null, if the entry under this index is not a
        // PersonalViewModel.
        PersonalViewModel vm = (PersonalViewModel)this[(int) VM.PersonalViewModel];
        vm.Progress_Slider.Value = value;
    }
    
    public void ReturnBtn()
    {
        UIMgr.CloseUI<PersonalView>();
        UIMgr.CloseUI<GamePageView>();
        SceneChangeManager.Instance.BackToMainView();
        DebugerExtension.Log(this,"ReturnBtn");
    }
    
}

public class PersonalViewModel : ViewModelBase
{
    public readonly Property<float> Progress_Slider = new Property<float>();

    /// <summary>
    /// No binding for this property appears in the view; the percent text is written by
    /// SliderValueChange.
    /// </summary>
    public readonly Property<string> Progress_Text = new Property<string>();

    public PersonalViewModel(IController controller) : base(controller)
    {
    }

    public void ContinueBtn()
    {
        CurController<PersonalController>().ContinueGame();
    }
    
    public void CloseBtn()
    {
        CurController<PersonalController>().ReturnBtn();
    }
}
