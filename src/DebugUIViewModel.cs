/*
 * Holds the debug text as an observable property that DebugUIView renders, and relays the view's
 * button press to DebugController; setting the property through ChnageUI triggers the view's bound
 * callback.
 */
using BlackHole.Managers;
using ZallaVexFramework.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DebugUIViewModel : ViewModelBase
{
    public readonly Property<string> Debug_Text = new Property<string>();

    public DebugUIViewModel(IController controller) : base(controller)
    {
    }

    public void ChnageUI(string str)
    {
        Debug_Text.Value = str;
    }
    
    public void AddLevel()
    {
        this.CurController<DebugController>().AddLevel();

    }
}
