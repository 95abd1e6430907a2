/*
 * Fills and shows the unlock dialog for one skin. SetInfo hides every icon, then reveals the one
 * named by the skin's FileName_UI. It also shows the unlock condition text and shows the Get
 * marker when the skin is unlocked. InitVariable looks up all widgets by child path, and
 * InitEventRegist makes the close button destroy the panel through UIMgr. Show stores the panel in
 * the static Instance, which SkinSet reads right after UIMgr.OpenUI so it can call SetInfo.
 */
using BlackHole.Global;
using BlackHole.Managers;
using ZallaVexFramework.UI;
using UnityEngine;
using UnityEngine.UI;

public class SetSkinData : UGUIPanel
{
    #region  变量

    /// <summary>
    /// Show is the only place in this class that assigns it, so it stays null until a panel of this
    /// type has been shown.
    /// </summary>
    public static SetSkinData Instance;

    #region 界面UI
    public Button CloseBtn;
    public GameObject bear_icon;
    public GameObject bigeye_icon;
    public GameObject cat_icon;
    public GameObject felix_icon;
    public GameObject frog_icon;
    public GameObject green_icon;
    public Text ShowText;
    public GameObject Get;
    #endregion
    #endregion

    #region 生命周期

    public override string Path
    {
        get
        {
            return "UIPrefabs/SkinView/UnLockView";
        }
    }

    /// <summary>
    /// 初始化解锁对话框信息
    /// </summary>
    /// <param name="skins_BlackHole"></param>
    public void SetInfo(Skins_BlackHole skins_BlackHole)
    {
        // All six icons are turned off first so that only the matching one is visible; a
        // FileName_UI outside the six cases leaves no icon shown.
        bear_icon.SetActive(false);
        bigeye_icon.SetActive(false);
        cat_icon.SetActive(false);
        felix_icon.SetActive(false);
        frog_icon.SetActive(false);
        green_icon.SetActive(false);

        switch (skins_BlackHole.FileName_UI)
        {
            case "bear_icon":
                bear_icon.SetActive(true);
                break;
            case "bigeye_icon":
                bigeye_icon.SetActive(true);
                break;
            case "cat_icon":
                cat_icon.SetActive(true);
                break;
            case "felix_icon":
                felix_icon.SetActive(true);
                break;
            case "frog_icon":
                frog_icon.SetActive(true);
                break;
            case "green_icon":
                green_icon.SetActive(true);
                break;
            default:
                break;
        }
        ShowText.text = skins_BlackHole.UnlockCond_Text;
        // Only the value 1 shows the Get marker; other values leave its active state as it already
        // was.
        if (skins_BlackHole.IsUnlocked == 1)
        {
            Get.SetActive(true);
        }
    }

    public override void Hide(System.Action action)
    {
        ActiveSelf = false;
    }

    public override void Show(System.Action action)
    {
        ActiveSelf = true;
        Instance = this;
    }

    protected override void Binding()
    {
    }

    protected override void InitEventRegist()
    {
        //绑定点击事件
        CloseBtn.onClick.AddListener(()=>
        {
            // Closing goes through UIMgr.DestoryUI for this panel type rather than through Hide.
            ZallaVexFramework.UI.UIMgr.DestoryUI<SetSkinData>();
        });
    }

    protected override void InitVariable()
    {
        // Every lookup uses a fixed child path under the panel prefab; if a child is renamed, Find
        // returns null and the following call throws a NullReferenceException.
        CloseBtn = transform.Find("CloseBtn").GetComponent<Button>();

        bear_icon = transform.Find("Icon/bear_icon").gameObject;
        // The prefab child is named big-eye_icon even though the field and the SetInfo case are
        // bigeye_icon; Find needs the exact child name.
        bigeye_icon = transform.Find("Icon/big-eye_icon").gameObject;
        cat_icon = transform.Find("Icon/cat_icon").gameObject;
        felix_icon = transform.Find("Icon/felix_icon").gameObject;
        frog_icon = transform.Find("Icon/frog_icon").gameObject;
        green_icon = transform.Find("Icon/green_icon").gameObject;
        ShowText = transform.Find("Text/Text").GetComponent<Text>();

        Get = transform.Find("Get").gameObject;
    }

    protected override void UnInitEventRegist()
    {

    }
    #endregion
}
