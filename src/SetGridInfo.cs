/*
 * Fills one ranking row's four Text fields from a PlayerRankData; the child Text components are
 * found by name on the first SetInfo call and reused afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetGridInfo : MonoBehaviour
{
    public Text Rank;
    
    public Text Name;
    
    public Text Score;
    public Text AddScore;

    /// <summary>
    /// Set only after all lookups succeed; if a Find fails partway, init stays false and the next
    /// call retries.
    /// </summary>
    bool init;

    private void Init()
    {
        if (init)
        {
            return;
        }
        Rank = transform.Find("Rank").GetComponent<Text>();
        Name = transform.Find("Name").GetComponent<Text>();
        Score = transform.Find("Score").GetComponent<Text>();
        AddScore = transform.Find("OtherScore").GetComponent<Text>();
        init = true;
    }

    public void SetInfo(PlayerRankData playerRankData)
    {
        Init();
        // Appending string.Empty turns numeric fields into text and turns a null name into an
        // empty string.
        Rank.text = playerRankData.rankID + string.Empty;
        Name.text = playerRankData.playerName + string.Empty;
        Score.text = playerRankData.levelScore + string.Empty;
        AddScore.text = playerRankData.levelAdd + string.Empty;
    }
}
