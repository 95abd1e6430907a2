/*
 * Debug-screen controller that registers one DebugUIViewModel at index 0 of its view-model table;
 * ChangeUI pushes fixed text into it, which the bound DebugUIView displays.
 */
using BlackHole.Player;
using ZallaVexFramework.UI;
using UnityEngine;



public class DebugController : MVVMController<DebugController>
{
    public enum VM
    {
        DebugUIViewModel
    }

    public override void InitViewModel()
    {
        Add((int)VM.DebugUIViewModel,new DebugUIViewModel(this));
    }

    public void ChangeUI()
    {
        DebugUIViewModel vm = this[(int)VM.DebugUIViewModel] as DebugUIViewModel;
        vm.ChnageUI("test");
    }

    
    
    public void AddLevel()
    {
    }
}
