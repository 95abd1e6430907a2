/*
 * Debug panel with one text and one button. Binding registers Debug_TextCallBack on
 * DebugUIViewModel.Debug_Text, so each new value of that property is written to the Text
 * component. The button forwards through the view model to DebugController.AddLevel.
 */
using System;
using BlackHole.Managers;
using BlackHole.Player;
using ZallaVexFramework.Log;
using ZallaVexFramework.UI;
using UnityEngine;
using UnityEngine.UI;

public class DebugUIView: UGUIPanel
{
    public override string Path => "UIPrefabs/DebugUI";
    
    public Text Debug_Text;

    public Button DebugBtn;

    protected override void InitVariable()
    {
        Debug_Text = transform.Find("Debug_Text").GetComponent<Text>();
        DebugBtn = transform.Find("DebugBtn").GetComponent<Button>();
    }

    protected override void Binding()
    {
        Binder.Add(this.CurViewModel<DebugUIViewModel>().Debug_Text, Debug_TextCallBack);
    }

    /// <summary>
    /// Only the new value is shown; the old value is ignored.
    /// </summary>
    void Debug_TextCallBack(string oldValue, string newValue)
    {
        Debug_Text.text = newValue;
    }
    
    void AddLevel()
    {
        this.CurViewModel<DebugUIViewModel>().AddLevel();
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
        DebugBtn.onClick.AddListener(AddLevel);
    }

    protected override void UnInitEventRegist()
    {

    }
}
