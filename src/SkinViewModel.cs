/*
 * Passes SkinView's close request to MainViewController, which closes the skin view.
 */
using ZallaVexFramework.UI;

/// <summary>
/// 皮肤UI界面的控制器
/// </summary>
public class SkinViewModel : ViewModelBase
{
    public SkinViewModel(IController controller) : base(controller)
    {

    }

    /// <summary>
    /// 用来关闭SkinView
    /// </summary>
    public void CloseCurUI()
    {
        CurController<MainViewController>().CloseSkinView();
    }
}
