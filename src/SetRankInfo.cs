/*
 * Fills one row of a leaderboard list from a GameRankUserInfo. On the first SetInfo call, Init
 * looks up the row's child widgets by name and hides the three medal images and the list text.
 * SetInfo then picks how to show the rank: a medal image for ranks 1 to 3, or a text for any other
 * rank. It also writes the score and name, and shows one of two portraits.
 */
using ZallaVexFramework.Ioc;
using lygame;
using UnityEngine;
using UnityEngine.UI;

public class SetRankInfo:MonoBehaviour
{
    private bool init;
    public Image first;
    public Image second;
    public Image third;
    public Text list;
    public Text cord;
    public Text Name;
        
    public Image Man;
    public Image Woman;
    /// <summary>
    /// Finds each child by a fixed name and hides the rank widgets, so SetInfo only has to enable
    /// the one it needs. It sets init, so later SetInfo calls skip the lookups.
    /// </summary>
    private void Init()
    {
        
        first = transform.Find("first").GetComponent<Image>();
        first.enabled = false;
        
        second = transform.Find("second").GetComponent<Image>();
        second.enabled = false;
        
        third = transform.Find("third").GetComponent<Image>();
        third.enabled = false;
        
        list = transform.Find("list").GetComponent<Text>();
        list.enabled = false;
        
        cord = transform.Find("cord").GetComponent<Text>();
        Name = transform.Find("name").GetComponent<Text>();
            
        Man = transform.Find("photo-case/photo-size/man").GetComponent<Image>();  
        Woman = transform.Find("photo-case/photo-size/woman").GetComponent<Image>(); 
        
        init = true;
    }
    public  void SetInfo(GameRankUserInfo gameRankUserInfo)
    {
        if (!init)
        {
            Init();
        }

        // A rank_id of -1 shows a fixed "not ranked" text in the list label instead of a number.
        if (gameRankUserInfo.rank_id==-1)
        {
            list.enabled = true;
            list.text = "未上榜";
        }
        else if (gameRankUserInfo.rank_id==1)
        {
            first.enabled = true;
        }
        else if (gameRankUserInfo.rank_id==2)
        {
            second.enabled = true;
        }
        else if (gameRankUserInfo.rank_id==3)
        {
            third.enabled = true;
        }
        else
        {
            list.enabled = true;
            list.text = gameRankUserInfo.rank_id + "";
        }
            
        cord.text = gameRankUserInfo.score;
        this.Name.text = gameRankUserInfo.user_name;
        // A head_id of "1" after trimming activates the Man image, and any other value activates
        // Woman. A null head_id throws here.
        if (gameRankUserInfo.head_id.Trim()=="1")
        {
            Man.gameObject.SetActive(true);
        }
        else
        {
            Woman.gameObject.SetActive(true);
        }
    }
   
    
}
