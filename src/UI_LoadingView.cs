/*
 * Shows loading progress. LoadingController owns a single LoadingViewModel, and
 * ChangLoadingProgress forwards a fraction to it. The view's bound handler then moves the slider
 * and writes the percentage.
 */
using System;
using ZallaVexFramework.Ioc;
using ZallaVexFramework.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 
/// 加载界面
/// </summary>
public class LoadingView : UGUIPanel
{
    public Text persent_Text;
    public Slider LoadingSlider_Slider;


    public override string Path
    {
        get { return "UIPrefabs/LoadingView/LoadingView"; }
    }

    protected override void InitVariable()
    {
        persent_Text = transform.Find("persent_Text").GetComponent<Text>();
        LoadingSlider_Slider = transform.Find("LoadingSlider_Slider").GetComponent<Slider>();
    }

    protected override void Binding()
    {
        Binder.Add<float>(CurViewModel<LoadingViewModel>()
            .LoadingSlider_Slider, SliderValue);
    }

    void SliderValue(float oldValue, float newValue)
    {
        LoadingSlider_Slider.value = newValue;
        // The fraction is scaled to a percent, e.g. 0.5 gives "50%". A result with a fractional
        // part keeps its decimals in the text.
        persent_Text.text = string.Format("{0}%", newValue*100);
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
        
    }

    protected override void UnInitEventRegist()
    {
        
    }
}

public class LoadingController : MVVMController<LoadingController>
{
    public enum VM
    {
        LoadingViewModel,
    }

    public override void InitViewModel()
    {
        // The view model is stored under the enum's int value, which ChangLoadingProgress uses to
        // fetch it again.
        base.Add((int) VM.LoadingViewModel, new LoadingViewModel(this));
    }
    
    
    
    //还可以这样控制
    public void ChangLoadingProgress(float value)
    {
        LoadingViewModel vm = this[(int) VM.LoadingViewModel] as LoadingViewModel;
        vm.ChangeSliderValue(value);
    }

}

public class LoadingViewModel : ViewModelBase
{
    public readonly Property<float> LoadingSlider_Slider = new Property<float>();

    public LoadingViewModel(IController controller) : base(controller)
    {
        LoadingSlider_Slider.Value = 0;
    }

    public void ChangeSliderValue(float value)
    {
        // Values above 1 become 1, e.g. 1.2 shows as 100%. Lower values, including negatives, pass
        // unchanged.
        if (value>1)
        {
            value = 1;
        }

        LoadingSlider_Slider.Value = value;
       
    }
}
