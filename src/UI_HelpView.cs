/*
 * Shows the help panel. The view model's text property is bound to the information Text. The close
 * button asks MainViewController, through the view model, to close the panel, and then plays a
 * button sound.
 */
using System;
using BlackHole.Managers;
using ZallaVexFramework.Ioc;
using ZallaVexFramework.UI;
using QFramework;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 
/// 说明界面
/// </summary>
public class HelpView : UGUIPanel
{
    public Text imformation_Text;
    public Button allclose_Button;

    public override string Path
    {
        get { return "UIPrefabs/HelpView/HelpView"; }
    }


    protected override void InitVariable()
    {
        imformation_Text = transform.Find("allcase/imformation_Text").GetComponent<Text>();
        allclose_Button = transform.Find("allclose_Button").GetComponent<Button>();
    }

    protected override void Binding()
    {
        Binder.Add<string>(CurViewModel<HelpViewModel>().imformation_Text, HelpWordText);
    }

    /// <summary>
    /// A null text is ignored, so the label keeps what it showed before.
    /// </summary>
    void HelpWordText(string oldValue, string newValue)
    {
        if (newValue==null)
        {
            return;
        }

        imformation_Text.text = newValue; 
        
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
        // Each click sends the close request first, then plays the click sound.
        allclose_Button.onClick.AddListener((() =>
        {
            CurViewModel<HelpViewModel>().CloseCurView();
            MonoSingleton<SoundManager>.Instance.PlayButton();
        }));
    }

    protected override void UnInitEventRegist()
    {
       
    }
}


public class HelpViewModel : ViewModelBase
{
    public readonly Property<string> imformation_Text=new Property<string>();
    public HelpViewModel(IController controller) : base(controller)
    {
    }

    /// <summary>
    /// The view model does not hide the panel itself; it hands the close to MainViewController.
    /// </summary>
    public void CloseCurView()
    {
        CurController<MainViewController>().CloseHelpView();
       
    }
}
