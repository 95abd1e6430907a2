/*
 * Shows the leaderboard panel. On Show it fetches the rank list and feeds it into the view model's
 * observer list. The list's add handler clones a template row for each entry into the scroll
 * content. Show also builds the player's own entry from separate self-rank queries and fills the
 * fixed mine-case row. The close button closes the panel through MainViewController, destroys the
 * cloned rows and empties the list.
 */
using System;
using System.Collections.Generic;
using BlackHole.Global;
using BlackHole.Managers;
using ZallaVexFramework.Ioc;
using ZallaVexFramework.UI;
using lygame;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 
/// 排行界面
/// </summary>
public  class ListView:UGUIPanel
{
    public GameObject Inist;
    public Transform Content;
    public Button CloseBtn;
    public SetRankInfo SelfSetRankInfo;

    public List<GameObject> GoList=new List<GameObject>();
    public override string Path
    {
        get { return "UIPrefabs/ListView/ListView"; }
    }

    protected override void InitVariable()
    {
        // The template row, which OnValueAdd clones once per added entry.
        Inist = transform.Find("ScrollView/Viewport/case").gameObject;
        Content = transform.Find("ScrollView/Viewport/Content");
        CloseBtn = transform.Find("allclose_Button").GetComponent<Button>();
        SelfSetRankInfo=transform.Find("mine-case").GetComponent<SetRankInfo>();
    }

    protected override void Binding()
    {
        // Registers OnValueAdd as the handler for entries added to m_rankUserInfoList.
        Binder.AddList<GameRankUserInfo>(CurViewModel<ListViewModel>().m_rankUserInfoList, OnValueAdd);
    }
    
    void  OnValueAdd(GameRankUserInfo gameRankUserInfo)
    {
        GameObject go=UnityEngine.Object.Instantiate(Inist);
        go.SetActive(true);
       
        go.GetComponent<SetRankInfo>().SetInfo(gameRankUserInfo);
        go.transform.SetParent(Content);
        // SetParent keeps the world transform, so the local scale is reset to 1 to undo any
        // scaling picked up from the new parent.
        go.transform.localScale=Vector3.one;
        
        // Clones are tracked here so the close handler can destroy them.
        GoList.Add(go);
    }

    public override void Show(Action action = null)
    {
        
        List<GameRankUserInfo> list = GameRank.GetRankInfo();
        
        CurViewModel<ListViewModel>().SetRankValue(list);
        GameRankUserInfo gameRankUserInfo = new GameRankUserInfo();
        
        // The own row takes its rank, name and portrait from GameRank, but its score from
        // LyGameRank for the mode id and rank mode in AppConst.
        gameRankUserInfo.rank_id = GameRank.GetSelfRankId();
        GameUserInfo selfInfo =  GameRank.GetSelfInfo(); 
        gameRankUserInfo.score=LyGameRank.getSelfRankScore(AppConst.mode_id, AppConst.rank_mode);
        gameRankUserInfo.user_name = selfInfo.user_name;
        gameRankUserInfo.head_id = selfInfo.head_id;
        
       
        SelfSetRankInfo.SetInfo(gameRankUserInfo);
        ActiveSelf = true;
    }

    public override void Hide(Action action = null)
    {
       
        ActiveSelf = false;
    }

    protected override void InitEventRegist()
    {
        CloseBtn.onClick.AddListener((() =>
        {
            CurViewModel<ListViewModel>().CloseCurUI();
            MonoSingleton<SoundManager>.Instance.PlayButton();
            // The rows and their entries go, so the next Show adds the list to an empty one.
            for (int i = 0; i <GoList.Count ; i++)
            {
                GameObject.Destroy(GoList[i]);
            }
            GoList.Clear();
            CurViewModel<ListViewModel>().m_rankUserInfoList.Clear();
        }));
    }

    protected override void UnInitEventRegist()
    {
        
    }
}


public  class ListViewModel:ViewModelBase
{
    public  ObserverList<GameRankUserInfo> m_rankUserInfoList = new ObserverList<GameRankUserInfo>();
    public ListViewModel(IController controller) : base(controller)
    {
    }

    public void CloseCurUI()
    {
        CurController<MainViewController>().CloseRankView();
    }

    /// <summary>
    /// A null list is ignored. Entries are appended in order to whatever the list already holds,
    /// which is empty only after the close handler has cleared it.
    /// </summary>
    public void SetRankValue(List<GameRankUserInfo> gameRankUserInfo)
    {
        if (gameRankUserInfo==null)
        {
            return ;
        }

        for (int i = 0; i < gameRankUserInfo.Count; i++)
        {
           m_rankUserInfoList.Add(gameRankUserInfo[i]);
        }
        
    }
}
