/*
 * Fills a rank row in the in-game panel from a PlayerRankData. SetInfo writes the name and score.
 * SetMyInfo writes both and also puts the rank number into the Text on the child named "first".
 */
using BlackHole.Global;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

public class SetTimeInfo:MonoBehaviour
{
    public Text Name;
    public Text Cord;
    public GameObject one;
    public bool init;
    /// <summary>
    /// Looks up the name and score Texts and the "first" object by child name, and returns at once
    /// when init is true.
    /// </summary>
    public void Init()
    {
        if (init)
        {
            return;
        }

        Name=transform.Find("name").GetComponent<Text>();
        Cord = transform.Find("cord").GetComponent<Text>();
        one = transform.Find("first").gameObject;
    }

    public void SetInfo(PlayerRankData playerRankInfo)
    {
        Init();
        this.Name.text = playerRankInfo.playerName;
        this.Cord.text = playerRankInfo.levelScore;
    }

    public void SetMyInfo(PlayerRankData playerRankInfo)
    {
        Init();
        this.Name.text = playerRankInfo.playerName;
        this.Cord.text = playerRankInfo.levelScore;
        this.one.GetComponent<Text>().text = playerRankInfo.rankID + "";
    }
}
