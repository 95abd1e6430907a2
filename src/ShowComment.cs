/*
 * Rating prompt with a go button and a later button; callers attach their own actions through
 * RegistBtnEvent, and Show assigns the static Instance.
 */
using ZallaVexFramework.UI;
using UnityEngine;
using UnityEngine.UI;
using ZallaVexFramework.Singleton;
using QFramework;

/// <summary>
/// 显示评价界面
/// 分辨用户是否点击评价界面
/// 返回界面间执行事件
/// </summary>
public class ShowComment : UGUIPanel
{
    #region 变量
    static ShowComment m_instacne;

    public static ShowComment Instance{ get { return m_instacne; } }

    #region UI
    public Button GoBtn;  //前往评价
    public Button NoBtn;  //以后评价
    #endregion
    #region 功能函数
    /// <summary>
    /// Each call adds listeners on top of any existing ones, so calling it twice runs both handlers
    /// on every click; InitVariable must have found the buttons first.
    /// </summary>
    public void RegistBtnEvent(UnityEngine.Events.UnityAction goEvent,UnityEngine.Events.UnityAction noEvent)
    {
        GoBtn.onClick.AddListener(goEvent);
        NoBtn.onClick.AddListener(noEvent);
    }
    #endregion
    #endregion

    #region  生命周期
    public override string Path
    {
        get
        {
            return "UIPrefabs/ShowComment";
        }
    }

    public override void Hide(System.Action action)
    {
        ActiveSelf = false;
    }

    public override void Show(System.Action action)
    {
        ActiveSelf = true;
        // Show is the only place that assigns the instance; Hide leaves it set.
        m_instacne = this;
    }

    protected override void Binding()
    {
        
    }

    protected override void InitEventRegist()
    {
        
    }

    protected override void InitVariable()
    {
        GoBtn = transform.Find("Go").GetComponent<Button>();
        NoBtn = transform.Find("No").GetComponent<Button>();
        GoBtn.interactable = true;
    }

    protected override void UnInitEventRegist()
    {

    }
    #endregion
}
