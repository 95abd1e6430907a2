/*
 * Settings panel that edits the player's name, sex, music volume and sound volume through
 * SetViewModel. Binding registers callbacks on the view model's properties so that property
 * changes update the widgets. InitEventRegist wires the widgets back so that user edits write into
 * those same properties. The view model holds the state and this panel mirrors it; nothing is
 * applied until the confirm button calls SubmitInfo, and the close button calls CloseCurUI.
 * InitVariable must run before the other two methods, because both use the widgets it finds by
 * child path.
 */
using System;
using BlackHole.Managers;
using ZallaVexFramework.UI;
using UnityEngine;
using UnityEngine.UI;

public class SetView : UGUIPanel
{
    #region 变量

    #region 界面UI
    public Button allclose_Button;
    public Toggle mansexcase_Toggle;
    public Toggle womansexcase_Toggle;
    public InputField name_Input;
    public Button sure_Button;

    public Slider Music_Slider;
    public Slider Audio_Slider;
    #endregion
    #region 背景图片
    public Image Man;
    public Image Woman;
    #endregion
    #endregion

    #region 生命周期
    public override string Path
    {
        get
        {
            return "UIPrefabs/SetView/SetView";
        }
    }

    protected override void InitVariable()
    {
        allclose_Button = transform.Find("allclose_Button").GetComponent<Button>();

        mansexcase_Toggle = transform.Find("sex/mansexcase_Toggle").GetComponent<Toggle>();
        womansexcase_Toggle = transform.Find("sex/womansexcase_Toggle").GetComponent<Toggle>();

        name_Input = transform.Find("name/name_Input").GetComponent<InputField>();

        sure_Button = transform.Find("sure_Button").GetComponent<Button>();

        Music_Slider = transform.Find("Music_Slider").GetComponent<Slider>();
        Audio_Slider = transform.Find("Audio_Slider").GetComponent<Slider>();

        Man = transform.Find("photo-case/photo-size/man").GetComponent<Image>();
        Woman = transform.Find("photo-case/photo-size/woman").GetComponent<Image>();
    }

    protected override void Binding()
    {
        // Each callback receives the old and the new value of its property; these handlers use
        // only the new value.
        Binder.Add(CurViewModel<SetViewModel>().name_Input, NameInputChange);
        Binder.Add(CurViewModel<SetViewModel>().Sex_Toggle, SetToggleSelect);
        Binder.Add(CurViewModel<SetViewModel>().Music_Slider, MusicSliderChange);
        Binder.Add(CurViewModel<SetViewModel>().Audio_Slider, AudioSliderChange);
    }

    /// <summary>
    /// 名字输入框值改变
    /// </summary>
    /// <param name="oldValue"></param>
    /// <param name="newValue"></param>
    private void NameInputChange(string oldValue, string newValue)
    {
        // Copies the view model's name into the field; the field's own listener writes its text
        // back into the same property.
        name_Input.text = newValue;
    }

    /// <summary>
    /// Sex value 1 shows the man picture and turns its toggle on; any other value, including 0 or
    /// 2, shows the woman picture and turns hers on.
    /// </summary>
    private void SetToggleSelect(int oldValue, int newValue)
    {
        // SetIsOnWithoutNotify changes the toggles without firing their onValueChanged listeners,
        // which would otherwise write 1 or 2 back into Sex_Toggle.
        mansexcase_Toggle.SetIsOnWithoutNotify(newValue == 1);
        womansexcase_Toggle.SetIsOnWithoutNotify(newValue != 1);
        Man.gameObject.SetActive(false);
        Woman.gameObject.SetActive(false);
        if (newValue == 1)
        {
            Man.gameObject.SetActive(true);
        }
        else
        {
            Woman.gameObject.SetActive(true);
        }
    }

    private void MusicSliderChange(float oldValue, float newValue)
    {
        Music_Slider.value = newValue;
    }

    private void AudioSliderChange(float oldValue, float newValue)
    {
        Audio_Slider.value = newValue;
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
        // The listener argument is ignored and the slider's current value is read instead; for
        // onValueChanged both are the same number.
        Music_Slider.onValueChanged.AddListener((a) =>
        { 
            CurViewModel<SetViewModel>().Music_Slider.Value = Music_Slider.value; 
        });
        Audio_Slider.onValueChanged.AddListener((a) =>
        {
            CurViewModel<SetViewModel>().Audio_Slider.Value = Audio_Slider.value;
        });
        
        // The listener ignores whether the toggle turned on or off: any change on the man toggle
        // writes 1, and any change on the woman toggle writes 2.
        mansexcase_Toggle.onValueChanged.AddListener((a) =>
         {
             CurViewModel<SetViewModel>().Sex_Toggle.Value = 1; 
         });
        womansexcase_Toggle.onValueChanged.AddListener((a) =>
        {
            CurViewModel<SetViewModel>().Sex_Toggle.Value = 2;
        });

        name_Input.onValueChanged.AddListener((a) =>
        {
            CurViewModel<SetViewModel>().name_Input.Value = name_Input.text;
        });

        // The view model call runs before the click sound is played.
        allclose_Button.onClick.AddListener(() => {
            CurViewModel<SetViewModel>().CloseCurUI();
            SoundManager.Instance.PlayButton();
        });

        // SubmitInfo checks the name first and can return with the name cleared; the click sound
        // plays in either case.
        sure_Button.onClick.AddListener(() =>
        {
            CurViewModel<SetViewModel>().SubmitInfo();
            SoundManager.Instance.PlayButton();
        });
    }

    protected override void UnInitEventRegist()
    {

    }
    #endregion
}
