/*
 * Shows the end-of-round ranking for classic mode. Binding subscribes AddRankInfo to the view
 * model's observable list, so each PlayerRankData added there clones the Grid template into
 * GridParent as one row. Spawned rows are tracked in GoList and destroyed when either button is
 * pressed, after the view model has handled the click.
 */
using System;
using System.Collections.Generic;
using System.Net.Mime;
using BlackHole.Global;
using BlackHole.Managers;
using BlackHole.Tools;
using ZallaVexFramework.Log;
using ZallaVexFramework.UI;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

public class ClassicalEndView : UGUIPanel
{
    public Button Continue_Button;
    
    public Button Close_Button;
    
    public GameObject GridParent;
    public GameObject Grid;

    /// <summary>
    /// Rows created by AddRankInfo; the list is cleared together with destroying them, so the next
    /// round starts with no rows.
    /// </summary>
    public List<GameObject> GoList = new List<GameObject>();
    public override string Path
    {
        get { return "UIPrefabs/ClassicalEndView/ClassicalEndView"; }
    }


    /// <summary>
    /// Children are looked up by name, so the prefab must contain these exact paths, or Find
    /// returns null and the GetComponent call throws.
    /// </summary>
    protected override void InitVariable()
    {
        Continue_Button = transform.Find("Continue_Button").GetComponent<Button>();
        GridParent = transform.Find("GridParent").gameObject;
        Grid = transform.Find("Grid").gameObject;
        Close_Button = transform.Find("Close_Button").GetComponent<Button>();
    }

    protected override void Binding()
    {
        Binder.AddList(this.CurViewModel<ClassicalEndViewModel>().PlayerRankDataList,AddRankInfo);
    }

    private void AddRankInfo(PlayerRankData newValue)
    {

        // Grid is the template row; the clone is activated explicitly, so it shows whatever the
        // template's own active state is.
        GameObject go = GameObject.Instantiate(Grid);
        go.SetActive(true);
        //设置值给预制体
        go.GetComponent<SetGridInfo>().SetInfo(newValue);
        go.transform.SetParent(GridParent.transform);
        // SetParent keeps world scale by default, which changes the local scale under the new
        // parent; resetting it to one restores the row's normal size.
        go.transform.localScale = Vector3.one;

        // A row whose player name equals the local user's name gets the highlight colour; if
        // several rows share that name, each of them is highlighted.
        if (newValue.playerName.Equals(GameRank.GetSelfInfo().user_name))
        {
            go.GetComponent<Image>().color = Color.white;
            go.GetComponent<Image>().color = ColorFormat.HexToRGB("f8eb5e");

        }
        GoList.Add(go);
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
        // The view model closes the panels and restarts first, then the rows are destroyed and the
        // list emptied so no destroyed object is referenced again.
        Continue_Button.onClick.AddListener(() =>
        {
            this.CurViewModel<ClassicalEndViewModel>().ContinueBtn();
            //销毁物体
            for (int i = 0; i < GoList.Count; i++)
            {
                Destroy(GoList[i]);
            }
            GoList.Clear();
        });
        Close_Button.onClick.AddListener(() =>
        {
            this.CurViewModel<ClassicalEndViewModel>().CloseBtn();
            //销毁物体
            for (int i = 0; i < GoList.Count; i++)
            {
                Destroy(GoList[i]);
            }
            GoList.Clear();
        });
    }

    protected override void UnInitEventRegist()
    {
    }
}
