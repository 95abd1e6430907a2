/*
 * Skin selection panel. InitVariable clones the entry template once for each item in
 * DataManager.SkinData, places each clone under the Skin container and fills its SkinSet. It
 * remembers as CurSkin the entry whose ID matches the current skin ID. OnEnable refreshes the same
 * entries in the same order each time the panel is enabled, so lock state and selection follow
 * DataManager. The close button asks SkinViewModel to close the panel.
 */
using BlackHole.Managers;
using ZallaVexFramework.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QFramework;

public class SkinView : UGUIPanel
{
    #region  变量
    #region 界面UI
    public Button allclose_Button;
    #endregion
    #region 预制体
    public GameObject inist;
    public GameObject parent;
    #endregion
    #region 紧要信息
    /// <summary>
    /// The selected entry; a click on an unlocked SkinSet unselects the previous entry, selects
    /// itself and takes this field.
    /// </summary>
    public SkinSet CurSkin;
    #endregion
    #region 业务数据
    /// <summary>
    /// Filled by InitVariable in SkinData's enumeration order; OnEnable indexes it in that same
    /// order.
    /// </summary>
    List<SkinSet> ListSkinSet = new List<SkinSet>();
    #endregion    
    #endregion

    #region  生命周期
    public override string Path
    {
        get
        {
            return "UIPrefabs/SkinView/SkinView";
        }
    }

    private void OnEnable()
    {
        // Pairs the i-th SkinData item with the i-th list entry, so the list must hold one SkinSet
        // per SkinData item in the same order, as InitVariable builds it.
        int i = 0;
        foreach (var item in DataManager.Instance.SkinData)
        {
            SkinSet skinSet = ListSkinSet[i]; ;
            skinSet.SetValue(item.Value, this);
            if (item.Value.ID == DataManager.Instance.CurrentSkinID)
            {
                CurSkin = skinSet;
                CurSkin.SetSelect();
            }
            i++;
        }
    }

    protected override void InitVariable()
    {
        allclose_Button = transform.Find("allclose_Button").GetComponent<Button>();

        inist = transform.Find("all-background/skinbackground").gameObject;
        parent = transform.Find("all-background/Skin").gameObject;
        foreach (var item in DataManager.Instance.SkinData)
        {
            // The template is cloned rather than moved, so the template itself stays in the
            // hierarchy.
            GameObject go = Instantiate(inist);
            go.transform.SetParent(parent.transform);
            go.transform.localPosition = Vector3.one;
            go.SetActive(true);
            SkinSet skinSet = go.GetComponent<SkinSet>();
            skinSet.SetValue(item.Value, this);
            if (item.Value.ID == DataManager.Instance.CurrentSkinID)
            {
                CurSkin = skinSet;
                CurSkin.SetSelect();
            }
            ListSkinSet.Add(skinSet);
        }
    }

    protected override void Binding()
    {

    }

    public override void Show(System.Action action = null)
    {
        ActiveSelf = true;
    }

    public override void Hide(System.Action action = null)
    {
        ActiveSelf = false;
    }

    protected override void InitEventRegist()
    {
        // The view model closes the panel through MainViewController before the click sound plays.
        allclose_Button.onClick.AddListener(() 
            => { CurViewModel<SkinViewModel>().CloseCurUI();
            SoundManager.Instance.PlayButton();
        });
    }

    protected override void UnInitEventRegist()
    {

    }
    #endregion
}
